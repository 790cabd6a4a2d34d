/// <summary>
/// 日替わりミッションの進み具合を管理するクラス
/// </summary>
public class DailyMissonManager : MissionManager<DailyMissonManager>
{
    /// <summary>
    /// Each progress key is this prefix plus a requirement category's enum name, for example
    /// DailyMissionMISSION_GET_NEKO.
    /// </summary>
    const string MISSION_KEY = "DailyMission";

    /// <summary>
    /// 日替わりミッションの進み具合を0に戻す
    /// </summary>
    public void InitDailymission()
    {
        // Neko and fish counts are saved as 0 and the score as the text "0".
        InitMission(MISSION_KEY);
    }

    /// <summary>
    /// 1回のプレイの結果を進み具合に足す
    /// </summary>
    public void ReflectPlayResult(int nekoNum, int fishNum, long score)
    {
        // Each total is read, increased and written back, so every call adds on top of earlier
        // plays until InitDailymission clears them.
        string nekoKey = MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO;
        string fishKey = MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_FISH;
        string scoreKey = MISSION_KEY + Mission.REQUIRE_CATEGORY.MISSION_GET_SCORE;
        SaveData.instance.SaveInt(nekoKey, SaveData.instance.LoadInt(nekoKey) + nekoNum);
        SaveData.instance.SaveInt(fishKey, SaveData.instance.LoadInt(fishKey) + fishNum);
        // The score is kept as text and parsed as long, so the running total is not bound to int
        // range.
        long total = long.Parse(SaveData.instance.LoadString(scoreKey, "0")) + score;
        SaveData.instance.SaveString(scoreKey, total.ToString());
    }
}
