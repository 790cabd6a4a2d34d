/*
 * Holds one present's reward category, amount and date. SetUp can overwrite the serialized fields
 * at runtime, which PresentStock does when it builds present objects in code.
 */
using System;
using UnityEngine;

/// <summary>
/// プレゼント1つ分のデータ(報酬の種類と数、日付)
/// </summary>
public class PresentData : MonoBehaviour
{
    [SerializeField]
    private Mission.REWARD_CATEGORY _reward;//報酬の種類
    [SerializeField]
    private int _rewardNum;//数

    public Mission.REWARD_CATEGORY reward
    {
        get { return _reward; }
    }

    public int rewardNum
    {
        get { return _rewardNum; }
    }

    /// <summary>
    /// プレゼントされた日時
    /// </summary>
    public DateTime presentDate { get; set; }

    public void SetUp(Mission.REWARD_CATEGORY reward, int rewardNum, DateTime date)
    {
        _reward = reward;
        _rewardNum = rewardNum;
        presentDate = date;
    }
}
