/*
 * Drives the stamina display: five child objects, one shown per stamina point held, and a Text.
 * Below the maximum of five the Text counts down to the next refill, and above it the Text shows
 * the surplus as "+n". It reads StaminaManager.instance every frame, and StaminaManager calls
 * CheckStamina whenever the count changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スタミナゲージを変更するスクリプト
/// </summary>
public class StaminaGauge : MonoBehaviour
{
    Text text;//テキスト

    public const int STAMINAGAUGE_MAX = 999;//スタミナオーバーしたときの上限

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        text = GetComponentInChildren<Text>();
        CheckStamina();
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if (StaminaManager.instance.staminaCount < 5)
        {
            float recoverTime = 0f;
            // The added second makes the display round up, e.g. 90.4 s left becomes 91.4, shown as
            // 1:31.
            recoverTime =(float)(StaminaManager.instance.recoverTime - System.DateTime.Now).TotalSeconds + 1;
            text.text = Utility.FloatToTimeText(recoverTime);
        }
        else if (StaminaManager.instance.staminaCount > 5)
        {
            int num = StaminaManager.instance.staminaCount - 5;
            if(num>STAMINAGAUGE_MAX)
            {
                num = STAMINAGAUGE_MAX;
            }

            text.text = "+"+num;
        }
        else
        {
            text.text = "0";
        }
    }

    /// <summary>
    /// スタミナゲージを表示
    /// </summary>
    public void CheckStamina()
    {
        Transform obj = transform;
        for (int i = 0; i < 5; i++)
        {
            bool IsActive = i < StaminaManager.instance.staminaCount ? true : false;
            obj.GetChild(i).gameObject.SetActive(IsActive);
        }
    }
}
