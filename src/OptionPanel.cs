/*
 * Backs the options panel. On Start it shows the user ID, shows the banner ad and picks the sound
 * switch sprite. Its handlers open sub-panels through the scene's "PanelMaker" object, open the
 * configured URLs, toggle all BGM and SE volume together, and clear caches. Most of them play the
 * decision sound, and the data, support and how-to panels also hide the banner when it is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionPanel : MonoBehaviour
{
    AudioManager audioManager;

    [SerializeField]
    private Sprite[] volumuSwitchSprite;
    [SerializeField]
    private Text IDText;
    [SerializeField]
    private Button volumuButton;
    [SerializeField]
    private GameObject DataObj;
    
    private const int VOLUMU_ON = 0;
    private const int VOLUMU_OFF = 1;

    [SerializeField]
    GameObject howtoPanel;

    [SerializeField]
    GameObject supportPanel;

    [SerializeField]
    GameObject specificPanel;

    [SerializeField]
    public string privacyPolicyURL = string.Empty;

    [SerializeField]
    public string questionURL = string.Empty;

    /// <summary>
    /// Public, so Unity serializes it like the two fields above even without SerializeField.
    /// </summary>
    public string twetterURL = string.Empty;
    
    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        SetIDText();

        //バナー広告の表示
        AdfurikunManager.instance.ShowBannerAd(true);
        // Only a BGM volume of exactly 1.0 shows the on sprite; any other value, such as 0.5,
        // shows the off sprite.
        if (AudioManager.instance.allBGMVolume == 1.0f)
        {
            volumuButton.GetComponent<Image>().sprite = volumuSwitchSprite[VOLUMU_ON];
        }
        else
        {
            volumuButton.GetComponent<Image>().sprite = volumuSwitchSprite[VOLUMU_OFF];
        }
    }

      void SetIDText()
    {
        // Uses Unity's object truth test, so a missing or destroyed GameManager falls back to the
        // fixed "0000".
        if (GameManager.instance)
        {
            // Concatenating with string.Empty turns userID into its string form.
            IDText.text = string.Empty + GameManager.instance.userID;
        }
        else
        {
            IDText.text = "0000";
        }
    }

    public void PushDatButtom()
    {
        GameObject canvasObj = GameObject.Find("PanelMaker");
        // PanelMaker is found by name, so this throws when the scene has no object called
        // "PanelMaker".
        canvasObj.GetComponent<PanelMaker>().CreatePanel(DataObj, Vector2.zero);
        AudioManager.instance.PlaySE("01_decision", false);
        //バナー広告の非表示
        if (AdfurikunManager.instance.isShowBanner)
        {
            AdfurikunManager.instance.ShowBannerAd(false);
        }
    }

    public void OpenNotice()
    {
        // Only logs; no notice view is opened.
        Debug.Log("おしらせを開きます");
    }
    public void OpenPrivacyPolicy()
    {
        Debug.Log("公式ホームページを開きます");
        Application.OpenURL(privacyPolicyURL);
        AudioManager.instance.PlaySE("01_decision", false);
    }
    public void OpenQuestionPage()
    {
        Debug.Log("問い合わせページを開きます");
        Application.OpenURL(questionURL);
        AudioManager.instance.PlaySE("01_decision", false);
    }
    public void OpenTwetterPage()
    {
        Debug.Log("公式ツイッターを開きます");
        Application.OpenURL(twetterURL);
        AudioManager.instance.PlaySE("01_decision", false);
    }
    public void OpenLegalText()
    {
        GameObject canvasObj = GameObject.Find("PanelMaker");
        canvasObj.GetComponent<PanelMaker>().CreatePanel(specificPanel, Vector2.zero);
        AudioManager.instance.PlaySE("01_decision", false);
        Debug.Log("特定商取引法による表記を開きます");
    }

    public void OpenSupport()
    {
        GameObject canvasObj = GameObject.Find("PanelMaker");
        canvasObj.GetComponent<PanelMaker>().CreatePanel(supportPanel, Vector2.zero);
        AudioManager.instance.PlaySE("01_decision", false);
        //バナー広告の非表示
        if (AdfurikunManager.instance.isShowBanner)
        {
            AdfurikunManager.instance.ShowBannerAd(false);
        }
    }

    public void AudioControl()
    {
        // Keyed on BGM volume alone, with SE set to match. A partial BGM volume therefore counts
        // as off, and the next press sets both to 1.0.
        if (AudioManager.instance.allBGMVolume == 1.0f)
        {
            AudioManager.instance.SetAllBGMVolume(0.0f,true);
            AudioManager.instance.SetAllSEVolume(0.0f, true);
            volumuButton.GetComponent<Image>().sprite = volumuSwitchSprite[VOLUMU_OFF];
        }
        else
        {
            AudioManager.instance.SetAllBGMVolume(1.0f,true);
            AudioManager.instance.SetAllSEVolume(1.0f, true);
            volumuButton.GetComponent<Image>().sprite = volumuSwitchSprite[VOLUMU_ON];
        }
        AudioManager.instance.PlaySE("01_decision", false);

    }

    public void OpenHowtoPlay()
    {
        GameObject canvasObj = GameObject.Find("PanelMaker");
        canvasObj.GetComponent<PanelMaker>().CreatePanel(howtoPanel, Vector2.zero);
        AudioManager.instance.PlaySE("01_decision", false);
        //バナー広告の非表示
        if (AdfurikunManager.instance.isShowBanner)
        {
            AdfurikunManager.instance.ShowBannerAd(false);
        }
    }

    /// <summary>
    /// キャッシュの消去
    /// </summary>
    public void ClearCache()
    {
        // UnloadUnusedAssets runs asynchronously and is not awaited, so the log below can appear
        // before it finishes.
        Resources.UnloadUnusedAssets(); // 参照できなくなったアセットを削除
        Caching.CleanCache(); // 全てのキャッシュデータ（アセットバンドル）を削除
        Debug.Log("キャッシュを消去しました");
    }

    public void PlayEtcMenuButtonSE()
    {
        // Uses a different clip from the other handlers.
        AudioManager.instance.PlaySE("01_decide_1", false);
    }
}
