/*
 * Random helpers built on UnityEngine.Random.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 確率計算
/// </summary>
public static class ProbabilityCalclator
{
    /// <summary>
    /// percent%の確率でtrueを返す
    /// </summary>
    public static bool DetectFromPercent(float percent)
    {
        // A percent of 0 or less never returns true; with 25, the result is true when the roll
        // lands below 25.
        return Random.Range(0f, 100f) < percent;
    }

    /// <summary>
    /// 重みの割合でキーを選ぶ (0以下の重みは選ばれない、全て0ならdefault)
    /// </summary>
    public static T DetermineFromDict<T>(Dictionary<T, int> dict)
    {
        int total = 0;
        foreach (int weight in dict.Values)
        {
            total += System.Math.Max(0, weight);
        }

        // The int overload excludes the maximum. With weights {A:2, B:0, C:3}, the total is 5 and
        // the roll is 0 to 4: rolls 0 and 1 pick A, and 2 to 4 pick C. With a total of 0, the roll
        // is 0, no key pushes it below 0, and default(T) is returned.
        int value = Random.Range(0, total);
        foreach (KeyValuePair<T, int> pair in dict)
        {
            value -= System.Math.Max(0, pair.Value);
            if (value < 0)
            {
                return pair.Key;
            }
        }
        return default(T);
    }
}
