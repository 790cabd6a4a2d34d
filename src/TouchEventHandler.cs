/*
 * Turns the left mouse button into events: begin when pressed, drag with the change in position
 * since the last frame while held, and end when released. On the frame the button goes down, only
 * begin fires, never drag.
 */
using System;
using UnityEngine;

/// <summary>
/// タッチ(マウス)の押す・ドラッグ・離すをイベントで知らせる
/// </summary>
public class TouchEventHandler : SingletonMonoBehaviour<TouchEventHandler>
{
    public event Action onBeginPress;
    //前のフレームからの移動量
    public event Action<Vector2> onDrag;
    public event Action onEndPress;

    private bool isPress;
    private Vector3 prevPos;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isPress = true;
            prevPos = Input.mousePosition;
            if (onBeginPress != null)
            {
                onBeginPress();
            }
        }
        else if (isPress && Input.GetMouseButton(0))
        {
            Vector3 pos = Input.mousePosition;
            // For example, a previous position of (100, 200) and a current one of (130, 190) give
            // a delta of (30, -10).
            Vector2 delta = new Vector2(pos.x - prevPos.x, pos.y - prevPos.y);
            prevPos = pos;
            //動いた時だけ知らせる
            if (delta != Vector2.zero && onDrag != null)
            {
                onDrag(delta);
            }
        }

        // This is a separate if, not an else-if, so a press and release in the same frame fire
        // both begin and end.
        if (isPress && Input.GetMouseButtonUp(0))
        {
            isPress = false;
            if (onEndPress != null)
            {
                onEndPress();
            }
        }
    }
}
