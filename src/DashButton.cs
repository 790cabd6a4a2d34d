/*
 * Drives the player cat's DashFlag. It finds the object named PlayerNeko in Start, and two button
 * handlers turn the flag on for press and off for release. A coroutine also writes the flag every
 * frame from the Space key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダッシュを管理するクラス
/// </summary>
public class DashButton : MonoBehaviour {
    private GameObject playerGameObject;
    private NekoMotion playerNekoMotion;
    private IEnumerator loop;

	void Start () {
        //プレイヤーを見つける
        playerGameObject = GameObject.Find("PlayerNeko");
        // Needs an object named PlayerNeko that carries NekoMotion; without it this throws and no
        // loop starts.
        playerNekoMotion = playerGameObject.GetComponent<NekoMotion>();

        loop = Loop();
        StartCoroutine(loop);
    }

    /// <summary>
    /// ボタンを押したたらダッシュを開始する
    /// </summary>
    public void PushButtonDown()
    {
        //ネコがダッシュフラグを発動
        playerNekoMotion.DashFlag = true;
    }
    /// <summary>
    /// ボタンを離したらダッシュを終了する
    /// </summary>
    public void PushButtonUp()
    {
        //ネコのダッシュフラグを解除
        playerNekoMotion.DashFlag = false;
    }
    IEnumerator Loop() {

        while(true) {
            yield return null;
        // Runs once per frame after the yield, setting DashFlag true while Space is held and false
        // otherwise.
        if(Input.GetKey(KeyCode.Space)) {
                //ネコがダッシュフラグを発動
                playerNekoMotion.DashFlag = true;
            } else {
                //ネコのダッシュフラグを解除
                playerNekoMotion.DashFlag = false;
            }
        }
    }

}
