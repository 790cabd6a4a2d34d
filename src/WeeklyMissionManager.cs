using UnityEngine;

/// <summary>
/// 週替わりミッションの進み具合(連れてきた猫、お魚、スコアの合計)を管理するクラス
/// キーは "WeeklyMission" + Mission.REQUIRE_CATEGORY の名前
/// </summary>
public class WeeklyMissionManager : MonoBehaviour
{
    static WeeklyMissionManager _instance = null;//インスタンス
    const string MISSION_KEY = "WeeklyMission";

    public static WeeklyMissionManager instance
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
    /// 週替わりミッションの進み具合を0に戻す
    /// </summary>
    public void InitWeeklyMission()
    {
        SaveData.instance.SaveInt(MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO, 0);
        SaveData.instance.SaveInt(MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_FISH, 0);
        SaveData.instance.SaveString(MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_SCORE, "0");
    }

}
