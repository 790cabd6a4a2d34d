/*
 * Constructed once at startup, it reads two tick strings from SaveData. It keeps the first start
 * date, storing now when that entry is absent. It classifies this login against the last login's
 * calendar day, then overwrites the last login with now. It also derives a time-of-day band and
 * the weekday. Because of that overwrite, a second construction in the same run reports
 * LOGINSTATE_SAMEDAY.
 */
using System;

/// <summary>
/// 起動日時とログイン状況を持つクラス (起動時に1回作られる)
/// </summary>
public class ApplicationData
{
    const string FIRST_START_UP_DATE_KEY = "FirstStartUpDateKey";//初回起動日時

    /// <summary>
    /// 前回のログインと比べたログイン状況
    /// </summary>
    public enum LOGINSTATE
    {
        LOGINSTATE_FIRST,   //初めてのログイン
        LOGINSTATE_SAMEDAY, //同じ日のログイン
        LOGINSTATE_NEXTDAY, //次の日のログイン
        LOGINSTATE_LATER,   //2日以上空いたログイン
    }

    /// <summary>
    /// ログインした時間帯
    /// </summary>
    public enum LOGINTIME
    {
        LOGINTIME_MORNING,  //朝 5:00～10:59
        LOGINTIME_NOON,     //昼 11:00～16:59
        LOGINTIME_EVENING,  //夕方 17:00～20:59
        LOGINTIME_NIGHT,    //夜 21:00～4:59
    }

    public DateTime firstStartUpDate { get; private set; }
    public DateTime latestStartUpDate { get; private set; }
    public bool isFirstStartUp { get; private set; }
    public LOGINSTATE loginInfo { get; private set; }
    public LOGINTIME loginTimeZone { get; private set; }
    public DayOfWeek loginDayOfWeek { get; private set; }

    /// <summary>
    /// SaveDataが作られた後に呼ぶこと
    /// </summary>
    public ApplicationData()
    {
        DateTime now = DateTime.Now;

        //初回起動日時
        string first = SaveData.instance.LoadString(FIRST_START_UP_DATE_KEY, string.Empty, true);
        isFirstStartUp = first == string.Empty;
        if (isFirstStartUp)
        {
            firstStartUpDate = now;
            SaveData.instance.SaveString(FIRST_START_UP_DATE_KEY, now.Ticks.ToString(), true);
        }
        else
        {
            // Dates are stored as DateTime.Ticks strings. A non-numeric stored value makes
            // long.Parse throw.
            firstStartUpDate = new DateTime(long.Parse(first));
        }

        //前回のログイン日時と比べる
        string last = SaveData.instance.LoadString(SaveData.LAST_LOGIN_DAY_KEY, string.Empty, true);
        if (last == string.Empty)
        {
            loginInfo = LOGINSTATE.LOGINSTATE_FIRST;
        }
        else
        {
            // Counts calendar days, not elapsed 24-hour spans. For example, a last login at 23:50
            // and now at 00:10 the next day gives 1, which is NEXTDAY. A negative count, from a
            // clock set back, falls into SAMEDAY.
            int days = (now.Date - new DateTime(long.Parse(last)).Date).Days;
            loginInfo = days <= 0 ? LOGINSTATE.LOGINSTATE_SAMEDAY
                : days == 1 ? LOGINSTATE.LOGINSTATE_NEXTDAY : LOGINSTATE.LOGINSTATE_LATER;
        }
        latestStartUpDate = now;
        SaveData.instance.SaveString(SaveData.LAST_LOGIN_DAY_KEY, now.Ticks.ToString(), true);

        loginTimeZone = GetTimeZone(now.Hour);
        loginDayOfWeek = now.DayOfWeek;
    }

    /// <summary>
    /// Each band includes its start hour and excludes its end hour. So hour 4 is night, 5 is
    /// morning, 16 is noon, 17 is evening, and 21 is night.
    /// </summary>
    static LOGINTIME GetTimeZone(int hour)
    {
        if (hour >= 5 && hour < 11) return LOGINTIME.LOGINTIME_MORNING;
        if (hour >= 11 && hour < 17) return LOGINTIME.LOGINTIME_NOON;
        if (hour >= 17 && hour < 21) return LOGINTIME.LOGINTIME_EVENING;
        return LOGINTIME.LOGINTIME_NIGHT;
    }
}
