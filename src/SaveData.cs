/*
 * Stores game values in PlayerPrefs as strings encrypted by a Rijndael component on the same
 * object, and reads them back with a caller-supplied default. Writes made through SaveInt or
 * SaveString raise saveFlag, so LateUpdate flushes PlayerPrefs once at the end of that frame
 * however many keys changed. The Set overloads write without raising it, so their callers call
 * Save themselves. Any write can also copy the ciphertext to key + "Backup", and the Load methods
 * fall back on that copy only when asked to.
 */
using UnityEngine;

public class SaveData : MonoBehaviour
{
    //メンバ
    public const string BGM_BOLUME_KEY = "BGMVolumeKey";//BGMの大きさのキー
    public const string SE_BOLUME_KEY = "SEVolumeKey";//SEの大きさのキー
    public const string HIGH_SCORE_KEY = "HighScoreKey";//ハイスコアのキー
    public const string HIGH_SCORE_NEKO_KEY = "HighScoreNekoKey";//ハイスコアの時の猫の数
    public const string HIGH_SCORE_PLAYTIME_KEY = "HighScrePlayTimeKey";
    public const string HIGH_SCORE_TOTAL_NEKO = "HighScoreTotalNekoKey";
    public const string HIGH_SCORE_RANK_KEY = "HighScoreRankKey";//ハイスコアのキー
    public const string NEKO_USE_NUM_KEY = "NekoUseNumKey";//使った猫の数
    public const string VEST_CONNECT_KEY = "VestConnectKey";//つなげたベストの回数
    public const string VEST_COMBO_KEY = "VestComboKey";//実行したコンボの回数
    public const string VEST_FISH_KEY = "VestFishKey";//釣った魚の回数
    public const string PLAY_COUNT_KEY = "PlayCountKey";//起動回数
    public const string LAST_LOGIN_DAY_KEY = "LastLoginDayKey";//最終ログイン日時
    public const string MAIN_NEKO_KEY = "MainNekoKey";//メインで使う猫
    public const string SELECT_TOY_KEY = "SelectToyKey";
    public const string FISH_NUM_KEY = "FishNumKey";
    public const string NEKOCAN_NUM_KEY = "NekoCanNumKey";
    public const string PLAYACTIVE_NUM_KEY = "PlayActiveNumKey";
    public const string GATYATICKET_NUM_KEY = "GachaTicketNumKey";
    public const string CONTINUOUSLOGIN_NUM_KEY = "ContinuousLoginNumKey";//ログインした連続日数
    public const string DAILYMISSION_RECEIVE = "DailyMissionReceive";//日替わりのミッションを受け取っているかどうか
    public const string WEEKLYMISSION_RECEIVE = "WeeklyMissionReceive";//週替わりのミッションを受け取っているかどうか
    public const string MOVIE_ADD_KEY = "MovieAddKey";//再生を行った動画の数
    public const string NEED_TUTORIAL_KEY = "NeedTutorialKey";//チュートリアルが必要かどうかのキー

    /// <summary>
    /// Raised by SaveInt and SaveString and cleared by LateUpdate after a single PlayerPrefs.Save
    /// call.
    /// </summary>
    bool saveFlag = false;//セーブフラグ

   
    static SaveData _instance=null;//インスタンス
    /// <summary>
    /// Taken from this GameObject in Awake; every encrypting or decrypting call depends on it, so
    /// none of them can be used before Awake has run.
    /// </summary>
    private Rijndael rijndael;//ライダニエルのインスタンス
    /// <summary>
    /// Passed together with sIV to each Encrypt and Decrypt call; writing and reading use the same
    /// pair, so both must stay fixed for stored data to load.
    /// </summary>
    private string sKy = "REPLACE_WITH_32_CHAR_SAVE_KEY___";//キー
    private string sIV = "REPLACE_WITH_32_CHAR_SAVE_IV____";//IV

    public static SaveData instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// インスタンスをシーンをまたいでも消えないようにする
    /// </summary>
    void Awake()
    {
        // The first instance survives scene loads; any later copy destroys its GameObject, though
        // Awake still goes on to fetch the Rijndael component.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        rijndael = gameObject.GetComponent<Rijndael>();
    }

    /// <summary>
    /// セーブする必要があるかどうか
    /// </summary>
    void LateUpdate()
    {
        // Batching the flush here means several SaveInt calls in one frame cost a single disk
        // write.
        if (saveFlag)
        {
            PlayerPrefs.Save();
            saveFlag = false;
        }
    }


    /// <summary>
    /// キーを削除
    /// </summary>
    /// <param name="key"></param>
    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// セーブ(暗号化あり、intのみ)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="data"></param>
    /// <param name="backup"></param>
    public void Set(string key, int data,bool backup = false)
    { 
        // The int is turned into its decimal text before encryption, so LoadInt can read it back
        // with int.Parse.
        string encrypt = rijndael.Encrypt(sKy, sIV, string.Empty + data);//暗号化
        PlayerPrefs.SetString(key, encrypt);//保存

        //バックアップを保存
        if (backup)
        {
            // The backup holds the same ciphertext as the main key, not a separate encryption.
            PlayerPrefs.SetString(key + "Backup", encrypt);
        }
    }

    /// <summary>
    /// セーブ(暗号化あり、文字列全般、自己責任でintでも入れられる)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="data"></param>
    public void Set(string key, string data, bool backup = false)
    {
        // Concatenating with string.Empty turns a null data into an empty string before
        // encryption.
        string encrypt = rijndael.Encrypt(sKy, sIV, string.Empty + data);//暗号化
        PlayerPrefs.SetString(key, encrypt);//保存

        //バックアップを保存
        if (backup)
        {
            PlayerPrefs.SetString(key + "Backup", encrypt);
        }
    }

    /// <summary>
    /// 保存実行
    /// </summary>
    public void Save()
    {
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 全データ削除
    /// </summary>
    public void DeleteAllKey()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("セーブデータ全消去");
    }

    /// <summary>
    /// データをセーブするメソッド(暗号化,int)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="data"></param>
    /// <param name="backup"></param>
    public void SaveInt(string key, int data, bool backup = false)
    {
        string encrypt = rijndael.Encrypt(sKy, sIV, string.Empty + data);//暗号化
        PlayerPrefs.SetString(key, encrypt);//保存

        //バックアップを保存
        if (backup)
        {
            PlayerPrefs.SetString(key + "Backup", encrypt);
        }

        // The value is in PlayerPrefs now but is only written to disk when LateUpdate calls Save.
        saveFlag = true;//保存フラグを立てる
    }


    /// <summary>
    /// データをセーブするメソッド(暗号化,string全般)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="data"></param>
    /// <param name="backup"></param>
    public void SaveString(string key, string data, bool backup = false)
    {
        // Unlike Set, data is passed on as is, without the string.Empty concatenation.
        string encrypt = rijndael.Encrypt(sKy, sIV, data);//暗号化
        PlayerPrefs.SetString(key, encrypt);//保存

        //バックアップを保存
        if (backup)
        {
            PlayerPrefs.SetString(key + "Backup", encrypt);
        }

        saveFlag = true;//保存フラグを立てる 
    }

    /// <summary>
    /// データをロードするメソッド(暗号化,int)
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int LoadInt(string key, int data = 0,bool backup = false)
    {
        string decrypt;
        // An absent key reads as an empty string, and that is the only case that brings in the
        // backup or the default.
        string decoded = PlayerPrefs.GetString(key, string.Empty);

        //復元
        if (decoded == string.Empty && backup)
        {
            // Only reached when the main key is missing and backup is true. For example,
            // LoadInt("K", 5, true) with only KBackup stored returns the backup's value, and with
            // neither stored it returns 5.
            decoded = PlayerPrefs.GetString(key + "Backup", string.Empty);
        }

        if (decoded != string.Empty)
        {
            decrypt = rijndael.Decrypt(sKy, sIV, decoded);
        }
        else
        {
            // The default goes through the same text-and-parse path as stored data.
            decrypt = string.Empty+data;
        }

        // int.Parse throws a FormatException if the decrypted text is not an integer.
        return int.Parse(decrypt);
    }


    /// <summary>
    /// データをロードするメソッド(暗号化,string全般)
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string LoadString(string key, string data = "", bool backup = false)
    {
        string decrypt = string.Empty;
        string decoded = PlayerPrefs.GetString(key, string.Empty);

        //復元
        if (decoded == string.Empty && backup)
        {
            decoded = PlayerPrefs.GetString(key + "Backup", string.Empty);
        }

        if (decoded != string.Empty)
        {
            decrypt = rijndael.Decrypt(sKy, sIV, decoded);
        }
        else
        {
            // With no stored value and no backup, the caller's default is returned as given, ""
            // unless another is passed.
            decrypt = data;
        }

        return decrypt;
    }

    /// <summary>
    /// セーブデータを作ったときのログを出力(暗号化用)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="date"></param>
    /// <param name="encrypt"></param>
    void EncryptLogPrint(string key, string date, string encrypt)
    {
        // Builds one multi-line message so the key, the plain value and the ciphertext appear in a
        // single log entry.
        string log = string.Empty;
        log += "キー　 = " + key + "\n";
        log += "データ = " + date + "\n";
        log += "暗号化 = " + encrypt + "\n";
        Debug.Log(log);
     }

    /// <summary>
    /// ロードログを出力(暗号化用)
    /// </summary>
    /// <param name="key"></param>
    /// <param name="date"></param>
    /// <param name="decrypt"></param>
    void DecryptLogPrint(string key, string date, string decrypt)
    {
        string log = string.Empty;
        log += "キー　 = " + key + "\n";
        log += "復号化 = " + date + "\n";
        log += "データ = " + decrypt + "\n";
        Debug.Log(log);
    }
}
