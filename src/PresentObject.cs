/*
 * Shows one present as a row with its amount and date, and destroys itself once its PresentData
 * has been destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼント一覧の1行
/// </summary>
public class PresentObject : MonoBehaviour
{
    [SerializeField]
    private Text presentText = null;//数と日付

    public PresentData presentData { get; private set; }

    public void SetUp(PresentData data)
    {
        presentData = data;
        presentText.text = "×" + data.rewardNum + "  " + data.presentDate.ToString("yyyy/MM/dd");
    }

    /// <summary>
    /// Unity's null check is true for a destroyed component, so this catches the PresentData that
    /// PresentStock destroyed on receipt.
    /// </summary>
    void Update()
    {
        //受け取ったら消す
        if (presentData == null)
        {
            Destroy(gameObject);
        }
    }
}
