/*
 * Keeps one persistent instance that holds the fish count and the chosen main cat. The first
 * instance loads both from SaveData in Awake, and each change writes the new value back. Later
 * instances destroy themselves without reading anything, and SaveData.instance must already exist
 * when Awake runs.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのお魚の数とメインで使う猫を管理するクラス
/// </summary>
public class PlayerDataManager : MonoBehaviour
{
    static PlayerDataManager _instance = null;//インスタンス

    public static PlayerDataManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 所持しているお魚の数
    /// </summary>
    public int fishNum { get; private set; }

    /// <summary>
    /// メインで使う猫
    /// </summary>
    public NekoData.NekoId neko { get; private set; }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            fishNum = SaveData.instance.LoadInt(SaveData.FISH_NUM_KEY, 0, true);
            neko = (NekoData.NekoId)SaveData.instance.LoadInt(SaveData.MAIN_NEKO_KEY);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// お魚を加算、減算する (0未満にはならない)
    /// </summary>
    public void AddFish(int num)
    {
        // A negative num subtracts, and the result is clamped at 0: with 30 fish, AddFish(-50)
        // leaves 0, not -20.
        fishNum += num;
        fishNum = fishNum < 0 ? 0 : fishNum;
        SaveData.instance.SaveInt(SaveData.FISH_NUM_KEY, fishNum, true);
    }

    /// <summary>
    /// お魚を減らす
    /// </summary>
    public void SubFish(int num)
    {
        AddFish(-num);
    }

    /// <summary>
    /// お魚が足りているか
    /// </summary>
    public bool isFishEnough(int num)
    {
        // Check this before calling SubFish, because SubFish clamps at zero instead of refusing
        // when fish run short.
        return fishNum >= num;
    }

    /// <summary>
    /// メインで使う猫を変更
    /// </summary>
    public void SetNeko(NekoData.NekoId id)
    {
        neko = id;
        SaveData.instance.SaveInt(SaveData.MAIN_NEKO_KEY, (int)id);
    }
}
