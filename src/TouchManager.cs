/*
 * Keeps one persistent instance that reads the left mouse button. Flick must be called every
 * frame: it notes the start position on press, and on release sets Direction if the pointer moved
 * at least flickDistance. Direction is not reset here and keeps its last value until someone sets
 * it. IsTouchObject is static and does not need the instance.
 */
using UnityEngine;

/// <summary>
/// タッチ(マウス)の入力を扱う
/// シングルトン
/// </summary>
public class TouchManager : MonoBehaviour
{
    private static TouchManager _instance = null;
    public static TouchManager instance { get { return _instance; } }

    //フリックとして数える最小距離
    [SerializeField]
    private float flickDistance = 50;

    //フリックした向き("up","down","left","right")
    public string Direction { get; set; }

    //タッチ開始位置
    private Vector3 touchStartPos;
    private bool isTouch;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        Direction = string.Empty;
    }

    /// <summary>
    /// 毎フレーム呼び、押して離した時の向きをDirectionに入れる
    /// </summary>
    public void Flick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isTouch = true;
            touchStartPos = Input.mousePosition;
        }
        if (isTouch && Input.GetMouseButtonUp(0))
        {
            isTouch = false;
            Vector3 touchEndPos = Input.mousePosition;
            // A short move leaves Direction unchanged: with the default 50, releasing 30 pixels
            // from the start is ignored.
            if (Vector3.Distance(touchStartPos, touchEndPos) < flickDistance)
            {
                return;
            }
            float x = touchEndPos.x - touchStartPos.x;
            float y = touchEndPos.y - touchStartPos.y;
            // The larger axis decides the direction, and a tie goes to vertical: a move of (60,
            // -60) gives "down".
            if (Mathf.Abs(y) < Mathf.Abs(x))
            {
                Direction = x > 0 ? "right" : "left";
            }
            else
            {
                Direction = y > 0 ? "up" : "down";
            }
        }
    }

    /// <summary>
    /// このフレームで押した位置がオブジェクトの範囲内か
    /// </summary>
    public static bool IsTouchObject(GameObject obj)
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return false;
        }
        RectTransform rect = obj.GetComponent<RectTransform>();
        Vector3 pos = rect.position;
        Vector2 size = rect.sizeDelta;
        Vector3 touchPos = Input.mousePosition;
        // The rect's position is treated as its center and sizeDelta as its full size, with
        // inclusive edges. For example, a center of (500, 300) and a size of (200, 100) accept x
        // from 400 to 600 and y from 250 to 350.
        return Mathf.Abs(touchPos.x - pos.x) <= size.x / 2 && Mathf.Abs(touchPos.y - pos.y) <= size.y / 2;
    }
}
