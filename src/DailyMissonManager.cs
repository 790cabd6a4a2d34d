using UnityEngine;

/// <summary>
/// 日替わりミッションの進み具合(連れてきた猫、お魚、スコアの合計)を管理するクラス
/// キーは "DailyMission" + Mission.REQUIRE_CATEGORY の名前
/// </summary>
public class DailyMissonManager : MonoBehaviour
{
    static DailyMissonManager _instance = null;//インスタンス
    const string MISSION_KEY = "DailyMission";

    public static DailyMissonManager instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 日替わりミッションの進み具合を0に戻す
    /// </summary>
    public void InitDailymission()
    {
        SaveData.instance.SaveInt(MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO, 0);
        SaveData.instance.SaveInt(MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_FISH, 0);
        SaveData.instance.SaveString(MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_SCORE, "0");
    }

    /// <summary>
    /// 1回のプレイの結果を進み具合に足す
    /// </summary>
    public void ReflectPlayResult(int nekoNum, int fishNum, long score)
    {
        string nekoKey = MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO;
        string fishKey = MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_FISH;
        string scoreKey = MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_SCORE;
        SaveData.instance.SaveInt(nekoKey, SaveData.instance.LoadInt(nekoKey) + nekoNum);
        SaveData.instance.SaveInt(fishKey, SaveData.instance.LoadInt(fishKey) + fishNum);
        long total = long.Parse(SaveData.instance.LoadString(scoreKey, "0")) + score;
        SaveData.instance.SaveString(scoreKey, total.ToString());
    }
}
