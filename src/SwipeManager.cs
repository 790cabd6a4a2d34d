using UnityEngine;


/// <summary>
/// スワイプした向きを取得するスクリプト
/// </summary>
public class SwipeManager : MonoBehaviour
{
    public enum DIRECTION
    {//スワイプがどの方向に動いたかを入れるための列挙型
        FLICK_UP,//↑
        FLICK_DOWN,//↓
        FLICK_RIGHT,//→
        FLICK_LEFT,//←
        NO_FLICK//何もしない

    }

    [SerializeField]
    protected float rejectDistance;//カウントするための最小距離

    protected Vector3 touchStartPos;//最初に触れた座標
    protected Vector3 touchEndPos;//最後に触れた座標

    protected DIRECTION direction;//スワイプの向き

    [SerializeField]
    protected float move = 30;//向きを取るための座標の比(大きい数値の小さい方)

    /// <summary>
    /// タッチの開始地点を取るメソッド
    /// </summary>
    public void StartTouch()
    {
        //タッチしたところを保存
        touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
    }

    /// <summary>
    /// タッチ終了点を取ってフリックの向きを決めるメソッド
    /// </summary>
    public void EndTouch()
    {
        //指を離したときの座標
        touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        //一応フリックしているかのチェック
        if (CheckCanFlickDistance())
        {
            //方向の取得
            GetDirection();
            //フリック時の処理
            Flick();
        }
        else
        {
            //何もしない
            direction = DIRECTION.NO_FLICK;
        }
    }

    /// <summary>
    /// スワイプとしてカウントするための距離を見るメソッド
    /// </summary>
    /// <returns></returns>
    protected bool CheckCanFlickDistance()
    {
        //終点と始点の距離をとる
        float distance = Vector3.Distance(touchEndPos, touchStartPos);

        //少し動いただけの場合はフリックとして判断しない
        if (rejectDistance < distance)
        {
            //距離が足りているのでスワイプとして判断する
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// もし三角形を四分割して、その対角線を引いてそのどこに点があるかを考えると楽
    /// 方向の取得
    /// </summary>
    protected virtual void GetDirection()
    {
        //x座標,y座標について始点と終点を比較して
        float distance_x = touchEndPos.x - touchStartPos.x;
        float distance_y = touchEndPos.y - touchStartPos.y;
        //どの向きにも足りなければ何もしない
        direction = DIRECTION.NO_FLICK;

        //y座標よりx座標が大きい、それはほぼ横入力しかありえないから
        if (Mathf.Abs(distance_y) < Mathf.Abs(distance_x))
        {
            // Along the dominant axis the drag must exceed move (default 30) as well, e.g. dx = 25
            // with dy = 5 gives no direction.
            if (move < distance_x)
            {
                //右側
                direction = DIRECTION.FLICK_RIGHT;
            }
            else if (move * -1 > distance_x)
            {
                //左側
                direction = DIRECTION.FLICK_LEFT;
            }
        }
        //x座標よりy座標が大きい、それはほぼ縱入力しかありえないから
        else if (Mathf.Abs(distance_x) < Mathf.Abs(distance_y))
        {
            if (move < distance_y)
            {
                //上側
                direction = DIRECTION.FLICK_UP;
            }
            else if (move * -1 > distance_y)
            {
                //下側
                direction = DIRECTION.FLICK_DOWN;
            }
        }
    }

    /// <summary>
    /// 離したときの最終判定を行うメソッド
    /// </summary>
    public virtual void Flick()
    {

    }
}
