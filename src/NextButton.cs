/*
 * Handles the result screen's next button. Start finds the GameManager and ResultManager objects
 * by name. A press does nothing unless EndFlag is set. When movieflag is set, the press opens the
 * movie panel instead of leaving. Otherwise it resets the result and game states, loads the main
 * or tutorial scene, and switches the music.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトシーンで次の画面に行くボタンをここで管理する
/// </summary>
public class NextButton : MonoBehaviour {

	//GameManager型
	private GameManager gameManagerCs = null;
	//リザルトマネージャー型
	private ResultManager resultManager = null;
	//テスト用
	public bool testResult;

	// Use this for initialization
	void Start () {
		// Both named objects must exist with these components, or Start throws.
		gameManagerCs = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		resultManager = GameObject.Find ("ResultManager").GetComponent<ResultManager>();
	}
	/// <summary>
	/// ゲームに戻るボタンを押したときの処理
	/// </summary>
	public void PushButton()
    {
		if (resultManager.EndFlag) {
			if (resultManager.movieflag) {
				// A pending movie takes priority over leaving the result screen.
				resultManager.ResultMoviePanelCreate ();
				// Clearing EndFlag makes further presses do nothing until the ResultManager sets
				// it again.
				resultManager.EndFlag = false;
			} else {
				//リザルトマネージャーのステートをState_Cat状態にする。
				resultManager.resultState = ResultManager.ResultState.RESULTSTATE_CAT;
				//ゲームマネージャーのEnumを変更しGAMESTATE_MAINにする
				gameManagerCs.gameScene = GameManager.GameScene.GAMESTATE_MAIN;

                // チュートリアル中ならチュートリアル用のシーンへ
                if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_16)
                {
                    // During tutorial stage 16 the return goes to the tutorial main scene instead
                    // of Main.
                    UnityEngine.SceneManagement.SceneManager.LoadScene("TutorialMain");
                }
                else
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
                }
                // The music switch is issued in the same call that requests the scene load.
                AudioManager.instance.Stop("06_ingame_result");
                AudioManager.instance.PlayBGM("01_home",true);
				//スキップフラグ格納
				resultManager.skipFlag = false;
				// EndFlag is restored so the next result screen accepts a press.
				resultManager.EndFlag = true;
			}


		}
	}

}
