using UnityEngine;

/// <summary>
/// リザルトシーンでのスキップボタンを管理する。
/// </summary>
public class SkipButton : MonoBehaviour {
	//オブジェクト取ってくる
	GameObject resultGameObject;
	//スキップによって、テキストを瞬間的に全部表示するフラグを持っているマネージャー
	ResultManager resultManagerCs;


	// Use this for initialization
	void Start () {
		resultGameObject = GameObject.Find ("ResultManager");
		resultManagerCs = resultGameObject.GetComponent<ResultManager> ();
	}
	/// <summary>
	/// スキップボタンを押したらスキップフラグが立つ
	/// </summary>
	public void PushButton()
	{
		resultManagerCs.skipFlag = true;
	}
}
