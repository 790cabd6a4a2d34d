/*
 * Zooms the in-game camera toward a target orthographic size set by how many cats the
 * InGameManager lists. The size moves at most 0.01 per frame and stays between 5 and 7.05. COUNT
 * mode and RESULT mode set the target to 3, so the camera pulls in until the lower clamp of 5
 * stops it.
 */
using UnityEngine;

/// <summary>
/// ゲーム中のカメラズームを管理する。
/// </summary>
public class ZoomCamera2D : MonoBehaviour {

    GameObject InGMGameObject;
    InGameManager inGameManagerCs;
    private Camera _camera;

    /// <summary>
    /// The size being approached; Start applies it to the camera right away.
    /// </summary>
    public float size = 5f;
    private float sizeChange = 0.01f;
    private float cameraSizeMin = 5f;
    private float cameraSizeMax = 7.05f;

    private float waitTime = 0.5f;
    private float timeleft = 1.0f;

    void Start()
    {
        InGMGameObject = GameObject.Find("InGameManager");
        inGameManagerCs = InGMGameObject.GetComponent<InGameManager>();
        _camera = GetComponent<Camera>();

        //最初はカメラを引いた状態にしておく
        _camera.orthographicSize = size;
    }

    /// <summary>
    /// The target grows 0.205 per extra cat from 5. One cat gives 5, five cats give 5.82, and
    /// eleven give 7.05. An empty list gives 4.795, which the lower clamp turns into 5.
    /// </summary>
    void Update()
    {
        //ネコの数によってサイズ変更する
        //サイズ計算式
        float sizeMax = (cameraSizeMax - cameraSizeMin) / 10 * (inGameManagerCs.NekoList.Count - 1) + cameraSizeMin;

        if (inGameManagerCs.MODE == InGameManager.INGAMEMODE.COUNT)
        {
            // waitTime is counted down only while in COUNT mode. For its first 0.5 seconds there
            // the target is 3, and after that the cat-count formula applies again.
            waitTime -= Time.deltaTime;
            //待ち時間
            if(waitTime >= 0f)
            {
                sizeMax = 3f;
            }else
            {
                sizeMax = (cameraSizeMax - cameraSizeMin) / 10 * (inGameManagerCs.NekoList.Count - 1) + cameraSizeMin;
            }
        }
        if(inGameManagerCs.MODE == InGameManager.INGAMEMODE.RESULT)
        {
            // RESULT mode always aims for 3, so the camera shrinks until it reaches the floor of
            // 5.
            sizeMax = 3f;
        }

            //計算結果が現在のカメラのサイズと一緒ならサイズは変えない
            if (sizeMax == size)
        {
        }//計算結果の方が小さかったらズームイン
        else if (sizeMax < size)
        {
            // The step is a fixed amount per frame, not per second, so the zoom speed depends on
            // frame rate. At 60 frames per second it is 0.6 per second.
            size = size - sizeChange;
            //計算結果を過ぎたら止める
            if (size < sizeMax)
            {
                // The target is clamped first, then the minimum, so a target below 5 still ends at
                // 5.
                size = sizeMax;
            }
            //最小値を割ったら
            if (size < cameraSizeMin)
            {
                size = cameraSizeMin;
            }
        }//計算結果の方が大いきかったら小さくしていく
        else if(sizeMax > size)
        {
            size = size + sizeChange;
            //計算結果を過ぎたら止める
            if (size > sizeMax)
            {
                // The target is clamped first, then the 7.05 ceiling.
                size = sizeMax;
            }
            //最大値を超えたら
            if(size > cameraSizeMax)
            {
                size = cameraSizeMax;
            }
        }
        //実際にズームしている所
        _camera.orthographicSize = size;
    }

    }
