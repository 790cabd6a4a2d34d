/*
 * Acts as a long-lived singleton that sets up the app on its first Awake. It sets the frame rate,
 * creates the save-data, player-data, currency, stamina, toy-collection and tutorial managers as
 * new GameObjects, and creates two user IDs. It skips the tutorial when the saved flag says it is
 * done. After that it tracks the current GameScene, which ChangeScene sets from a scene name
 * before loading it, charging one stamina for "Game". It also exposes application data, version
 * strings and the user ID, and RandomInit reseeds Unity's random generator.
 */
using System;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance = null;

    public static GameManager instance
    {
        get { return _instance; }
    }

    public enum GameScene
    {
        GAMESTATE_FIRST,
        GAMESTATE_MAIN,
        GAMESTATE_PARK,
        GAMESTATE_INGAME,
        GAMESTATE_RESULT,
        GAMESTATE_CAPSULE,
        GAMESTATE_CAPSULEOPEN,
        GAMESTATE_LOGINBONUS,
        GAMESTATE_TUTORIAL
    }

    [HideInInspector]
    private GameScene _gameScene;

    [SerializeField]
    private string applicationVersion = "0.0.0";

    [SerializeField]
    private string beforeApplicationVersion = "0.0.0";

    public string ApplicationVersion
    {
        set { applicationVersion = value; }
        get { return applicationVersion; }
    }

    public string BeforeApplicationVersion
    {
        set { beforeApplicationVersion = value; }
        get { return beforeApplicationVersion; }
    }

    [SerializeField]
    private bool isOutPutLog;

    private UserIDManager userIdManager;

    private ApplicationData applicationData;
    public GameScene gameScene
    {
        get { return _gameScene; }
        set { _gameScene = value; }
    }
    public ApplicationData ApplicationData
    {
        get { return applicationData; }
    }
    public DateTime firstStartUpDate
    {
        get { return applicationData.firstStartUpDate; }
    }
    public DateTime latestStartUpDate
    {
        get { return applicationData.latestStartUpDate; }
    }
    public bool firstStartUp
    {
        get { return applicationData.isFirstStartUp; }
    }
    public ApplicationData.LOGINSTATE loginInfo
    {
        get { return applicationData.loginInfo; }
    }
    public ApplicationData.LOGINTIME loginTimeZone
    {
        get { return applicationData.loginTimeZone; }
    }

    [SerializeField]
    private bool _isDebugMode;
    public bool isDebugMode
    {
        get { return _isDebugMode; }
    }

    public uint userID
    {
        get { return userIdManager.userID; }
    }

    private const string versionKey = "NowVersion";

    [SerializeField]
    private int targetFrameRate = 60;

    public bool allClear;

    public TutorialManager.TUTORIARUSTAGE startTutorial;

    [SerializeField]
    private GameObject tutorialTextManager;


    //シーンをまたいでも消えない、よくわからないスクリプトや初期化処理を記述する場所

    private void Awake()
    {
        // A later copy destroys itself and returns before InitApp, so setup runs once per app
        // launch.
        if(instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;

        // Logging is only ever switched off here and never switched back on.
        if (!isOutPutLog) UnityEngine.Debug.logger.logEnabled = false;

        InitApp();

        DontDestroyOnLoad(gameObject);
    }

    private void InitApp()
    {
        Application.targetFrameRate = targetFrameRate;
        // SaveData.instance is used on the next line and again at the tutorial check, so this
        // object is created before either.
        GameObject saveData = new GameObject("SaveData", typeof(Rijndael), typeof(SaveData));
        // With allClear set, every saved key is wiped before the remaining managers are created.
        if (allClear ==true) SaveData.instance.DeleteAllKey();
        userIdManager = new UserIDManager();
        GameObject playerDataManager =  new GameObject("PlayerDataManager", typeof(PlayerDataManager));
        applicationData = new ApplicationData();
        GameObject purchasableCurrencyManager =  new GameObject("PurchaseCurrencyManager", typeof(PurchasableCurrencyManager));
        GameObject staminaManager = new GameObject("StaminaManager", typeof(StaminaManager));
        GameObject PastPlaythingManager= new GameObject("CollectToyNum", typeof(CollectToyNum));
        CreateID(UserIDManager.IDNumber.ID1);
        CreateID(UserIDManager.IDNumber.ID2);
        CreateTutorialManager();
        // The flag defaults to 1 when the key is missing, so a fresh install keeps the tutorial,
        // while a saved 0 jumps to TUTORIAL_END. This needs CreateTutorialManager to have run on
        // the line above.
        if (SaveData.instance.LoadInt(SaveData.NEED_TUTORIAL_KEY, 1) == 0) TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_END;


        // Debug mode grants 20 currency and 20 stamina on every launch.
        if (isDebugMode)
        {
            purchasableCurrencyManager.GetComponent<PurchasableCurrencyManager>().AddCurrency(20);
            StaminaManager.instance.AddStamina(20);
        }
    }

    private void Start()
    {
        gameScene = GameScene.GAMESTATE_FIRST;
        AudioManager.instance.PlayBGM("01_home",true);
    }



    /// <summary>
    /// Tutorial scene names map to the same states as their normal versions. Names not listed leave
    /// gameScene unchanged but are still loaded.
    /// </summary>
    public void ChangeScene(string scene)
    {
        switch (scene)
        {
            case "Main":
            case "TutorialMain":
                gameScene = GameScene.GAMESTATE_MAIN;
                break;
            case "TestPark":
            case "TutorialTestPark":
                gameScene = GameScene.GAMESTATE_PARK;
                break;
            case "Game":
                // スタミナが無ければ出撃しない、あれば1消費する
                if (StaminaManager.instance.staminaCount <= 0) return;
                StaminaManager.instance.AddStamina(-1);
                gameScene = GameScene.GAMESTATE_INGAME;
                break;
            case "Result":
                gameScene = GameScene.GAMESTATE_RESULT;
                break;
            case "PlaythingCapsule":
            case "TutorialPlaythingCapsule":
                gameScene = GameScene.GAMESTATE_CAPSULE;
                break;
            case "CapsuleOpen":
                gameScene = GameScene.GAMESTATE_CAPSULEOPEN;
                break;
            default:
                break;
        }
        // When "Game" is refused for lack of stamina, the early return means no scene is loaded at
        // all.
        SceneManager.LoadScene(scene);
    }

    public void CreateID(UserIDManager.IDNumber num)
    {
        userIdManager.CreateID(num);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            DeleteAllData();
        }
    }

    private void OnApplicationQuit()
    {
        DeleteAllData();
    }

    private void DeleteAllData()
    {
        
    }

    public void DestroyUserID()
    { 
        userIdManager.DestroyUserID();
    }

    /// <summary>
    /// Call this before generating random numbers. The product random * second can overflow int,
    /// which can give a negative seed.
    /// </summary>
    public void RandomInit() //上の方に書いてもいいのだけど、初期化用。乱数生成のときに呼んでおいてほしい。
    {
        // The seed is (a value in 0..999999 × the current second) mod a value in 1..999999. For
        // example, 500000 × 30 = 15,000,000, and mod 700,000 that gives 300,000. At second 0 the
        // seed is always 0.
        DateTime dt = DateTime.Now;
        int second = dt.Second;
        int random = UnityEngine.Random.Range(0,1000000);
        random = random * second;
        int maxrandom = UnityEngine.Random.Range(1, 1000000);
        random = random % maxrandom;
        UnityEngine.Random.InitState(random);
    }

    public void CreateTutorialManager()
    {
        // This creates the tutorial manager together with a Rijndael component, then places a copy
        // of the tutorialTextManager prefab at the origin.
        GameObject TutorialManager = new GameObject("TutorialManager", typeof(Rijndael), typeof(TutorialManager));
        GameObject tutorialTextObject=Instantiate(tutorialTextManager, new Vector3(0, 0, 0), Quaternion.identity);
    }

}
