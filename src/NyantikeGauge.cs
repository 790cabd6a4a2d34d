/*
 * Shows the player's purchasable currency count in a child Text. It polls the manager every frame
 * and rewrites the text only when the count differs from the previous frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NyantikeGauge : MonoBehaviour
{
    private Text text;

    private int prevNyantikeCount;
    private int nowNyantikeCount;

    void Start()
    {
        text = GetComponentInChildren<Text>();
        nowNyantikeCount = PurchasableCurrencyManager.instance.currencyCount;

        text.text = nowNyantikeCount.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        //プレイヤーの所持にゃんティケが変わったら
        prevNyantikeCount = nowNyantikeCount;
        nowNyantikeCount = PurchasableCurrencyManager.instance.currencyCount;
        if (prevNyantikeCount != nowNyantikeCount)
        {
            text.text = nowNyantikeCount.ToString();
        }
    }
}
