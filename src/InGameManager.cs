/*
 * Runs one play session as a singleton: Awake gathers scene references, switches the music and
 * calls SetUp, then Start blacks out the screen and launches the Loop coroutine, which each frame
 * routes to the in-game or tutorial update according to GameManager's scene. Each update is a
 * small state machine over INGAMEMODE: START fades in, COUNT waits for the start countdown, STOP
 * freezes, and RUN refreshes the counters, score, remaining distance, chain spacing and stray
 * animations. Other scripts feed it through public fields such as CompensationScore,
 * CompensationTime and releaseNekoNum, and through PlayerHitStrayNeko; the RUN update consumes and
 * resets these. When distance falls to zero, EndProcess records the results and moves to the
 * Result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameManager : MonoBehaviour
{
    public enum INGAMEMODE
    {
        START,  //開始前
        COUNT,  //開始カウント
        STOP,   //停止ボタン演出
        RUN,    //通常ループ状態
        RESULT, //終了後
    };

    /// <summary>
    /// Filled once by IsSetUpUpdate with every object tagged "Neko" at that moment; GetNekoMotion
    /// indexes it directly, so looking up an object that was not registered then throws
    /// KeyNotFoundException.
    /// </summary>
    [HideInInspector] public Dictionary<GameObject, NekoMotion> nekoMotionDat;
    public Dictionary<ToyData, int> ToydataInPark;    
    /// <summary>
    /// Other code adds to this, and ReleaseNekoUpdate zeroes it only once it has shown the value,
    /// so counts build up while the popup is still visible.
    /// </summary>
    public int releaseNekoNum { get; set; } //移動中にカウントされた引きはがし数
    
    /// <summary>
    /// Sum of toyPoint over the saved park slots, computed once in SetUp.
    /// </summary>
    [HideInInspector] public int ToyPoints;
    /// <summary>
    /// Each digit array is written with place values 1, 10, 100… by index, so element i receives
    /// the 10^i digit; for example, three elements showing 42 get n = 1, 10 and 100.
    /// </summary>
    public GameObject[] distanceNumber;
    public GameObject[] animationDistNumber;
    public GameObject[] capturedNekoNumber;
    public GameObject[] animationNekoNumber;

    private GameManager gameManagerCs;
    private NumberImage numberImage;
    private GameObject playerObj;
    private NekoMotion nekoMotion;

    [SerializeField]
    private GameObject[] NekoDecreaseNumber; //引きはがし数表示する
    /// <summary>
    /// Cats needed per bonus second: DistanceUpdate divides ConnectCatTime by it, and SetUp
    /// multiplies by it, so the conversion assumes a positive value.
    /// </summary>
    public int TimeUpAddNekoNum;

    // リザルト値取得　ここから////////////////////////////////////////////////////
    private long _score;
    /// <summary>
    /// Fractional score carried to the next frame so that slow frames lose no points; see
    /// ScoreUpdate.
    /// </summary>
    private float scoreRemainder;  //整数にならなかったスコアの端数
    private int _captured;    
    /// <summary>
    /// Added to score once by ScoreUpdate and then reset to 0, so callers may add to it at any
    /// time.
    /// </summary>
    [HideInInspector] public long CompensationScore;

    //カウント上限
    private const int CAPTURED_COUNT_MAX = 999;
    /// <summary>
    /// Distance digits are redrawn only while distance lies within this inclusive range.
    /// </summary>
    private const int DISTANCE_COUNT_MIN = 0;
    private const int DISTANCE_COUNT_MAX = 999;
    private const int SCORE_COUNT_MAX = 999999999;

    /// <summary>
    /// Countdown of 1.5 s before the captured-increase popup appears; it restarts whenever another
    /// cat joins.
    /// </summary>
    private float nekotimeleft;
    /// <summary>
    /// One-second delay before the distance bonus popup; each new bonus resets it to 1, so bonuses
    /// close together merge into one popup.
    /// </summary>
    private float upDistancetimelef;    
    /// <summary>
    /// Cats gained since the last popup, measured against oldNekoNum.
    /// </summary>
    private int distNekoNum;

    public int nekoContinuity;

    [SerializeField]
    private float _distance;
    /// <summary>
    /// Bonus distance collected for the next popup, cleared once the popup is shown.
    /// </summary>
    private float upDistance;
    /// <summary>
    /// Counts every one-second tick, fever included.
    /// </summary>
    [HideInInspector] public int lastSecondsNum;

    [HideInInspector] public int hitCount;
    [HideInInspector] public int clearCount;
    [HideInInspector] public int fishCount;
    [HideInInspector] public int CompensationFishCount;
    [HideInInspector] public float CompensationTime;
    /// <summary>
    /// Counts in cat units: each connected cat adds 1, and DistanceUpdate turns every
    /// TimeUpAddNekoNum units into one bonus second, keeping the remainder.
    /// </summary>
    [HideInInspector] public float ConnectCatTime;     //つながったネコ数から加算する時間用

    /// <summary>
    /// Result snapshot written by EndProcess just before the scene change.
    /// </summary>
    [HideInInspector] public int lastCatNum;
    [HideInInspector] public long lastScoreNum;
    [HideInInspector] public int lastFishNum;
    [HideInInspector] public int lastClearNum;


    [SerializeField] private Transform toysInParkTrans;

    // リザルト値取得、ここまで　////////////////////////////////////////////////////

    [HideInInspector] public List<GameObject> NekoList = new List<GameObject>();
    [HideInInspector] public List<GameObject> StrayNekoList = new List<GameObject>();
    /// <summary>
    /// Strays whose motion loops GameStop stops and CountUpdate restarts.
    /// </summary>
    [HideInInspector] public List<GameObject> StrayNekoActiveList = new List<GameObject>();
    [HideInInspector] public List<NekoData.NekoColor[]> ConnectNekoColor = new List<NekoData.NekoColor[]>();
    /// <summary>
    /// A stray is removed from this list when it joins the chain.
    /// </summary>
    [HideInInspector] public List<GameObject> NormalStrayNekoActiveList = new List<GameObject>();
    [HideInInspector] public List<NekoData.NekoId> ResultNekoList = new List<NekoData.NekoId>();

    private static InGameManager _instance = null;   

    /// <summary>
    /// Accumulates toward the next one-second tick in DistanceUpdate.
    /// </summary>
    private float timeleft = 1.0f;   //時間
    private float timeleftScore = 1.0f;   //時間

    /// <summary>
    /// Stays false until the first in-game or tutorial frame of Loop has built nekoMotionDat.
    /// </summary>
    private bool isSetUp;

    public static InGameManager instance
    {
        get { return _instance; }
    }
    public long score
    {
        set { _score = value; }
        get { return _score; }
    }
    public int captured
    {
        set { _captured = value; }
        get { return _captured; }
    }
    public float distance
    {
        set { _distance = value; }
        get { return _distance; }
    }
    public bool IsSetUp
    {
        get { return isSetUp; }
    }

    [SerializeField]
    private GameObject controll;

    IEnumerator loop;

    /// <summary>
    /// Set by GameStop so that CountUpdate knows to restart the stray motion loops after the
    /// countdown.
    /// </summary>
    private bool stopGame;

    INGAMEMODE mode;

    /// <summary>
    /// Marks that StartUpdate has already begun the fade-in.
    /// </summary>
    private bool start;
    /// <summary>
    /// Captured count at the moment the last gain popup was shown.
    /// </summary>
    private int oldNekoNum;

    public INGAMEMODE MODE
    {
        get { return mode; }
    }

    private void Awake()
    {
        // A second manager destroys its own GameObject and skips all setup, leaving the first one
        // in place.
        if (instance != null)
        {
            //すでにインスタンスが存在してたら自身を破棄する
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
            // The objects named "GameManager" and "PlayerNeko" must exist when this runs, or
            // GetComponent is called on null.
            gameManagerCs = GameObject.Find("GameManager").GetComponent<GameManager>();

            numberImage = FindObjectOfType<NumberImage>();

            playerObj = GameObject.Find("PlayerNeko");

            nekoMotion = GameObject.Find("PlayerNeko").GetComponent<NekoMotion>();

            nekoMotionDat = new Dictionary<GameObject, NekoMotion>();
            
            mode = INGAMEMODE.START;
            AudioManager.instance.Stop("01_home");
            AudioManager.instance.PlayBGM("04_ingame", true);

            // SetUp runs here, before Start, so the skills and toy points are ready before the
            // first Loop frame.
            SetUp();
        }
    }

    //各種初期化処理
    void Start()
    {
        // The screen starts black so that StartUpdate's fade-in reveals the level.
        FadeManager.instance.BlackScreen();
        loop = Loop();
        StartCoroutine(loop);
    }

    //ゲーム開始時の処理
    public void SetUp()
    {
        //ネコを取得　リーダースキルが取得できる
        NekoSkill leaderNekoSkillData = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.neko).GetComponent<NekoSkill>();
        
        // The calls below read SkillManager.instance right after this object is created.
        GameObject Skill = new GameObject("SkillManager",typeof(SkillManager));

        SkillManager.instance.SetLeaderSkill(leaderNekoSkillData);
        SkillManager.instance.SetItemSkill();
        // This preloads TimeUPValue bonus seconds in cat units: with TimeUPValue 3 and
        // TimeUpAddNekoNum 5 it adds 15, which the DistanceUpdate call below turns into 3 seconds
        // plus TimeAddValue.
        ConnectCatTime += SkillManager.instance.TimeUPValue * TimeUpAddNekoNum;

        DistanceUpdate();

        //遊びつぼにいるおもちゃのポイントを足す
        for (int index = 1; index <= ToyDataManager.instance.ParkInToyMax; index++)
        {
            // Slots use keys "ParkToysToy1" through "ParkToysToy" plus ParkInToyMax; a stored 0
            // marks an empty slot.
            int toydata = SaveData.instance.LoadInt("ParkToysToy" + index, 0, false);
            if (toydata != 0)
            {
                //データカウント
                ToyData toyID = ToyDataManager.instance.GetToyData((ToyData.ToyID)toydata);
                ToyPoints += toyID.toyPoint;
            }
        }        
    }

    public IEnumerator Loop()
    {
        while (true)
        {
            // Yielding first delays every update by one frame; the loop never exits, and scenes
            // other than in-game and tutorial do nothing.
            yield return null;
            if (gameManagerCs.gameScene == GameManager.GameScene.GAMESTATE_INGAME)
            {
                if (isSetUp)
                    InGameUpdate();
                else
                    IsSetUpUpdate();
            }
            else if (gameManagerCs.gameScene == GameManager.GameScene.GAMESTATE_TUTORIAL)
            {
                if (isSetUp)
                    InGameTutorialUpdate();
                else
                {
                    IsSetUpUpdate();
                    // Runs only on the single setup frame of the tutorial.
                    TutorialManager.instance.ObjActiveOff();
                }
            }
        }
    }

    private void StartUpdate()
    {
        // The first call starts a 2-second fade-in; later calls wait for it to finish, then start
        // the countdown and switch to COUNT.
        if (!start)
        {
            FadeManager.instance.BlackFadeStart(2f, Fade.FADE_TYPE.FADE_IN);
            start = true;
        }
        else if (!FadeManager.instance.IsFade && start)
        {
            controll.GetComponent<StartCountControll>().CountStart();
            mode = INGAMEMODE.COUNT;
        }
    }

    private void CountUpdate()
    {
        // After a pause, the stray motion loops are restarted only once the countdown has ended,
        // and stopGame is cleared so that later countdowns take the normal path.
        if (stopGame)
        {            
            // The countdown object is found by name through the Canvas each frame while counting.
            if (GameObject.Find("Canvas").gameObject.transform.Find("StartCount").gameObject.GetComponent<StartCountControll>().IsCount)
            {
                return;
            }
            else
            {
                foreach (GameObject obj in StrayNekoActiveList)
                {
                    obj.GetComponent<NekoMotion>().StartLoop();
                }
                mode = INGAMEMODE.RUN;
                stopGame = false;
            }
        }
        else
        {
            // On the first countdown, strays keep their proximity animations updated while
            // waiting.
            ActiveStrayNekoAnimation();
            
            if (GameObject.Find("Canvas").gameObject.transform.Find("StartCount").gameObject.GetComponent<StartCountControll>().IsCount)
            {
                return;
            }
            else
            {                
                mode = INGAMEMODE.RUN;
            }
        }
        
    }

    private void TutorialCountUpdate()
    {
        ActiveStrayNekoAnimation();
        
        if (GameObject.Find("Canvas").gameObject.transform.Find("StartCount").gameObject.GetComponent<StartCountControll>().IsCount)
        {
            return;
        }
        else
        {            
            mode = INGAMEMODE.RUN;  
            
            // When the countdown ends, the tutorial enters RUN with collisions disabled and moves
            // on to its next text.
            TutorialGameManager.instance.noCollision = true;
            TutorialGameManager.instance.Text3();
        }

    }

    //チュートリアル更新
    private void InGameTutorialUpdate()
    {
        // The tutorial RUN step leaves out score, fish, distance and EndProcess, so the goal check
        // never ends a tutorial.
        switch (mode)
        {
            case INGAMEMODE.RUN:
                CapturedUpdate();
                ReleaseNekoUpdate();
                SearchPropriety();
                ActiveStrayNekoAnimation();
                FiverBarManager.instance.UpdateFiverGauge();
                captured = NekoList.Count - 1;
                //ネコ数進行後テキストでチュートリアルを進める
                if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_4)
                {
                    // Reports the captured count to drive the capture step of stage 4.
                    TutorialGameManager.instance.TutorialCaptureUpdate(captured);
                }

                break;
            case INGAMEMODE.START:
                ActiveStrayNekoAnimation();
                StartUpdate();
                break;
            case INGAMEMODE.COUNT:
                TutorialCountUpdate();
                break;
            case INGAMEMODE.STOP:
                break;
        }
    }

    //インゲーム中の更新
    private void InGameUpdate()
    {
        // Counters update before EndProcess, so the final frame's score, fish and distance are
        // included in the result.
        switch (mode)
        {
            case INGAMEMODE.RUN:
                CapturedUpdate();
                ReleaseNekoUpdate();
                ScoreUpdate();
                FishCountUpdate();
                DistanceUpdate();
                SearchPropriety();
                ActiveStrayNekoAnimation();
                FiverBarManager.instance.UpdateFiverGauge();

                EndProcess();                
                break;
            case INGAMEMODE.START:
                ActiveStrayNekoAnimation();
                StartUpdate();
                break;
            case INGAMEMODE.COUNT:
                CountUpdate();
                break;
            case INGAMEMODE.STOP:
                break;            
        }
    }

    //ゲーム開始フラグ更新
    void IsSetUpUpdate()
    {
        if(!isSetUp)
        {
            // FindGameObjectsWithTag returns each object once, so Add cannot meet a duplicate key;
            // cats tagged later are not registered.
            GameObject[] nekoHantei = GameObject.FindGameObjectsWithTag("Neko");

            for (int i = 0; i < nekoHantei.Length; i++)
            {
                NekoMotion script = nekoHantei[i].GetComponent<NekoMotion>();
                nekoMotionDat.Add(nekoHantei[i], script);
            }
            isSetUp = true;
        }
    }

    //引き剥がしたネコの数 スコアの更新
    void ReleaseNekoUpdate()
    {
        // Nothing new is shown while the popup is active; the value is drawn into every digit and
        // then reset.
        if(releaseNekoNum > 0 && !NekoDecreaseNumber[0].transform.parent.gameObject.activeSelf)
        { 
            int n = 1;
            for (int i = 0; i < NekoDecreaseNumber.Length; i++)
            {
                int number = releaseNekoNum;
                numberImage.NumberImageUpadte(number, n, NekoDecreaseNumber, i);
                n *= 10;
            }
            NekoDecreaseNumber[0].transform.parent.gameObject.SetActive(true);
            releaseNekoNum = 0;
        }
    }
    

    //捕獲したネコ数 スコアの更新
    void CapturedUpdate()
    {
        //あたらしいネコがカウントされたら
        captured = NekoList.Count - 1;

        // Example: oldNekoNum 3, distNekoNum 0, captured rises to 5, so 5 − 3 ≥ 1 starts a 1.5 s
        // wait with distNekoNum 2; a sixth cat within that time gives 6 − 5 = 1, which restarts
        // the wait with distNekoNum 3.
        if (captured - (distNekoNum + oldNekoNum) >= 1)
        { 
            nekotimeleft = 1.5f;
            distNekoNum = captured - oldNekoNum;
        }
        
        // Counts above 999 leave the previous digits on screen.
        if (captured <= CAPTURED_COUNT_MAX)
        {
            int n = 1;
            for (int i = 0; i < capturedNekoNumber.Length; i++)
            {
                int number = captured;
                numberImage.NumberImageUpadte(number, n, capturedNekoNumber, i);
                n *= 10;
            }
        }
        
        if (nekotimeleft > 0)
        {
            nekotimeleft -= Time.deltaTime;

            // Once 1.5 s pass with no new cat, the total gain is shown in the popup and becomes
            // the new baseline in oldNekoNum.
            if (nekotimeleft <= 0)
            {
                int n = 1;

                for (int i = 0; i < animationNekoNumber.Length; i++)
                {
                    numberImage.NumberImageUpadte(distNekoNum, n, animationNekoNumber, i);
                    n *= 10;
                }
                n = 1;

                if (captured <= CAPTURED_COUNT_MAX)
                {
                    for (int i = 0; i < capturedNekoNumber.Length; i++)
                    {
                        int number = captured;
                        numberImage.NumberImageUpadte(number, n, capturedNekoNumber, i);
                        n *= 10;
                    }
                }
                distNekoNum = 0;
                oldNekoNum = captured;
                nekotimeleft = 0;
                animationNekoNumber[0].transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            // Clamps any overshoot below zero.
            nekotimeleft = 0;
        }
        
    }

    void FishCountUpdate()
    {
        // Collected fish are added once here and then reset.
        if (CompensationFishCount != 0)
        {
            fishCount += CompensationFishCount;
            CompensationFishCount = 0;
        }
    }

    void ScoreUpdate() 
    {
        if(CompensationScore != 0)
        {            
            score += CompensationScore;
            CompensationScore = 0;     
        }
        //捕獲中のネコ数
        float nekoNum = 100.0f * (NekoList.Count - 1);

        //ネコを捕獲中毎秒のスコアカウント        
        float updateScore = nekoNum * Time.deltaTime + scoreRemainder;

        //アップデートの間に貯めたスコアを加算
        score += (long)updateScore;
        // Example: 3 cats at deltaTime 0.016 give 4.8, plus a carried 0.5 makes 5.3, so 5 is added
        // and 0.3 is kept for the next frame.
        scoreRemainder = updateScore - (long)updateScore;
    }
   
    //ゴールまでの距離カウント
    void DistanceUpdate()
    {
        //スキルとかでボーナス秒が発生した時
        if (CompensationTime != 0)
        {
            // Bonus time raises distance at once, while the popup waits one second to show the
            // total.
            upDistance += CompensationTime;
            distance += CompensationTime;

            CompensationTime = 0;
            upDistancetimelef = 1;
        }

        //つながったネコ数でボーナス秒が発生した時
        if (ConnectCatTime != 0)
        {
            // Example: ConnectCatTime 7 with TimeUpAddNekoNum 5 gives 1.4, so 1 second plus
            // TimeAddValue is added and 7 % 5 = 2 is kept; TimeAddValue is added once per
            // conversion, not once per second.
            float dis = ConnectCatTime / TimeUpAddNekoNum;
            if(dis >= 1)
            {
                float n = ConnectCatTime % TimeUpAddNekoNum;
                upDistance += (int)dis + SkillManager.instance.TimeAddValue;
                distance += (int)dis + SkillManager.instance.TimeAddValue;
                ConnectCatTime = n;
                upDistancetimelef = 1;
            }
        }

        timeleft -= Time.deltaTime;
        // Once a second, distance drops unless fever is active, while the seconds counter and the
        // fever gauge drain change on every tick.
        if (timeleft <= 0.0f)
        {
            timeleft = 1.0f;
            if(!FiverBarManager.instance.infiver)
            {
                distance--;                
            }
            lastSecondsNum++;
            FiverBarManager.instance.SubFiverGauge();
        }

        //アニメーションつき距離加算                        
        if(upDistancetimelef > 0)
        {
            upDistancetimelef -= Time.deltaTime;
            if (upDistancetimelef <= 0)
            {
                int n = 1;
                for (int i = 0; i < animationDistNumber.Length; i++)
                {
                    // The popup shows the merged bonus truncated to whole seconds.
                    numberImage.NumberImageUpadte((long)upDistance, n, animationDistNumber, i);
                    n *= 10;
                }
                animationDistNumber[0].transform.parent.gameObject.SetActive(true);
                upDistance = 0;
                upDistancetimelef = 0;
            }
        }

        // Out-of-range values, including negatives near the end, leave the last digits in place.
        if(distance <= DISTANCE_COUNT_MAX && distance >= DISTANCE_COUNT_MIN)
        { 
            //数字画面の更新        
            int n = 1;
            for (int i = 0; i < distanceNumber.Length; i++)
            {
                float number = distance;
                // Digits are truncated, so 12.7 shows as 12.
                numberImage.NumberImageUpadte((int)number, n, distanceNumber, i);
                n *= 10;
            }
        }
    }

    //ゲーム終了判定
    void EndProcess()
    {
        //ゴールに着いたら
        if (distance <= 0)
        {
            for (int i = 0; i < NekoList.Count; i++)
            {
                NekoData data = NekoList[i].GetComponent<NekoData>();

                //引き剥がしていない最初のネコ
                if(i != 0)
                {
                    // Every chained cat after element 0 is counted as collected, while element 0
                    // goes through AddNatuki instead.
                    CollectNekoNumManager.instance.AddNum(data.nekoId, 1);
                }
                else
                {
                    CollectNekoNumManager.instance.AddNatuki(data.nekoId);
                }

                ResultNekoList.Add(data.nekoId); //ゲーム獲得したネコを保存(リザルトで使用)
            }
            
            lastCatNum      = NekoList.Count - 1;
            // The skill score multiplier is applied only to the snapshot, and the product is
            // truncated; score itself stays unmultiplied.
            lastScoreNum    = (long)(score * SkillManager.instance.ScoreUpValue);
            lastFishNum     = fishCount;
            lastClearNum    = clearCount;

            //ゲーム終了状態にする
            gameManagerCs.gameScene = GameManager.GameScene.GAMESTATE_RESULT;
            DailyMissonManager.instance.ReflectPlayResult(lastCatNum, lastFishNum, lastScoreNum);
            GameManager.instance.ChangeScene("Result");

            AudioManager.instance.Stop("04_ingame");
            AudioManager.instance.Stop("07_ingame_fever");
            AudioManager.instance.PlayBGM("06_ingame_result", true);            
        }
    }

    public void TutorialEndProcess()
    {
        TutorialGameManager.instance.TutorialGameEnd();


        AudioManager.instance.Stop("04_ingame");
        AudioManager.instance.Stop("07_ingame_fever");
        AudioManager.instance.PlayBGM("01_home", true);
    }


    public void PushEndProcess()
    {
        // From tutorial stage 16, the stage is set back to 15 and the tutorial main scene loads;
        // otherwise the main scene loads.
        if(TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_16)
        {
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_15;            
            GameManager.instance.ChangeScene("TutorialMain");
        }
        else
            GameManager.instance.ChangeScene("Main");
    }

    public void PushEndButtom()
    {
        FadeManager.instance.BlackFadeStart(1.0f, Fade.FADE_TYPE.FADE_OUT);
        // Invoke finds the method by its name string, and the 0.98 s delay lets the scene change
        // run just before the 1 s fade-out completes.
        Invoke("PushEndProcess", 0.98f);        

        AudioManager.instance.Stop("04_ingame");
        AudioManager.instance.Stop("07_ingame_fever");
        AudioManager.instance.PlayBGM("01_home", true);
    }

    public NekoMotion GetNekoMotion(GameObject gameObject)
    {
        // Throws KeyNotFoundException for objects not registered in IsSetUpUpdate.
        return nekoMotionDat[gameObject];
    }

    private void SearchPropriety()
    {
        //囮捜査の更新
        for (int i = 1; i < NekoList.Count; i++)
        {
            //前のオブジェクト
            GameObject frontObj = NekoList[i - 1];

            //次のオブジェクト
            GameObject nextObj = NekoList[i];

            // Example: a follower 2.0 units behind the cat ahead gets nekoSearch = true, while one
            // at 1.0 gets false; element 0 is never changed.
            float length = Vector2.Distance(frontObj.transform.position, nextObj.transform.position);

            //距離が離れていない時
            if (length < 1.5f)
            {
                //囮捜査のフラグを落としておく
                NekoMotion nextScript = GetNekoMotion(nextObj);
                nextScript.nekoSearch = false;
            }
            else
            {
                //囮捜査のフラグを立てる
                NekoMotion nextScript = GetNekoMotion(nextObj);
                nextScript.nekoSearch = true;
            }
        }
    }

    //プレイヤーと野良猫の距離を計測してアニメーションを切り替える処理
    private void ActiveStrayNekoAnimation()
    {
        for (int i = 0; i < StrayNekoList.Count; i++)
        {
            GameObject Obj = StrayNekoList[i];
            GameObject objAnimator  = StrayNekoList[i].transform.Find("NekoAnimator").gameObject;
            GameObject objEffect    = StrayNekoList[i].transform.Find("NekoEffect").gameObject;
            // Distance is measured in 2D, so z is ignored; the "NekoAnimator" and "NekoEffect"
            // children must exist.
            float length = Vector2.Distance(Obj.transform.position, playerObj.transform.position);

            //一定距離より近くまで近づいてたらアニメーションをONにする
            if (length < 15.0f)
            {
                if(!objAnimator.activeSelf)
                {
                    objAnimator.SetActive(true);
                    objEffect.SetActive(true);
                }
            }
            else
            {
                // nekoAnimeState is reset only when the animator turns off, not on every frame
                // spent out of range.
                if(objAnimator.activeSelf)
                {
                    objAnimator.SetActive(false);
                    objEffect.SetActive(false);

                    NekoMotion script = Obj.GetComponent<NekoMotion>();
                    script.nekoAnimeState = NekoMotion.NekoRun.NEKO_ALL;
                }
            }
        }
    }

    //プレイヤー猫が触れた野良猫を最後尾につなげる
    public void PlayerHitStrayNeko(GameObject neko)
    {
        NekoData data = neko.GetComponent<NekoData>();
        NekoMotion motion = GetNekoMotion(neko);
        // Cats already following, or still invincible, are ignored, so repeated hits add nothing.
        if (data.nekoKind != NekoData.NekoKind.NEKOKIND_STRAY || motion.invincibleTime > 0)
        {
            return;
        }
        data.nekoKind = NekoData.NekoKind.NEKOKIND_FOLLOWING;
        // Records the index the cat is about to take in NekoList.
        motion.nekoListNum = NekoList.Count;
        NekoList.Add(neko);
        NormalStrayNekoActiveList.Remove(neko);
        ConnectNekoColor.Add(data.nekoColor);
        //くわえていたお魚をもらう
        GameObject fish = neko.transform.Find("fishAnimatorPrefab").gameObject;
        if (fish.activeSelf)
        {
            fish.SetActive(false);
            fishCount++;
        }
        nekoContinuity++;
        // One cat unit toward a bonus second; DistanceUpdate converts it.
        ConnectCatTime++;
        FiverBarManager.instance.AddFiverGauge();
    }

    //一時停止
    public void GameStop()
    {
        Debug.Log("停止ボタンプッシュ");
        Debug.Log("動作停止");
        foreach (GameObject obj in StrayNekoActiveList)
        {
            obj.GetComponent<NekoMotion>().StopLoop();
        }
        // STOP makes both update switches do nothing until GameStart.
        mode = INGAMEMODE.STOP;
        stopGame = true;
    }

    public void GameStart()
    {
        Debug.Log("動作再開");
        // Restarts the countdown; CountUpdate then resumes the strays only if GameStop set
        // stopGame.
        controll.GetComponent<StartCountControll>().CountStart();
        mode = INGAMEMODE.COUNT;
    }

    //野良猫の当たり判定を一時的にOnにする(フィーバー中)
    public void NekoCollisionOn()
    {
        foreach(GameObject objPattern in StrayNekoList)
        {
            // Every stray needs a "NekoBoxCollider" child.
            objPattern.transform.Find("NekoBoxCollider").gameObject.SetActive(true);
        }
    }

    //野良猫の当たり判定を一時的にOffにする(フィーバー解除後3秒後)
    public void NekoCollisionOff()
    {
        foreach (GameObject objPattern in StrayNekoList)
        {
            objPattern.transform.Find("NekoBoxCollider").gameObject.SetActive(false);
        }
    }

}
