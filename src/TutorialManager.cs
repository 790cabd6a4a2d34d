/*
 * Holds the current tutorial stage in a singleton kept across scene loads and maps that stage to
 * the scene to load. The tutorial scripts advance the stage with NextTutorialStage and then call
 * ChangeScene, so the stage value decides both which scene loads and how that scene sets itself up
 * on Start. It also switches the objects of the scene's TutorialObjActive on or off.
 */
using UnityEngine;
/// <summary>
/// チュートリアルクラス
/// シングルトン
/// AllScene内のTutorialObjeにポケットする
/// </summary>
public class TutorialManager : MonoBehaviour
{

    /// <summary>
    /// Stages are used in declared order because NextTutorialStage adds one to the underlying
    /// value; inserting a member would shift every later stage.
    /// </summary>
    public enum TUTORIARUSTAGE
    {
       TUTORIAL_1,//ここから
       TUTORIAL_2,//メインシーン
       TUTORIAL_3,//デモプレイ終了後
       TUTORIAL_4,
       TUTORIAL_5,
       TUTORIAL_6,
       TUTORIAL_7,
       TUTORIAL_8,
       TUTORIAL_9,
       TUTORIAL_10,
       TUTORIAL_11,
       TUTORIAL_12,
       TUTORIAL_13,
       TUTORIAL_14,//シークレットボタン
       TUTORIAL_15,
       TUTORIAL_16,
       TUTORIAL_END
    }
    public static TutorialManager instance { get { return _instance; } }
    static TutorialManager _instance = null;

    public TUTORIARUSTAGE nowTutorialStage { get; set; }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ObjActiveOff()
    {
        // The object is found by the name TutorialObjActive on every call, so the current scene
        // must contain it.
        GameObject ObjActive = GameObject.Find("TutorialObjActive");
        ObjActive.GetComponent<TutorialObjActive>().Off();
    }

    public void ObjActiveOn()
    {
        GameObject ObjActive = GameObject.Find("TutorialObjActive");
        ObjActive.GetComponent<TutorialObjActive>().On();
    }


    /// <summary>
    /// With the default stage 1, this loads TutorialMain and sets the game state to tutorial.
    /// </summary>
    public void FirstSetUp(TutorialManager.TUTORIARUSTAGE stage = TUTORIARUSTAGE.TUTORIAL_1)
    {
        nowTutorialStage = stage;
        ChangeScene();
    }

    public void ChangeScene()
    {
        switch (nowTutorialStage)
        {
            case TUTORIARUSTAGE.TUTORIAL_1:
                GameManager.instance.ChangeScene("TutorialMain");
                GameManager.instance.gameScene = GameManager.GameScene.GAMESTATE_TUTORIAL;
                break;
            // Stages 2 and 3 destroy the current tutorial text before loading, which also advances
            // nowTextNum by one.
            case TUTORIARUSTAGE.TUTORIAL_2:
                TutorialTextManager.instance.DestoryText();
                GameManager.instance.ChangeScene("TutorialGame");
                break;
            case TUTORIARUSTAGE.TUTORIAL_3:
                TutorialTextManager.instance.DestoryText();
                GameManager.instance.ChangeScene("TutorialGame2");
                break;
            // Stages 4 to 6 and every stage after 7 have no scene here, so ChangeScene in those
            // stages leaves the current scene in place.
            case TUTORIARUSTAGE.TUTORIAL_4:
                break;
            case TUTORIARUSTAGE.TUTORIAL_5:
                break;
            case TUTORIARUSTAGE.TUTORIAL_6:
                break;
            case TUTORIARUSTAGE.TUTORIAL_7:
                GameManager.instance.ChangeScene("TutorialMain");
                break;
        }
    }

    /// <summary>
    /// Adds one to the enum's integer value with no upper check, so advancing from TUTORIAL_END
    /// gives a value outside the named members.
    /// </summary>
    public void NextTutorialStage()
    {
        int stage = (int)nowTutorialStage;
        stage++;
        nowTutorialStage = (TUTORIARUSTAGE)stage;
    }

}//TutorialManager
