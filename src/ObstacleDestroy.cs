/*
 * At Start, destroys every object tagged Obstacle that lies near the object named PlayerNeko. It
 * then raises isSetUp one frame later, so anything waiting on the flag sees the scene after the
 * destruction has taken effect.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ゲーム開始時にプレイヤー猫のスタート位置にある障害物を消す
/// 消し終わったらisSetUpが立つ(MapActiveAreaが待っている)
/// </summary>
public class ObstacleDestroy : MonoBehaviour
{
    //消す範囲(プレイヤー猫が中心)
    [SerializeField] private Vector2 destroySize = new Vector2(10f, 10f);

    [HideInInspector] public bool isSetUp;

    void Start()
    {
        Vector3 playerPos = GameObject.Find("PlayerNeko").transform.position;
        foreach (GameObject obstacle in GameObject.FindGameObjectsWithTag("Obstacle"))
        {
            Vector3 pos = obstacle.transform.position;
            // Only x and y are compared, and strictly: with the default 10 by 10 size, an obstacle
            // exactly 5 units right of the player stays, while one 4.9 units away is destroyed.
            if (Mathf.Abs(pos.x - playerPos.x) < destroySize.x / 2 && Mathf.Abs(pos.y - playerPos.y) < destroySize.y / 2)
            {
                Destroy(obstacle);
            }
        }

        StartCoroutine(SetUp());
    }

    //破棄はフレームの終わりなので1フレーム待つ
    private IEnumerator SetUp()
    {
        yield return null;
        isSetUp = true;
    }
}
