/*
 * Shows tutorial texts one at a time from the textObj prefabs, indexed by nowTextNum, in a
 * singleton kept across scene loads. AppearanceText creates the chosen prefab through the UICanvas
 * PanelMaker at the prefab's own position, starts its one-second fade and keeps the copy as
 * nowtext. DestoryText destroys nowtext and moves nowTextNum on by one, so callers alternating the
 * two while passing the cast nowTextNum step through the texts in order.
 */
using UnityEngine;
using System.Collections;

public class TutorialTextManager : MonoBehaviour {

    public enum TEXTNUM
    {
        TEXT1,//0
        TEXT2,//1
        TEXT3,//2
        TEXT4,//3
        TEXT5,//4
        TEXT6,//5
        TEXT7,//6
        TEXT8,//7
        TEXT9,//8
        TEXT10,//9
    }
    //テキストゲームオブジェクト
    [SerializeField]
    GameObject[] textObj;
    //現在のテキストフラグ
    public bool nowTextMessage;
    //現在の画像番号
    public TutorialTextManager.TEXTNUM nowTextNum;
    //現在のテキストゲームオブジェクト格納変数
    public GameObject nowtext;
    
    //イメージコルーチン格納変数
    IEnumerator loop;

    public static TutorialTextManager instance { get { return _instance; } }
    static TutorialTextManager _instance = null;
    
    void Awake() {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;

        //シーン阻止で破壊しないように
        DontDestroyOnLoad(gameObject);
    }

    public IEnumerator Loop()
    {
        while(true)
        {
            yield return null;

            // Each frame the flag is reset and then set true if any textObj entry's TutorialText
            // reports isFade.
            nowTextMessage = false;
            //テキストが出現しているかの確認
            //isFadeがtrueならまだ消えていない
            foreach (GameObject f in textObj)
            {
                if (f.GetComponent<TutorialText>().isFade)
                    nowTextMessage = true;
            }
        }
    }

    //新しいテキストが出現できるかの確認
    public bool CheckTextFade()
    {
        // Returns true while the current text is still fading in; nowtext must already have been
        // set by AppearanceText.
        TutorialText text = nowtext.GetComponent<TutorialText>();
        return text.isFade;
    }

    /// <summary>
    /// テキスト出現
    /// 引数にはnowTextNumのキャスト型を送らなければならない
    /// </summary>
    /// <param name="num"></param>
    public void AppearanceText(int num)
    {
        // UICanvas is found by name on each call, and its child PanelMaker creates the copy.
        GameObject ui = GameObject.Find("UICanvas").gameObject;
        PanelMaker panelmaker = ui.transform.Find("PanelMaker").GetComponent<PanelMaker>();

        //パネルメーカーを使って出現させたかったが、
        //character{0}がついてしまいインスペクタで分かりにくくなるため、
        //我慢している
        GameObject text = panelmaker.CreatePanel(textObj[num],new Vector2(textObj[num].transform.position.x, textObj[num].transform.position.y));
        text.GetComponent<TutorialText>().StartText(1.0F);
        nowtext = text;
    }

    /// <summary>
    /// テキストを削除する
    /// </summary>
    public void DestoryText()
    {
        //テキストゲームオブジェクト削除
        Destroy(nowtext);
        //現在の画像番号を更新する
        int textnum = (int)TutorialTextManager.instance.nowTextNum;
        // For example, destroying while at TEXT2 sets TEXT3, so the next AppearanceText shows
        // index 2.
        textnum++;
        TutorialTextManager.instance.nowTextNum = (TEXTNUM)textnum;
    }
}
