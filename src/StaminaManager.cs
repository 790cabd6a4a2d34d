using UnityEngine;

/// <summary>
/// スタミナを管理するクラス
/// </summary>
public class StaminaManager : MonoBehaviour
{
    //実態はstaticだがインスタンス化定義したほうが書き方が楽だからインスタンス化定義
    static StaminaManager _instance = null;//インスタンス
    //メンバ
    const string STAMINA_KEY = "StaminaKey";
    public const int MAX_STAMINA_COUNT = 5;//スタミナの最大数
    const string RECOVER_TIME_KEY = "RecoverTimeKey";

    StaminaGauge gauge;

    /// <summary>
    /// Despite the float field's label, SetRecoverTime adds this value as minutes, so 10 means ten
    /// minutes per point.
    /// </summary>
    [SerializeField]
    float _recoverSpan = 10f;//回復するまでの時間

    /// <summary>
    /// インスタンスのゲッター
    /// </summary>
    /// <returns></returns>
    public static StaminaManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// スタミナが回復するまでの時間のゲッター
    /// </summary>
    public float recoverSpan
    {
        get
        {
            return _recoverSpan;
        }
    }

    /// <summary>
    /// 残りのスタミナの数
    /// </summary>
    public int staminaCount
    {
        get;
        private set;
    }

    /// <summary>
    /// スタミナ回復時間
    /// </summary>
    public System.DateTime recoverTime
    {
        get;
        private set;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            // A first launch with no saved value starts at full stamina.
            staminaCount = SaveData.instance.LoadInt(STAMINA_KEY, MAX_STAMINA_COUNT);
            string recoverTimeString = PlayerPrefs.GetString(RECOVER_TIME_KEY, string.Empty);
            // With no stored time recoverTime stays default(DateTime), which is in the past, so
            // one point refills on the next frame when not full.
            if (!string.IsNullOrEmpty(recoverTimeString))
            {
                recoverTime = System.DateTime.Parse(recoverTimeString);
            }
            gauge = GameObject.FindObjectOfType<StaminaGauge>();
            
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        RecoverStamina();
    }

    /// <summary>
    /// スタミナを回復させる
    /// </summary>
    void RecoverStamina()
    {
        if (staminaCount < MAX_STAMINA_COUNT)
        {
            System.TimeSpan time = recoverTime - System.DateTime.Now;//スタミナ回復までの時間
            // At most one point refills per frame even if several spans have passed; each later
            // frame adds another while the time is behind Now.
            int recoverCount = time.TotalSeconds < 0 ? 1 : 0;//回復するスタミナの数
            if (recoverCount > 0)
            {//回復したならば
                AddStamina(recoverCount);//スタミナを加算
                // The next target is counted from the previous target, not from Now, so time spent
                // offline catches up one span per frame.
                SetRecoverTime();//スタミナ回復時間を更新
            }
        }
    }

    /// <summary>
    /// スタミナを外部から加算、減算する際に呼ぶメソッド
    /// </summary>
    /// <param name="addCount"></param>
    public void AddStamina(int addCount)
    {
        int prevCount = staminaCount;
        staminaCount += addCount;
        // Stamina never goes below 0; there is no upper cap, so gains can push it above
        // MAX_STAMINA_COUNT.
        staminaCount = staminaCount < 0 ? 0 : staminaCount;

        SaveData.instance.SaveInt(STAMINA_KEY, staminaCount);//スタミナデータを更新
        // The refill timer starts when a spend drops the count below the maximum from at or above
        // it.
        if (staminaCount < MAX_STAMINA_COUNT && prevCount >= MAX_STAMINA_COUNT)
        {//最大数から減った時点で
            recoverTime = System.DateTime.Now;
            SetRecoverTime();//回復時間の更新
        }
        if (gauge != null)
        {
            gauge.CheckStamina();
        }  
    }

    /// <summary>
    /// シーン読み込み時にゲージを取得し直す
    /// </summary>
    void OnLevelWasLoaded()
    {
        // The gauge lives in scene objects, so the reference is looked up again after each load
        // and may become null.
        gauge = GameObject.FindObjectOfType<StaminaGauge>();
    }

    /// <summary>
    /// スタミナ回復時間を更新する
    /// </summary>
    void SetRecoverTime()
    {
        recoverTime = recoverTime.AddMinutes(recoverSpan);
        // Stored as plain DateTime text in PlayerPrefs, not encrypted, and parsed back with
        // DateTime.Parse in Awake.
        PlayerPrefs.SetString(RECOVER_TIME_KEY, recoverTime.ToString());
    }

    /// <summary>
    /// ゲームが一時停止になったときに保存
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Save();
        }
    }

    /// <summary>
    /// ゲームが終了したときに保存
    /// </summary>
    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// 保存する際に呼ぶメソッド
    /// </summary>
    void Save()
    {
        SaveData.instance.SaveInt(STAMINA_KEY, staminaCount);
        PlayerPrefs.Save();
    }

}
