/// <summary>
/// 週替わりミッションの進み具合を管理するクラス
/// </summary>
public class WeeklyMissionManager : MissionManager<WeeklyMissionManager>
{
    /// <summary>
    /// 週替わりミッションの進み具合を0に戻す
    /// </summary>
    public void InitWeeklyMission()
    {
        InitMission("WeeklyMission");
    }
}
