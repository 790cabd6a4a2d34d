/*
 * Keeps one persistent instance that holds the ticket count. The first instance loads it from
 * SaveData in Awake, and each change saves it; duplicates destroy themselves.
 */
using UnityEngine;

/// <summary>
/// 課金通貨(にゃんチケット)の数を管理するクラス
/// </summary>
public class PurchasableCurrencyManager : MonoBehaviour
{
    static PurchasableCurrencyManager _instance = null;//インスタンス

    public static PurchasableCurrencyManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 所持しているチケットの数
    /// </summary>
    public int currencyCount { get; private set; }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            currencyCount = SaveData.instance.LoadInt(SaveData.GATYATICKET_NUM_KEY, 0, true);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// チケットを加算、減算する (0未満にはならない)
    /// </summary>
    public void AddCurrency(int num)
    {
        currencyCount += num;
        // With 2 tickets, AddCurrency(-5) stores 0 instead of -3, so call IsNyantikeEnough before
        // spending.
        currencyCount = currencyCount < 0 ? 0 : currencyCount;
        SaveData.instance.SaveInt(SaveData.GATYATICKET_NUM_KEY, currencyCount, true);
    }

    /// <summary>
    /// チケットが足りているか
    /// </summary>
    public bool IsNyantikeEnough(int num)
    {
        return currencyCount >= num;
    }
}
