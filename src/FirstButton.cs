/*
 * Start-screen button logic that waits for FirstSceneManager to report isSetUp. A coroutine checks
 * that flag every frame and loads Title once it is true. PushButton does nothing until setup is
 * done. After that it either hands off to the tutorial's first setup or loads Main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstButton : MonoBehaviour {

    //GameManagerオブジェクト取ってくる
    GameObject GMGameObject;
    //ゲームマネージャーを取ってくる
    GameManager gameManagerCs;
    private IEnumerator loop;

	// Use this for initialization
	void Start () {

        GMGameObject = GameObject.Find("GameManager");
        gameManagerCs = GMGameObject.GetComponent<GameManager>();
        loop = Loop();
        StartCoroutine(loop);
    }
    public IEnumerator Loop()
    {

        while (true)
        {
            yield return null;

            // Looks up FirstSceneManager again each frame, and requests the Title load on every
            // frame that isSetUp stays true.
            if (GameObject.FindObjectOfType<FirstSceneManager>().isSetUp) {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
            }
        }
}
    /// <summary>
    /// タイトルボタンを押したときの処理
    /// </summary>
    public void PushButton()
    {
        if (GameObject.FindObjectOfType<FirstSceneManager>().isSetUp) {
            // Until the tutorial reaches its end stage, the press starts tutorial setup with
            // GameManager's startTutorial and returns without loading Main.
            if (TutorialManager.instance.nowTutorialStage != TutorialManager.TUTORIARUSTAGE.TUTORIAL_END) {
                TutorialManager.instance.FirstSetUp(GameManager.instance.startTutorial);
                return;
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        }

    }



}
