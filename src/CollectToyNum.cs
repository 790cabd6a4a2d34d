/*
 * Stores, per toy, how many the player owns and how many are in use, under separate SaveData keys
 * made from a prefix plus the toy's enum number. Both adders read the current value and write back
 * the sum. The first instance persists across scenes, and later copies destroy themselves.
 */
using UnityEngine;

/// <summary>
/// おもちゃごとの所持数と使用中(パークに置いている)数を管理するクラス
/// </summary>
public class CollectToyNum : MonoBehaviour
{
    static CollectToyNum _instance = null;//インスタンス
    const string TOY_NUM_KEY = "ToyNumKey";//所持数のキー(+おもちゃID)
    const string USE_TOY_NUM_KEY = "UseToyNumKey";//使用数のキー(+おもちゃID)

    public static CollectToyNum instance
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
    /// 所持数を加算
    /// </summary>
    public void AddNum(ToyData.ToyID id, int num)
    {
        // This only touches the owned count; the in-use count is unchanged.
        SaveData.instance.SaveInt(TOY_NUM_KEY + (int)id, LoadToyNum(id) + num);
    }

    /// <summary>
    /// 使用数を加算、減算
    /// </summary>
    public void AddUseNum(ToyData.ToyID id, int num)
    {
        // A negative num lowers the count, which is how toys are taken back out of use. The stored
        // value is simply current plus num.
        SaveData.instance.SaveInt(USE_TOY_NUM_KEY + (int)id, LoadUseToyNum(id) + num);
    }

    /// <summary>
    /// 所持数
    /// </summary>
    public int LoadToyNum(ToyData.ToyID id)
    {
        return SaveData.instance.LoadInt(TOY_NUM_KEY + (int)id);
    }

    /// <summary>
    /// 使用数
    /// </summary>
    public int LoadUseToyNum(ToyData.ToyID id)
    {
        return SaveData.instance.LoadInt(USE_TOY_NUM_KEY + (int)id);
    }
}
