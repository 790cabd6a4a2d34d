/*
 * Animation-event handlers for a chain of countdown logos. Each logo's animation calls CountDown
 * to show and replay the next logo, plays the count or start sound, and hides itself with
 * FinishAnima. The last logo calls Finish, which reports the end of the countdown to
 * StartCountControll.
 */
using UnityEngine;

/// <summary>
/// ゲームのスタート告知を促すスクリプト。
/// 3、2、１、スタート
/// </summary>
public class CountLogo : MonoBehaviour {

    [SerializeField] private LOGO_STATE state;
    [SerializeField] private GameObject nextLogo;       //次のロゴ
    [SerializeField] private GameObject controll;       //終わったカウント

    /// <summary>
    /// 次のロゴマークがあれば次のロゴマークにカウントを引き渡す
    /// </summary>
    public void CountDown()
    {
        // The last logo in the chain has no nextLogo, so the call does nothing there.
        if (nextLogo == null)
            return;
        //次のアニメーションがあればセットする
        Animator anim = nextLogo.GetComponent<Animator>();
        anim.gameObject.SetActive(true);
        anim.PlayInFixedTime(0);
    }

    /// <summary>
    /// カウントダウンが終わったら
    /// </summary>
    public void FinishAnima()
    {
        GetComponent<Animator>().gameObject.SetActive(false);
    }

    public void PlayCountSE()
    {
        AudioManager.instance.PlaySE("07_countdown", false);
    }

    public void PlayStartSE()
    {
        AudioManager.instance.PlaySE("06_countdown_gamestart", false);
    }

    /// <summary>
    /// ゲームスタートの時に最後に呼ばれる。
    /// カウントダウン画像を操るControllから
    /// カウントダウン終了告知
    /// </summary>
    public void Finish()
    {
        // The controller is told before this logo hides, and controll must carry a
        // StartCountControll component.
        controll.GetComponent<StartCountControll>().FinishCount();
        GetComponent<Animator>().gameObject.SetActive(false);
    }

    /// <summary>
    /// ロゴの状態
    /// </summary>
    private enum LOGO_STATE
    {
        COUNT_3,
        COUNT_2,
        COUNT_1,
        COUNT_START,
    }
}
