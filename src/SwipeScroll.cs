/*
 * Turns recognized swipes into movements of this object. Flick is called by the base swipe
 * detection and forwards the direction to a SwipeButton. The button checks the page bounds and
 * calls back SetUpScrollPos. Update then eases the local position from where it was toward that
 * offset over _duration seconds. While the move runs, isEasing tells SwipeButton to ignore further
 * swipes.
 */
using UnityEngine;

public class SwipeScroll : SwipeManager
{

    /// <summary>
    /// スワイプ入力を受けた時の処理
    /// </summary>
    public override void Flick()
    {
        // NO_FLICK matches no case, so a drag too short along its main axis changes nothing.
        switch (direction)
        {
            case DIRECTION.FLICK_LEFT://左にフリック

                button.PushLeft();//左に移動するメソッドを呼ぶ  
                break;

            case DIRECTION.FLICK_RIGHT://右にフリック

                button.PushRight();//右に移動するメソッドを呼ぶ
                break;

            case DIRECTION.FLICK_UP://上にフリック

                button.PushUp();//上に移動するメソッドを呼ぶ
                break;

            case DIRECTION.FLICK_DOWN://下にフリック

                button.PushDown();//下に移動するメソッドを呼ぶ
                break;
        }
    }

    //フリックした時に移動する画面の制御

    private Vector2 _destPos;
    private Vector2 _prevPos;

    [SerializeField]
    private Easing.TYPE easetype;
    [SerializeField]
    private double _duration;

    double nowTime = 0;//現在の時間

    public bool isEasing = false;

    [SerializeField]
    SwipeButton button;

    /// <summary>
    /// SwipeButtonでスワイプ値を入力する
    /// </summary>
    /// <param name="value"></param>
    public void SetUpScrollPos(Vector2 value, double duration = 0)
    {
        _destPos = value;

        // Recording the start position makes each move relative, so repeated swipes add up instead
        // of jumping back.
        _prevPos = new Vector2(transform.localPosition.x, transform.localPosition.y);

        if (duration != 0)
        {
            _duration = duration;
        }

        nowTime = 0;

        isEasing = true;
    }

    /// <summary>
    /// スクロールする処理
    /// </summary>
    void Update()
    {
        if (isEasing)
        {
            Easing.Easing easing = new Easing.Easing();
            Vector2 easing_space = new Vector2();
            //経過時間
            nowTime += Time.deltaTime;

            // Clamping to _duration lets the last frame land exactly on the end time before
            // isEasing is cleared.
            if (nowTime > _duration)
            {
                nowTime = _duration;
                isEasing = false;
            }

            easing_space.x = (float)(easing.calcEasing(nowTime, _duration, _destPos.x, 0, easetype));
            easing_space.y = (float)(easing.calcEasing(nowTime, _duration, _destPos.y, 0, easetype));

            //スクロールのイージング処理
            Vector3 pos = transform.localPosition;
            pos.x = _prevPos.x + easing_space.x;
            pos.y = _prevPos.y + easing_space.y;


            transform.localPosition = pos;
        }
    }
}
