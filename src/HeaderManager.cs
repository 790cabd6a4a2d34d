/*
 * Opens the not-enough panel through PanelMaker at Vector2.zero and shows the required amount on
 * it.
 */
using UnityEngine;

/// <summary>
/// ヘッダーから出すパネルを管理するクラス
/// </summary>
public class HeaderManager : MonoBehaviour
{
    [SerializeField]
    private PanelMaker panelMaker = null;
    [SerializeField]
    private GameObject errorNyantikeTradePanel = null;//足りない時のパネル

    /// <summary>
    /// 足りない時のパネルを必要な数を表示して出す
    /// </summary>
    public void MakeErrorNyantikeTradePanel(int price)
    {
        GameObject panel = panelMaker.CreatePanel(errorNyantikeTradePanel, Vector2.zero);
        // The prefab must carry EnoughChargesItemPanel, or GetComponent returns null and this call
        // fails.
        panel.GetComponent<EnoughChargesItemPanel>().SetUp(price);
    }
}
