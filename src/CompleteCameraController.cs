/*
 * Keeps the camera at the offset from Player it had when Start ran, and moves it in LateUpdate so
 * it follows where Player ended up that frame.
 */
using UnityEngine;

/// <summary>
/// ネコの合体演出を表示する際のカメラ移動
/// </summary>
public class CompleteCameraController : MonoBehaviour {

    //合体演出クラスからフォーカスを受け取る。
    public GameObject Player;
    // カメラの初期位置とプレイヤーの初期位置の差
    private Vector3 offset;

	void Start () {
        offset = transform.position - Player.transform.position;
    }
	
	void LateUpdate () {
        transform.position = Player.transform.position + offset;
    }
}
