/*
 * Keeps one persistent instance that stores unclaimed presents as child GameObjects, each with a
 * PresentData, and mirrors them in a list loaded lazily from SaveData on first access. Each change
 * rewrites the whole list as one string under PRESENT_STOCK_KEY. Claiming a present hands its
 * reward to the fish, stamina or ticket manager, then destroys its object. SaveData, and the
 * manager for each claimed reward, must exist at that point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// まだ受け取っていないプレゼントを保管するクラス
/// 1つのプレゼントは子オブジェクトのPresentDataで、"種類,数,日時"を"/"でつないで保存する
/// </summary>
public class PresentStock : MonoBehaviour
{
    static PresentStock _instance = null;//インスタンス
    const string PRESENT_STOCK_KEY = "PresentStockKey";

    List<PresentData> _presents = null;

    public static PresentStock instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 保管しているプレゼント
    /// </summary>
    public List<PresentData> presents
    {
        get
        {
            if (_presents == null)
            {
                Load();
            }
            return _presents;
        }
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
    /// プレゼントを保管する
    /// </summary>
    public void AddPresent(PresentData gift)
    {
        // The values are copied into a new child object rather than keeping gift, so the caller's
        // object is not tied to the stock.
        Stock(gift.reward, gift.rewardNum, gift.presentDate);
        Save();
    }

    /// <summary>
    /// 全て受け取る
    /// </summary>
    public void AllGetPresent()
    {
        foreach (PresentData data in presents)
        {
            Receive(data);
        }
        // The list is cleared after the loop, because removing items inside the foreach would
        // break the enumeration.
        presents.Clear();
        Save();
    }

    /// <summary>
    /// 1つ受け取る
    /// </summary>
    public void GetPresent(PresentData data)
    {
        Receive(data);
        presents.Remove(data);
        Save();
    }

    /// <summary>
    /// A category outside these three cases grants nothing, but the present's object is still
    /// destroyed.
    /// </summary>
    void Receive(PresentData data)
    {
        switch (data.reward)
        {
            case Mission.REWARD_CATEGORY.REWARD_FISH:
                PlayerDataManager.instance.AddFish(data.rewardNum);
                break;
            case Mission.REWARD_CATEGORY.REWARD_HEART:
                StaminaManager.instance.AddStamina(data.rewardNum);
                break;
            case Mission.REWARD_CATEGORY.REWARD_TICKET:
                PurchasableCurrencyManager.instance.AddCurrency(data.rewardNum);
                break;
        }
        Destroy(data.gameObject);
    }

    void Stock(Mission.REWARD_CATEGORY reward, int rewardNum, DateTime date)
    {
        GameObject obj = new GameObject("Present", typeof(PresentData));
        obj.transform.SetParent(transform, false);
        PresentData data = obj.GetComponent<PresentData>();
        data.SetUp(reward, rewardNum, date);
        presents.Add(data);
    }

    void Load()
    {
        // The list is assigned before parsing because Stock adds through the presents property;
        // while _presents is still null, that property would call Load again.
        _presents = new List<PresentData>();
        string save = SaveData.instance.LoadString(PRESENT_STOCK_KEY, string.Empty);
        // RemoveEmptyEntries makes an empty save give no presents. Each entry needs three
        // comma-separated integers, or int.Parse or long.Parse throws.
        foreach (string present in save.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] values = present.Split(',');
            Stock((Mission.REWARD_CATEGORY)int.Parse(values[0]), int.Parse(values[1]), new DateTime(long.Parse(values[2])));
        }
    }

    void Save()
    {
        List<string> save = new List<string>();
        foreach (PresentData data in presents)
        {
            // The date is stored as Ticks so that Load can rebuild it with new DateTime(ticks);
            // the DateTimeKind is not kept.
            save.Add((int)data.reward + "," + data.rewardNum + "," + data.presentDate.Ticks);
        }
        SaveData.instance.SaveString(PRESENT_STOCK_KEY, string.Join("/", save.ToArray()));
    }
}
