/*
 * Runs a fill-bar gauge that switches a timed bonus mode on and off, and keeps one copy alive
 * across scene loads. Init uses the selected cat's rarity and luck level to set a percent chance
 * that the gauge starts at 0.8. Other code nudges the gauge through AddFiverGauge and
 * SubFiverGauge. UpdateFiverGauge uses Time.deltaTime, so it expects a call every frame: it clamps
 * the gauge and reacts when it fills or drains, clearing stray cats through NekoFiverDestroy,
 * starting a white fade and, half a second later, calling StartFiver. StartFiver then swaps music,
 * sprite, background and cat positions according to infiver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FiverBarManager : MonoBehaviour
{
    private static FiverBarManager _instance = null;

    /// <summary>
    /// The first instance keeps itself across scene loads, and any later copy destroys its own
    /// GameObject, so instance points at the first one created.
    /// </summary>
    private void Awake()
    {
        if( _instance == null )
        {
            _instance = this;

            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public static FiverBarManager instance
    {
        get { return _instance; }
    }

    private Image fiverImage;
    private Image bgImage;

    [SerializeField]
    public int gaugeMaxNum = 20;

    /// <summary>
    /// This value is copied into the image's fillAmount. It can pass 1 or drop below 0 between
    /// calls until UpdateFiverGauge clamps it.
    /// </summary>
    public float fiverGauge;

    private float subtractNalue;

    [SerializeField]
    public int subtract = 1;

    [HideInInspector]
    public bool infiver;

    public bool Infiver
    {
        set { infiver = value; }
        get { return infiver; }
    }

    private Vector3 FiverPos;
    /// <summary>
    /// This is saved when the bonus starts so the cats can be shifted back when it ends.
    /// </summary>
    private Vector3 PlayerOldPos;
    
    private GameObject PlayerNekoObj;
    private InGameManager InGameManagerCs;

    public int fiverNum;

    [HideInInspector]
    public float timeleft = 1f;

    [SerializeField]
    private GameObject StopTime;
    [SerializeField]
    private GameObject FiverBg;

    [SerializeField]
    private Sprite[] m_sprite = new Sprite[2];

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        fiverImage = gameObject.GetComponent<Image>();
       
        int _LuckNum = CollectNekoNumManager.instance.LoadNekoLuckLevel(PlayerDataManager.instance.neko);

        float _LuckValue = 0;
        NekoData nekoData = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.neko);

        // Each rarity has its own factor and cap: 0.1 per level up to 10 for one star, rising to
        // 0.5 up to 50 for five stars. For example, a three-star cat at luck 40 gets 40 × 0.2 = 8,
        // while luck 150 would give 30 and is capped at 20. A rarity that matches no branch leaves
        // 0.
        if (nekoData.RarityStarNum == NPlaything.RARITY.RARITY_ONE)
        {
            _LuckValue = _LuckNum * 0.1f;

            if (_LuckValue >= 10f)
            {
                _LuckValue = 10f;
            }
        }
        if (nekoData.RarityStarNum == NPlaything.RARITY.RARITY_TWO)
        {
            _LuckValue = _LuckNum * 0.15f;

            if (_LuckValue >= 15f)
            {
                _LuckValue = 15f;
            }
        }
        if (nekoData.RarityStarNum == NPlaything.RARITY.RARITY_THREE)
        {
            _LuckValue = _LuckNum * 0.2f;

            if (_LuckValue >= 20f)
            {
                _LuckValue = 20f;
            }
        }
        if (nekoData.RarityStarNum == NPlaything.RARITY.RARITY_FOUR)
        {
            _LuckValue = _LuckNum * 0.3f;

            if (_LuckValue >= 30f)
            {
                _LuckValue = 30f;
            }
        }
        if (nekoData.RarityStarNum == NPlaything.RARITY.RARITY_FIVE)
        {
            _LuckValue = _LuckNum * 0.5f;

            if (_LuckValue >= 50f)
            {
                _LuckValue = 50f;
            }
        }

        // A lucky start begins the gauge at 0.8.
        fiverGauge = 0;
        // The bar is drawn empty before the roll, so it is correct even when the roll fails.
        fiverImage.fillAmount = fiverGauge;
        if (ProbabilityCalclator.DetectFromPercent(_LuckValue) == true)
        {
            fiverGauge = 0.8f;
            fiverImage.fillAmount = 0.8f;
        }

        infiver = false;

        // GameObject.Find returns null when no object has that name, so the chained calls here
        // throw if these scene objects are absent.
        GameObject BgObject = GameObject.Find("BackGroundCanvas").transform.Find("GameBg").gameObject;
        bgImage = BgObject.gameObject.GetComponent<Image>();

        FiverPos = new Vector3(0, -200, 0);
        PlayerNekoObj = GameObject.Find("PlayerNeko");
        InGameManagerCs = GameObject.Find("InGameManager").GetComponent<InGameManager>();
    }

    public void AddFiverGauge()
    {
        if(infiver == true)
        {
            return;
        }

        fiverGauge += (1f / gaugeMaxNum);
    }

    public void SubFiverGauge()
    {
        if (infiver == true)
        {
            return;
        }

        // The loss is subtract / ((10 + GaugeDecreaseValue) × gaugeMaxNum). With a bonus of 0,
        // gaugeMaxNum 20 and subtract 1, that is 0.005, so ten calls cancel one AddFiverGauge. A
        // larger GaugeDecreaseValue shrinks the loss.
        fiverGauge -= (1f / (10f + SkillManager.instance.GaugeDecreaseValue) / gaugeMaxNum) * subtract;
    }

    public void UpdateFiverGauge()
    {
        if (GameManager.instance.gameScene != GameManager.GameScene.GAMESTATE_TUTORIAL)
        {
            // Outside the tutorial the bonus starts only once the gauge is strictly above 1, while
            // the tutorial branch uses >= 1. Setting infiver before the delayed StartFiver makes
            // StartFiver take the entering branch and blocks gauge changes during the 0.5 s fade.
            if (fiverGauge > 1f && infiver == false)
            {
                fiverGauge = 1f;
                infiver = true;
                NekoFiverDestroy();
                FadeManager.instance.WhiteFadeStart(0.5f, Fade.FADE_TYPE.FADE_OUT);
                Invoke("StartFiver", 0.5f);
            }

            if (fiverGauge < 0 && infiver == false)
            {
                fiverGauge = 0;
            }

            // The drain timer is paused while any fade runs, so fade time is not taken off the
            // bonus.
            if (infiver == true && !FadeManager.instance.IsFade)
            {
                timeleft -= Time.deltaTime;

                if (timeleft < 0)
                {
                    fiverGauge -= (0.1f);
                    timeleft = 1f;
                }

                // Once drained, infiver is cleared first, so the same fade-and-delay sequence
                // makes StartFiver run its leaving branch.
                if (fiverGauge <= 0)
                {
                    infiver = false;
                    NekoFiverDestroy();
                    FadeManager.instance.WhiteFadeStart(0.5f, Fade.FADE_TYPE.FADE_OUT);
                    Invoke("StartFiver", 0.5f);
                }
            }
        }
        else
        {
            // During the tutorial the gauge stays pinned at 0 at every stage except TUTORIAL_6.
            if (TutorialManager.instance.nowTutorialStage != TutorialManager.TUTORIARUSTAGE.TUTORIAL_6)
            {
                fiverGauge = 0;
            }
            else
            {
                if (fiverGauge >= 1f && infiver == false)
                {
                    fiverGauge = 1f;
                    infiver = true;
                    NekoFiverDestroy();
                    TutorialGameManager.instance.Text11();
                    FadeManager.instance.WhiteFadeStart(0.5f, Fade.FADE_TYPE.FADE_OUT);
                    Invoke("StartFiver", 0.5f);
                }

                // In stage 6 the gauge is held at 0.7 or more until the bonus starts, so only a
                // few additions are needed to fill it.
                if (fiverGauge < 0.7f && infiver == false)
                {
                    fiverGauge = 0.7f;
                }

                if (infiver == true && !FadeManager.instance.IsFade)
                {
                    timeleft -= Time.deltaTime;

                    if (timeleft < 0)
                    {
                        fiverGauge -= (0.1f);
                        timeleft = 1f;
                    }

                    if (fiverGauge <= 0)
                    {
                        infiver = false;

                        NekoFiverDestroy();

                        InGameManager.instance.TutorialEndProcess();

                        FadeManager.instance.WhiteFadeStart(0.5f, Fade.FADE_TYPE.FADE_OUT);
                        Invoke("StartFiver", 0.5f);
                    }
                }
            }
        }
        // This runs on every path, so the bar always shows the value left after clamping and
        // draining.
        fiverImage.fillAmount = fiverGauge;
    }

    /// <summary>
    /// This is called by name through Invoke, so renaming it breaks those calls. It reads infiver
    /// when it runs, half a second after the request.
    /// </summary>
    private void StartFiver()
    {
        if (infiver == true)
        {
            AudioManager.instance.Stop("04_ingame");
            AudioManager.instance.PlayBGM("07_ingame_fever", true);

            fiverImage.sprite = m_sprite[1];

            PlayerOldPos = PlayerNekoObj.transform.position;
            Vector3 tempPos = new Vector3(0, 0, 0);
            // This offset would carry the player object onto FiverPos. Every object in NekoList
            // gets the same shift, so their spacing is kept.
            tempPos = FiverPos - PlayerNekoObj.transform.position; //移動量

            foreach ( var i in InGameManagerCs.NekoList )
            {
                i.transform.position = i.transform.position + tempPos;
            }

            FiverBg.SetActive(true);
            StopTime.SetActive(true);
            InGameManagerCs.NekoCollisionOn();

        }
        else
        {
            AudioManager.instance.Stop("07_ingame_fever");
            AudioManager.instance.PlayBGM("04_ingame", true);

            fiverImage.sprite = m_sprite[0];

            Vector3 tempPos = new Vector3(0, 0, 0);
            // The offset is taken from the player's current position, so any movement during the
            // bonus is undone along with the original shift.
            tempPos = PlayerOldPos - PlayerNekoObj.transform.position; //移動量
            foreach (var i in InGameManagerCs.NekoList)
            {
                i.transform.position = i.transform.position + tempPos;
            }
            fiverNum++;

            // Each finished bonus needs more additions next time: 20, then 25, then 30.
            gaugeMaxNum = gaugeMaxNum + 5;

            FiverBg.SetActive(false);
            StopTime.SetActive(false);
            // Collision is switched off after a 3 s delay through Invoke on InGameManager, not
            // immediately.
            InGameManagerCs.Invoke("NekoCollisionOff", 3f);
        }
    }

    /// <summary>
    /// The first loop drops every non-following active stray from NormalStrayNekoActiveList. The
    /// second loop deactivates those strays, parks them at (0, 310, 0) and removes them from
    /// StrayNekoActiveList, while following cats stay.
    /// </summary>
    public void NekoFiverDestroy()
    {
        InGameManager IngameManagerCs = GameObject.Find("InGameManager").GetComponent<InGameManager>();
        int num = IngameManagerCs.StrayNekoActiveList.Count;
        for (int i = 0; i < IngameManagerCs.StrayNekoActiveList.Count; i++)
        {
            GameObject nekoObject = IngameManagerCs.StrayNekoActiveList[i];
            NekoData nekoData = nekoObject.GetComponent<NekoData>();
            if(nekoData.nekoKind == NekoData.NekoKind.NEKOKIND_FOLLOWING)
            {
                continue;
            }

            for (int j = 0; j < IngameManagerCs.NormalStrayNekoActiveList.Count; j++)
            {
                if (IngameManagerCs.NormalStrayNekoActiveList[j] == nekoObject)
                {
                    IngameManagerCs.NormalStrayNekoActiveList.RemoveAt(j);
                    // Only the first matching entry is removed.
                    break;
                }
            }
        }

        for (int i = 1; i < IngameManagerCs.StrayNekoActiveList.Count; i++)
        {
            GameObject nekoObject = IngameManagerCs.StrayNekoActiveList[i];
            NekoData nekoData = nekoObject.GetComponent<NekoData>();
            if (nekoData.nekoKind == NekoData.NekoKind.NEKOKIND_FOLLOWING)
            {
                continue;
            }
            // Remove shifts later entries down by one, so the index steps back to revisit the slot
            // the next cat now occupies.
            i--;
            NekoMotion nekoMotion = nekoObject.GetComponent<NekoMotion>();
            nekoMotion.activeNeko = false;
            nekoObject.transform.position = new Vector3(0, 310, 0);
            IngameManagerCs.StrayNekoActiveList.Remove(nekoObject);
        }
    }
}
