/*
 * Drives the timed text of the tutorial play scenes as a chain of Invoke calls, each step
 * destroying the current text, showing the next one through TutorialTextManager and scheduling the
 * following step. In stage 2, Init fades in from black and leads through Text1 and Text2 to
 * enabling the next button. The Text3 to Text7 chain shows a text every seven seconds, then clears
 * noCollision and advances the stage. TutorialCaptureUpdate redraws the capture counter and, once
 * it reaches five, shows the clear image and starts Text8 and then Text9, each of which advances
 * the stage again.
 */
using UnityEngine;
using System.Collections;

public class TutorialGameManager : MonoBehaviour {

    IEnumerator loop;

    //動いても暴発しないフラグ用の変数
    [SerializeField]
    public bool noCollision = true;
    public static TutorialGameManager instance { get { return _instance; } }
    static TutorialGameManager _instance = null;

    void Awake() {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;

        // noCollision stays true through the opening texts and is cleared only in Text7.
        noCollision = true;

        loop = Loop();
        // Loop yields once a frame forever and does no work, so it only keeps a coroutine running
        // while this object exists.
        StartCoroutine(loop);
    }

    void Start () {
        Init();
    }


    public IEnumerator Loop() {
        while(true) {
            yield return null;
        }

    }


    public void Init()
    {
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_2)
        {
            FadeManager.instance.BlackScreen();
            // Timing of the stage 2 opening: a 0.5 s wait, a 2 s fade with a 2 s wait, then 3 s
            // each for Text1 and Text2, so the next button appears about 8.5 s after Init.
            Invoke("StartFade", 0.5F);
        }
    }

    //2シーン目の初期フェードイン
    public void StartFade()
    {
        FadeManager.instance.BlackFadeStart(2.0F, Fade.FADE_TYPE.FADE_IN);
        Invoke("Text1", 2.0F);
    }
    //2シーン目のテキスト1
    public void Text1()
    {
        // Text1 shows the current nowTextNum without destroying anything, so the index only moves
        // on when Text2 calls DestoryText.
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        Invoke("Text2", 3.0F);
    }
    //2シーン目のテキスト2
    public void Text2()
    {
        // DestoryText must run before AppearanceText because it is what increments nowTextNum; in
        // the other order the same text would be shown again.
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        Invoke("NextButtomActive", 3.0F);
    }

    //2シーン目のテキスト終了処理
    public void NextButtomActive()
    {
        TutorialManager.instance.ObjActiveOn();
    }

    //2シーン目の次へを押した時
    public void NextButtom()
    {
        // The home music stops before the stage advances, and ChangeScene then loads the scene for
        // the new stage; going from TUTORIAL_2 to TUTORIAL_3 loads TutorialGame2.
        AudioManager.instance.Stop("01_home");
        TutorialManager.instance.NextTutorialStage();
        TutorialManager.instance.ChangeScene();
    }
    
    //3シーン目のテキスト1
    public void Text3()
    {
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        Invoke("Text4", 7.0F);
    }

    //3シーン目のテキスト2
    public void Text4()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        Invoke("Text5", 7.0F);
    }
    //3シーン目のテキスト3
    public void Text5()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        Invoke("Text6", 7.0F);
    }
    //3シーン目のテキスト4
    public void Text6()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        Invoke("Text7", 7.0F);
    }
    //3シーン目のテキスト5
    public void Text7()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        // Text7 schedules no further step; in this class Text8 is invoked only from
        // TutorialCaptureUpdate.
        noCollision = false;
        TutorialManager.instance.NextTutorialStage();
    }
    //3シーン目のテキスト6
    public void Text8()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        // Text8 and Text9 each advance the stage once, so the chain from the capture count of five
        // moves the stage forward two steps.
        TutorialManager.instance.NextTutorialStage();
        Invoke("Text9",7.0F);
    }
    //3シーン目のテキスト7
    public void Text9()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
        TutorialManager.instance.NextTutorialStage();
        // Text9 schedules nothing more and sets FiverBarManager's fiverGauge to 0.7 after
        // advancing the stage.
        FiverBarManager.instance.fiverGauge = 0.7F;
    }
    //3シーン目のテキスト8
    public void Text10()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
    }
    //3シーン目のテキスト9
    public void Text11()
    {
        TutorialTextManager.instance.DestoryText();
        TutorialTextManager.instance.AppearanceText((int)TutorialTextManager.instance.nowTextNum);
    }

    /// <summary>
    /// tutrialNowCaptureNumず更新ず達成報酬
    /// </summary>
    /// <param name="num"></param>
    public void TutorialCaptureUpdate(int num)
    {
        // The NumberImage is looked up by type on every call, and only the Num1 digit of the text
        // currently shown is redrawn.
        NumberImage numberimage = GameObject.FindObjectOfType<NumberImage>();

        // A count of 5 falls into both branches, so its digit is drawn and it also triggers the
        // clear step below.
        if(num <= 5)
        {
            int dispNum = 1;
            GameObject[] NumberObj = { TutorialTextManager.instance.nowtext.transform.Find("Num1").gameObject };
            int nowNum = num;
            numberimage.NumberImageUpadte(nowNum, dispNum, NumberObj, 0);
            dispNum *= 10;
        }

        if (num >= 5)
        {
            //達成報酬準備
            if(TutorialTextManager.instance.nowtext.GetComponent<TutorialText>().clearImage.activeSelf == false)
            {
                TutorialTextManager.instance.nowtext.GetComponent<TutorialText>().Clear();
                Invoke("Text8", 3.0F);
            }
            
        }

    }//TutorialCaptureUpdate

    //3シーン目の終了処理が入った処理
    public void TutorialGameEnd()
    {
        // Advances one stage and loads whatever scene ChangeScene maps to it; stages without a
        // case there load nothing.
        TutorialManager.instance.NextTutorialStage();
        TutorialManager.instance.ChangeScene();
    }//TutorialGameEnd
}
