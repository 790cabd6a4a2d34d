/*
 * Chooses between the back button and the recommend button on the park screen, and runs the back
 * action. A per-frame coroutine, active only while Change is true, shows the back button whenever
 * either panel maker reports an open panel. PushBackButton closes panels in order: PanelMaker
 * first, then MiddlePanelMaker. Closing a middle panel also hides the banner, fades in, and may
 * advance the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// パーク画面で戻るボタンを押したときの処理をする
/// </summary>
public class BackButtonManager : MonoBehaviour {

	[SerializeField]
	private GameObject recommendButton = null;
	[SerializeField]
	private GameObject backButton = null;
	[SerializeField]
	private MiddlePanelMaker middlePanelMaker = null;
	[SerializeField]
	private PanelMaker panelMaker = null;

	/// <summary>
	/// Until this is set true, the loop leaves both buttons as they are.
	/// </summary>
	public bool Change = false;

	private IEnumerator loop;


	/// <summary>
	/// Each enable starts a new Loop coroutine, kept in loop.
	/// </summary>
	void OnEnable () {
		loop = Loop();
		StartCoroutine(loop);
	}

	IEnumerator Loop () {

		while(true) {
			yield return null;

			if (Change) {
				backButton.SetActive (CheckPanel());
				// The recommend button is always the opposite of the back button.
				recommendButton.SetActive (!CheckPanel ());
			}
		}
	}

	bool CheckPanel() {

		if (panelMaker.CheckPanel () == true) {
			return true;
		}
		if (middlePanelMaker.CheckPanel () == true) {
			return true;
		}
		return false;
	}

	public void PushBackButton() {

		// Only the PanelMaker panel is closed when both makers have one, so one press closes one
		// layer.
		if (panelMaker.CheckPanel () == true) {
			panelMaker.PushBackButton ();
		}else if(middlePanelMaker.CheckPanel() == true){
			middlePanelMaker.PushBackButton ();

			//マップのバナーを消す
			if (AdfurikunManager.instance.isShowBanner) {
				// The banner shown with the map panel is hidden only when a middle panel closes.
				AdfurikunManager.instance.ShowBannerAd(false);
			}
			//フェードのモザイクを消す
			if (FadeManager.instance.FadeSet) {

				// Fades in over 1.5 seconds and clears FadeSet, so later back presses skip the
				// fade.
				FadeManager.instance.BlackFadeStart (1.5f, Fade.FADE_TYPE.FADE_IN);
				FadeManager.instance.FadeSet = false;
			}
            //チュートリアル
            if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_8)
            {
                // Back during tutorial stage 8 moves the tutorial to stage 9.
                TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_9;
                TutorialMainManager.instance.SetTutorial7();
            }
		}
		// Plays for every press, including one where no panel was open.
		AudioManager.instance.PlaySE ("03_cancell");
	}
	#region 遷移画面での戻るボタン

	public void PushSeaneBackButton(){
        // Stage 12 moves to 13 and goes to the tutorial park scene; any other stage goes to the
        // normal park scene.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_12)
        {
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_13;
            GameManager.instance.ChangeScene("TutorialTestPark");

        }
        else 
        {
		    GameManager.instance.ChangeScene("TestPark");
        }


	}
	#endregion

}
