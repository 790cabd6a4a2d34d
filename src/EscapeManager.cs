/*
 * Keeps one persistent object that, on Android only, checks every frame for the Escape key, which
 * is the hardware back button. When the scene's PanelMaker reports no open panel, it asks
 * PanelMaker to open the escape panel. Later copies destroy themselves in Awake, so the polling
 * coroutine runs only once for the whole game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EscapeManager : MonoBehaviour
{
    [SerializeField]
    private GameObject EscapePanel;

    //	インスタンスをシーン間共有するための staticフィールド
    private static EscapeManager _instance = null;

    //	外部参照用 static プロパティ
    //	処理系用の public プロパティ(アクセサ)
    public static EscapeManager instance
    {
        get
        {
            return _instance;
        }
    }
    /***シーン間でインスタンスを共有************************************/
    void Awake()
    {
        //	インスタンスが存在しないか
        if (instance != null)
        {
            //	存在している場合は、自身(複製されたもの)を破棄する
            Destroy(this.gameObject);
            // Returning here keeps a duplicate from starting a second polling loop.
            return;
        }

        //	このインスタンスをInstanceに設定する
        _instance = this;

        //	シーンを切り替えても、オブジェクトを破棄しないように設定する
        DontDestroyOnLoad(this.gameObject);

        StartCoroutine(loop());
    }

    public IEnumerator loop()
    {
        while(true)
        {
            yield return null;

            if(Application.platform == RuntimePlatform.Android)
            {
                if(Input.GetKeyDown(KeyCode.Escape))
                {
                    PanelMaker pPanel = null;
                    // The object is looked up by name on each press, so a scene without a
                    // "PanelMaker" object ignores the key.
                    GameObject panelMakerObj = GameObject.Find("PanelMaker");
                    if (panelMakerObj != null)
                    {
                        pPanel = panelMakerObj.GetComponent<PanelMaker>();
                    }
                    if (pPanel != null && !pPanel.CheckPanel())
                    {
                        pPanel.CreatePanel(EscapePanel, Vector2.zero);
                    }
                        
                }
            }
        }
    }
}
