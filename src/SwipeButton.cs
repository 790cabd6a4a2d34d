/*
 * Tracks the current page of a grid of countX by countY pages and turns each swipe into one
 * page-sized scroll of swipeScroll. Each Push method first ignores input while the scroll is
 * easing, then asks the matching Check method. The Check method moves the page index and approves
 * the step only if the index stays inside the grid. Because the index changes before the scroll
 * starts, nowNumX and nowNumY describe the page being moved to.
 */
using UnityEngine;

/// <summary>
/// スワイプする際に押されるボタンを監視するスクリプト
/// </summary>
public class SwipeButton : MonoBehaviour
{
    [SerializeField]
    protected SwipeScroll swipeScroll;//スワイプ時に移動させるスクロール
    [SerializeField]
    int countX;//横に大きい数
    [SerializeField]
    int countY;//縦に大きい数
    /// <summary>
    /// Kept within 0 to countX - 1 and starts at 0; nowNumY likewise within 0 to countY - 1.
    /// </summary>
    int nowNumX;//現在の横の番号
    int nowNumY;//現在の縦の番号
    [SerializeField]
    float betweenX;//ボタンの移動量
    [SerializeField]
    float betweenY;//ボタンの移動量

    /// <summary>
    /// 左にスワイプした時に呼ばれるメソッド
    /// </summary>
    public virtual void PushLeft()
    {
        //移動中なら返す
        if (swipeScroll.isEasing)
        {
            return;
        }


        // A left swipe advances nowNumX and scrolls by -betweenX, and a right swipe does the
        // reverse.
        if (CheckPushLeft())
        {
            //移動量をセット
            Vector2 moveSpace = new Vector2(0, 0);
            moveSpace.x = betweenX;

            //スクロールの値を変える
            swipeScroll.SetUpScrollPos(new Vector2() { x = -moveSpace.x }, 0);

        }
    }

    /// <summary>
    /// 右にスワイプした場合の処理
    /// </summary>
    public virtual void PushRight()
    {
        //移動中なら返す
        if (swipeScroll.isEasing)
        {
            return;
        }

        if (CheckPushRight())
        {
            //移動量をセット
            Vector2 moveSpace = new Vector2(0, 0);
            moveSpace.x = betweenX;

            //スクロールの値を変える
            swipeScroll.SetUpScrollPos(new Vector2() { x = moveSpace.x }, 0);
        }
    }

    /// <summary>
    /// 上にスワイプした場合の処理
    /// </summary>
    public virtual void PushUp()
    {
        //移動中なら返す
        if (swipeScroll.isEasing)
        {
            return;
        }

        if (CheckPushUp())
        {
            //移動量をセット
            Vector2 moveSpace = new Vector2(0, 0);
            moveSpace.y = betweenY;

            //スクロールの値を変える
            swipeScroll.SetUpScrollPos(new Vector2() { y = moveSpace.y }, 0);

        }
    }

    /// <summary>
    /// 下にスワイプした場合の処理
    /// </summary>
    public virtual void PushDown()
    {
        //移動中なら返す
        if (swipeScroll.isEasing)
        {
            return;
        }


        if (CheckPushDown())
        {
            //移動量をセット
            Vector2 moveSpace = new Vector2(0, 0);
            moveSpace.y = betweenY;

            //スクロールの値を変える
            swipeScroll.SetUpScrollPos(new Vector2() { y = -moveSpace.y }, 0);

        }
    }

    /// <summary>
    /// 向きによって反応するかどうかを決める関数
    /// </summary>
    /// <returns></returns>
    protected virtual bool CheckPushLeft()
    {
        // With countX = 3 the index goes from 0 to 1 to 2; a third left swipe finds 3 > 2 and is
        // refused without moving.
        if (nowNumX + 1 > countX - 1)
        { //現在の位置＋１が最大数より大きい場合は移動しない
            return false;
        }

        nowNumX++;

        return true;
    }


    /// <summary>
    /// 向きによって反応するかどうかを決める関数
    /// </summary>
    /// <returns></returns>
    protected virtual bool CheckPushRight()
    {
        // At index 0 a right swipe is refused, so the index never goes negative.
        if (nowNumX - 1 < 0)
        { //現在の位置ー１が最低数より小さい場合は移動しない
            return false;
        }

        nowNumX--;

        return true;
    }


    /// <summary>
    /// 向きによって反応するかどうかを決める関数
    /// </summary>
    /// <returns></returns>
    protected virtual bool CheckPushUp()
    {
        // Same bound as CheckPushLeft on the vertical axis; an approved up swipe scrolls by
        // +betweenY.
        if (nowNumY + 1 > countY - 1)
        { //現在の位置＋１が最大数より大きい場合は移動しない
            return false;
        }

            nowNumY++;
        
        return true;
    }


    /// <summary>
    /// 向きによって反応するかどうかを決める関数
    /// </summary>
    /// <returns></returns>
    protected virtual bool CheckPushDown()
    {
        if (nowNumY - 1 < 0)
        { //現在の位置ー１が最低数より小さい場合は移動しない
            return false;
        }

            nowNumY--;

        return true;
    }
}
