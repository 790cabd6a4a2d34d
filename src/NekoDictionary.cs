/*
 * Drives the cat dictionary panel. It lists cat buttons, shows the chosen cat in the detail view,
 * and either swaps the main cat (outside the park) or applies the park cat list (in the park),
 * depending on GameManager.instance.gameScene at each call. The change button is enabled only when
 * a change can apply. Closing goes through the overridden PushButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoDictionary : BackButton
{
    [SerializeField] private NekoButtonMaker nekobuttonMaker;
    [SerializeField] private NekoDictionaryDatail nekoDictionaryDatail;
    [SerializeField] private Button changeButton;
    private NekoData _nekoData;
    public NekoData nekoData
    {
        get { return _nekoData; }
        set { _nekoData = value; }
    }

    [SerializeField]
    public int selectNum = 0;

    private MainNekoFactory factory;

    [SerializeField]
    private GameObject tutorialarrow;

    public void SetUp()
    {
        nekobuttonMaker.ButtonCreate();
        _nekoData = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.neko);
        nekoDictionaryDatail.SetUp(_nekoData);

        // Disabled by default; outside the park it stays off until PushNekoButton selects a cat
        // that can be chosen.
        changeButton.interactable = false;

        factory = GameObject.Find("MainNekoFactory").GetComponent<MainNekoFactory>();
        factory.LoadParkNekoList();

        if(TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_14)
        {
            tutorialarrow.SetActive(true);
        }

        if(GameManager.instance.gameScene == GameManager.GameScene.GAMESTATE_PARK)
        {
            // In the park, the button depends only on whether the park cat list loaded above has
            // any entries.
            if(factory.parkNekolist.Count > 0)
            {
                SetChangeButtonInteractable(true);
            }
            else
            {
                SetChangeButtonInteractable(false);
            }
        }
    }

    public void PushNekoButton(NekoData data)
    {
        // Fetched again on every press, because otherwise the field is set only in SetUp.
        factory = GameObject.Find("MainNekoFactory").GetComponent<MainNekoFactory>();
        if (GameManager.instance.gameScene != GameManager.GameScene.GAMESTATE_PARK)
        {
            _nekoData = data;
            int patnum = CollectNekoNumManager.instance.LoadNekoNum(data.nekoId);
            // Zero means the cat is not collected. Otherwise the button is enabled only for a cat
            // other than the current main one; pressing the cat already stored in
            // PlayerDataManager.instance.neko leaves it disabled.
            if (patnum != 0)
            {
                SetChangeButtonInteractable(data.nekoId != PlayerDataManager.instance.neko);
            }
            else
            {
                SetChangeButtonInteractable(false);
            }


            if ((TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_14) && (nekoData.nekoId == NekoData.NekoId.ID_NEKO_038))
            {
                tutorialarrow.SetActive(false);
            }
        }

        else
        {
            // In the park, the selection is not stored in _nekoData; only the park list decides
            // the button state.
            if (factory.parkNekolist.Count > 0)
            {
                SetChangeButtonInteractable(true);
            }
            else
            {
                SetChangeButtonInteractable(false);
            }
        }

        // The detail view refreshes on every press, including for uncollected cats, which it shows
        // as hidden.
        nekoDictionaryDatail.SetUp(data);
    }

    private void SetChangeButtonInteractable(bool flag)
    {
        changeButton.interactable = flag;
    }

    public void PushchangeButton()
    {
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_14)
        {
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_15;
            TutorialMainManager.instance.SetTutorial13();
        }



        if (GameManager.instance.gameScene != GameManager.GameScene.GAMESTATE_PARK)
        {
            PlayerDataManager.instance.SetNeko(nekoData.nekoId);
            GameObject obj = GameObject.Find("MainPlayerNeko");
            MainNekoFactory factory = GameObject.Find("MainNekoFactory").GetComponent<MainNekoFactory>();
            NekoData data = GameObject.Find("MainPlayerNeko").GetComponent<NekoData>();
            FriendNekoAnimator nekoAnimator = obj.transform.Find("NekoAnimator").gameObject.GetComponent<FriendNekoAnimator>();
            // The ID is read back from PlayerDataManager after SetNeko, rather than taken from
            // nekoData directly.
            data.nekoId = PlayerDataManager.instance.neko;

            factory.MainNekoChange(obj, nekoAnimator, data.nekoId);
            bool typeFlag = false; 
            SaveData.instance.Set("MainNekoKey", (int)data.nekoId, typeFlag);
        }
        else
        {
           ParkSceneManager manager = GameObject.Find("ParkSceneManager").GetComponent<ParkSceneManager>();
            
            manager.ChangePark();
            // Uses the field set by SetUp or PushNekoButton, not a fresh lookup.
            factory.SaveParkNekoList();
        }
       
        // This resolves to the override below, so closing respawns the main cat or calls
        // ChangePark again, then destroys this object.
        PushButton();
    }

    public void PushDictionaryBackButton()
    {
        if (GameManager.instance.gameScene == GameManager.GameScene.GAMESTATE_PARK)
        {
            // 遊び場に戻してパネルを消す
            PushButton();
        }
        else
        {
            GameObject canvasObj = GameObject.Find("MiddlePanelMaker");
            // Takes the last child of "MiddlePanelMaker" as the panel to close, so that object
            // needs at least one child with a BackButton component.
            GameObject panel = canvasObj.transform.GetChild(canvasObj.transform.childCount - 1).gameObject;
            BackButton menu = panel.GetComponent<BackButton>();
            menu.PushButton();
            FadeManager.instance.BlackFadeStart(1.5f, Fade.FADE_TYPE.FADE_IN);
            FadeManager.instance.FadeSet = false;
        }
    }

    public override void PushButton()
    {
        MainNekoFactory factory = GameObject.Find("MainNekoFactory").GetComponent<MainNekoFactory>();
        if (GameManager.instance.gameScene != GameManager.GameScene.GAMESTATE_PARK)
        {
            factory.CreateNeko();
        }
        else
        {
            ParkSceneManager parkManager = GameObject.Find("ParkSceneManager").GetComponent<ParkSceneManager>();
            parkManager.ChangePark();
        }
            
        Destroy(gameObject);
    }

    
}
