/*
 * Frames three result targets with an orthographic camera. A coroutine runs every frame after
 * Start. It first slides target3 back toward target2, speeding up as it goes. Then it centres the
 * camera midway between target1 and target3 and sets the orthographic size so that span, plus
 * offset, fits the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// シーン開始時にカメラの視界を調整する
public class ResultCamera : MonoBehaviour {

    [SerializeField]
    private Transform target1; // 1匹目
    [SerializeField]
    private Transform target2; // 2匹目
    [SerializeField]
    private Transform target3; // 3匹目

    [HideInInspector]
    public
    bool isSetUp; // 初期化が終わっているか

    /// <summary>
    /// Height divided by width, computed once in Awake, so it is not updated if the screen changes.
    /// </summary>
    private float screenAspect; // 画面のアスペクト比
    /// <summary>
    /// Padding added to the target1 to target3 span in both x and y before the size is fitted.
    /// </summary>
    [SerializeField]
    private Vector2 offset = new Vector2(1f, 1f); // 余剰値
    private Camera _camera;

    private float x;
    private float y;
    private float time;
    private IEnumerator loop;

    private bool isFirst = true;
    [SerializeField]
    private float acceleration = 200.0f;

    // Awakeメソッド：スクリプトの読み込み時に呼ばれる
    void Awake()
    {
        // 画面のアスペクト比を計算
        screenAspect = (float)Screen.height / (float)Screen.width;
        
        // カメラを取得
        _camera = GetComponent<Camera>();
    
    }

    void Start()
    {
        loop = Loop();
        StartCoroutine(loop);
        
        // Time starts at zero for the rewind; isSetUp is set here, so the rewind is enabled from
        // the first loop frame.
        time = 0f;
        isSetUp = true;
    }

    IEnumerator Loop()
    {

        while (true)
        {
            yield return null;
            // カメラの位置を更新
            UpdateCameraPosition();

            // カメラのオルソ値を更新
            UpdateOrthographicSize();
        }
    }

    // カメラの位置を更新するメソッド
    void UpdateCameraPosition()
    {
        // Runs once, on the first frame that target2 is left of target3. It stores the x and y
        // gaps divided by acceleration. Example: target2 at (0,0) and target3 at (4,2) with
        // acceleration 200 give x 0.02 and y 0.01.
        if (target2.position.x < target3.position.x && isFirst)
        {
            isFirst = false;

            x = Mathf.Abs(target2.position.x - target3.position.x);
            y = target3.position.y - target2.position.y;

            x = x / acceleration;
            y = y / acceleration;
        }

        if (isSetUp) //　巻き戻し
        {
            // Stops moving target3 once it passes left of target2.
            if (target3.position.x >= target2.position.x)
            {
                Vector3 pos = target3.position;
            
                time+=Time.deltaTime;
                // Time keeps growing, so each frame's step grows too. At time 0.5 with x 0.02,
                // target3 moves 0.01 left that frame.
                pos.x -= x * time;
                pos.y -= y * time;
            
                target3.position = pos;
            }
        }
        // 2つの対象の中心位置を求める
        Vector3 center = Vector3.Lerp(target1.position, target3.position, 0.5f);

        // カメラの位置を更新する
        transform.position = center + (Vector3.forward * -10f);
    }

    // カメラのオルソ値を対象が収まるように更新するメソッド
    void UpdateOrthographicSize()
    {
        // カメラに写さないといけない空間の長さ
        var target = AbsPositionDiff(target1, target3) + (Vector3)offset;

        // 空間のアスペクト比
        float spaceAspect = target.y / target.x;

        // オルソ値を計算
        float orthographicSize = 0f;

        // If the span is relatively taller than the screen, the height is fitted; otherwise the
        // width is fitted. Example: a span of 8 by 3 on a 1.78 screen fits width, so with camera
        // aspect 0.5625 the size is 8 × 1.778 × 0.5 ≈ 7.11.
        if (screenAspect < spaceAspect)
        {
            // 上下を合わせる
            orthographicSize = target.y * 0.5f;
        }
        else
        {
            // 左右を合わせる
            orthographicSize = target.x * (1f / _camera.aspect) * 0.5f;
        }

        // オルソ値を更新
        _camera.orthographicSize = orthographicSize;
    }

    // 対象同士の絶対値の座標の差を求めるメソッド
    Vector3 AbsPositionDiff(Transform target1, Transform target3)
    {
        // 2つの対象の位置の差を求める
        var posDiff = target1.position - target3.position;

        // 絶対値で返却
        return new Vector3(Mathf.Abs(posDiff.x), Mathf.Abs(posDiff.y), 0);
    }
}
