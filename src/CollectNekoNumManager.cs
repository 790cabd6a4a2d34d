/*
 * Keeps per-cat tallies in SaveData: how many of each cat were collected, affection, luck level,
 * and the gauge toward the next luck level. AddNum raises the count and, for every cat beyond the
 * first of that kind, passes the extra amount to AddLuck. AddLuck turns gauge into levels using
 * the catalog's luckLavelUp. Every value lives under a key prefix followed by the cat's enum
 * number, and the first instance survives scene loads while later copies destroy themselves.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 猫ごとの集めた数、なつき度、幸運レベルと幸運ゲージを管理するクラス
/// 2匹目からは1匹ごとに幸運ゲージが1溜まり、その猫のluckLavelUpに達すると幸運レベルが上がる
/// </summary>
public class CollectNekoNumManager : MonoBehaviour
{
    static CollectNekoNumManager _instance = null;//インスタンス
    const int MAX_LUCK_LEVEL = 99;//幸運レベルの最大
    /// <summary>
    /// The prefix is joined to the enum's int value, so ID_NEKO_004 (value 3) is stored under
    /// NekoNumKey3; the other three keys follow the same pattern.
    /// </summary>
    const string NEKO_NUM_KEY = "NekoNumKey";//集めた数のキー(+猫ID)
    const string NEKO_NATUKI_KEY = "NekoNatukiKey";//なつき度のキー(+猫ID)
    const string NEKO_LUCK_LEVEL_KEY = "NekoLuckLevelKey";//幸運レベルのキー(+猫ID)
    const string NEKO_LUCK_GARGE_KEY = "NekoLuckGargeKey";//幸運ゲージのキー(+猫ID)

    public static CollectNekoNumManager instance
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
    /// 集めた数を加算 (すでに持っている猫なら幸運ゲージも溜まる)
    /// </summary>
    public void AddNum(NekoData.NekoId id, int num)
    {
        // The old count is read before the new total is saved, because the luck rule below depends
        // on whether any were owned before this call.
        int count = LoadNekoNum(id);
        SaveData.instance.SaveInt(NEKO_NUM_KEY + (int)id, count + num);

        // Examples: with count 0 and num 3, luck is 2; with count 5 and num 3, luck is 3; a first
        // single pickup gives 0, so AddLuck is not called. A negative num also gives luck ≤ 0 and
        // adds no gauge.
        int luck = count > 0 ? num : num - 1;//初めての1匹は幸運にならない
        if (luck > 0)
        {
            AddLuck(id, luck);
        }
    }

    /// <summary>
    /// なつき度を1上げる
    /// </summary>
    public void AddNatuki(NekoData.NekoId id)
    {
        SaveData.instance.SaveInt(NEKO_NATUKI_KEY + (int)id, LoadNekoNatuki(id) + 1);
    }

    public int LoadNekoNum(NekoData.NekoId id)
    {
        return SaveData.instance.LoadInt(NEKO_NUM_KEY + (int)id);
    }

    public int LoadNekoNatuki(NekoData.NekoId id)
    {
        return SaveData.instance.LoadInt(NEKO_NATUKI_KEY + (int)id);
    }

    public int LoadNekoLuckLevel(NekoData.NekoId id)
    {
        return SaveData.instance.LoadInt(NEKO_LUCK_LEVEL_KEY + (int)id);
    }

    /// <summary>
    /// 次の幸運レベルまでに溜まったゲージ
    /// </summary>
    public float LoadNekoLuckGarge(NekoData.NekoId id)
    {
        // The gauge is a float stored as text. Invariant culture on both save and parse keeps the
        // decimal point readable under any device locale, and the "0" default makes an unsaved
        // gauge read as 0.
        return float.Parse(SaveData.instance.LoadString(NEKO_LUCK_GARGE_KEY + (int)id, "0"), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 幸運ゲージを溜め、溜まった分だけ幸運レベルを上げる
    /// </summary>
    void AddLuck(NekoData.NekoId id, int luck)
    {
        int level = LoadNekoLuckLevel(id);
        // At the cap the call returns at once, so no gauge builds up.
        if (level >= MAX_LUCK_LEVEL)
        {
            return;
        }

        // Gauge needed per level comes from the catalog entry for this id, 100 unless set
        // otherwise.
        float levelUp = NekoDataManager.instance.GetNekoData(id).luckLavelUp;
        float garge = LoadNekoLuckGarge(id) + luck;
        // Example with luckLavelUp 100: level 2, stored gauge 95 and luck 10 give 105, so one pass
        // leaves level 3 with gauge 5. The level test also limits the loop to at most 99 passes,
        // whatever luckLavelUp holds.
        while (garge >= levelUp && level < MAX_LUCK_LEVEL)
        {
            garge -= levelUp;
            level++;
        }
        // Once the level is capped, any leftover gauge is dropped.
        if (level >= MAX_LUCK_LEVEL)
        {
            garge = 0;
        }

        SaveData.instance.SaveInt(NEKO_LUCK_LEVEL_KEY + (int)id, level);
        SaveData.instance.SaveString(NEKO_LUCK_GARGE_KEY + (int)id, garge.ToString(CultureInfo.InvariantCulture));
    }
}
