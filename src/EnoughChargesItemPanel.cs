/*
 * Writes the required amount as text into priceText on the panel shown when fish or tickets run
 * short.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お魚やチケットが足りない時のパネル
/// </summary>
public class EnoughChargesItemPanel : MonoBehaviour
{
    [SerializeField]
    private Text priceText = null;//必要な数

    public void SetUp(int price)
    {
        priceText.text = price.ToString();
    }
}
