/*
 * Static helpers for showing a count of seconds as minutes and seconds and for comparing two
 * dates.
 */
using UnityEngine;

/// <summary>
/// よく使う汎用関数をクラスにしている
/// </summary>
public static class Utility
{

    /// <summary>
    /// floatを分秒時間に直すメソッド
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string FloatToTimeText(float time)
    {
        // The float is truncated to whole seconds first, e.g. 125.7 gives 2 and 5, shown as 2:05;
        // minutes are not capped, so 3725 shows 62:05.
        int minute = (int)time / 60;//分
        int second = (int)time % 60;//秒

        string timeText = minute + ":";
        if (second < 10)
        {
            timeText += "0" + second;
        }
        else
        {
            timeText += second;
        }

        return timeText;
    }


    /// <summary>
    /// 2つの日付を比べる
    /// 引数は順番に 年 月 日
    /// </summary>
    /// <returns></returns>
    public static bool CompareDate(int year1, int month1, int day1, int year2, int month2, int day2)
    {
        // Both times are midnight, and an invalid year, month or day makes the DateTime
        // constructor throw ArgumentOutOfRangeException.
        System.DateTime _date1 = new System.DateTime(year1, month1, day1);
        System.DateTime _date2 = new System.DateTime(year2, month2, day2);

        // Only a strictly earlier first date returns true; equal dates return false.
        if (_date1 < _date2)
        {
            Debug.Log("一つ目の時刻のほうが時期が前");
            return true;
        }
        else
        {
            Debug.Log("一つ目の時刻のほうが時期が後");
            return false;
        }
    }
    
    public static bool CompareDate(System.DateTime date1, System.DateTime date2)
    {

        if (date1 < date2)
        {
            Debug.Log("一つ目の時刻のほうが時期が前");
            return true;
        }
        else
        {
            Debug.Log("一つ目の時刻のほうが時期が後");
            return false;
        }
    }
}
