/*
 * Shows only the Toy- and Obstacle-tagged objects near the player and hides the rest each frame.
 * The loop waits until ObstacleDestroy reports isSetUp. On that first frame SetUp collects the
 * tagged objects and MainUpdate runs; on every later frame only MainUpdate runs. The active
 * rectangle is centred on PlayerNeko and grows with the camera zoom.
 */
using System.Collections;
using UnityEngine;

public class MapActiveArea : MonoBehaviour
{
    [HideInInspector] GameObject[] Toy;
    [HideInInspector] GameObject[] Obstacle;

    ZoomCamera2D zoomCamera2D;
    Vector2 objectSize;
    Vector2 ActiveSize;
    GameObject PlayerNekoObj;
    [HideInInspector] public bool isSetUp;
    ObstacleDestroy obstacleDestroy;

    private IEnumerator loop;

    //カメラのサイズに合わせてCollider2Dのサイズを変更する
    void Awake()
    {
        PlayerNekoObj = GameObject.Find("PlayerNeko");
        zoomCamera2D = GameObject.Find("Main Camera").GetComponent<ZoomCamera2D>();
        obstacleDestroy = GameObject.Find("ObstacleDestroy").GetComponent<ObstacleDestroy>();
    }

    //サイズを初期化
    //Player猫のペットとの相対距離を算出
    void Start()
    {
        // Base extent of the active rectangle. At zoom size 4 it becomes 3.6*6 = 21.6 by 2*6 = 12,
        // so objects within 10.8 in x and 6 in y of the player stay active.
        objectSize = new Vector2(3.6f, 2f);

        loop = Loop();
        StartCoroutine(loop);
    }

    private IEnumerator Loop()
    {
        while (true)//毎フレーム処理
        {
            yield return null;
            //初回&待機時からPlayerの姿が現れたら
            //毎フレーム処理

            if (isSetUp == false && obstacleDestroy.isSetUp ==true)
            {
                SetUp();
                MainUpdate();

                isSetUp = true;
            }
            //起動中なら
            else if (obstacleDestroy.isSetUp == true)
            {
                MainUpdate();
            }
        }
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so this must run before MainUpdate
    /// deactivates anything. The arrays are not refreshed afterwards unless isSetUp is set back to
    /// false.
    /// </summary>
    void SetUp()
    {
        //毎回、初期値を取得する必要がある
        Toy = GameObject.FindGameObjectsWithTag("Toy");
        Obstacle = GameObject.FindGameObjectsWithTag("Obstacle");
    }

    void MainUpdate()
    {
        //Playerとの相対距離を算出
        ActiveSize = objectSize * (zoomCamera2D.size + 2);

        //画面内に入ったら
        for (int i = 0; i < Toy.Length; i++)
        {
            // The bounds are strict, so an object exactly on an edge is deactivated. The continue
            // skips the SetActive(false) below.
            if (Toy[i].transform.position.x > -ActiveSize.x / 2 + PlayerNekoObj.transform.position.x)
            {
                if (Toy[i].transform.position.x < ActiveSize.x / 2 + PlayerNekoObj.transform.position.x)
                {
                    if (Toy[i].transform.position.y > -ActiveSize.y / 2 + PlayerNekoObj.transform.position.y)
                    {
                        if (Toy[i].transform.position.y < ActiveSize.y / 2 + PlayerNekoObj.transform.position.y)
                        {
                            Toy[i].SetActive(true);
                            continue;
                        }
                    }
                }
            }
            Toy[i].SetActive(false);
        }

        //画面内に入ったら
        for (int i = 0; i < Obstacle.Length; i++)
        {
            // This is the same test as the Toy loop, using the same ActiveSize.
            if (Obstacle[i].transform.position.x > -ActiveSize.x / 2 + PlayerNekoObj.transform.position.x)
            {
                if (Obstacle[i].transform.position.x < ActiveSize.x / 2 + PlayerNekoObj.transform.position.x)
                {
                    if (Obstacle[i].transform.position.y > -ActiveSize.y / 2 + PlayerNekoObj.transform.position.y)
                    {
                        if (Obstacle[i].transform.position.y < ActiveSize.y / 2 + PlayerNekoObj.transform.position.y)
                        {
                            Obstacle[i].SetActive(true);
                            continue;
                        }
                    }
                }
            }
            Obstacle[i].SetActive(false);
        }
    }
}
