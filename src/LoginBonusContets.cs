/*
 * Plays a login-bonus reward animation and grants the reward set in the inspector. On Start, if
 * the game is in its first scene state and the login state is next-day or later, StartAnimation
 * launches a coroutine. Each frame, that coroutine checks whether a fade is running. Once none is,
 * it shows the image and enables its Animator. Set shows the image without starting the animation.
 * SendContents adds rewardNum to fish, stamina or purchasable currency according to the reward
 * category.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ログインボーナスの報酬を制御するクラス
/// </summary>
public class LoginBonusContets : MonoBehaviour {

    /// <summary>アニメーション再生用画像</summary>
    [SerializeField]
    private GameObject animationImage;

    /// <summary>内容</summary>
    [SerializeField]
    private Mission.REWARD_CATEGORY reward;

    /// <summary>数</summary>
    [SerializeField]
    private int rewardNum;

    /// <summary>ループ</summary>
    IEnumerator loop;

	// Use this for initialization
	void Start () {
        // 起動して最初のメイン画面で、前回のログインから日付が変わっていれば演出開始
        if (GameManager.instance.gameScene == GameManager.GameScene.GAMESTATE_FIRST
            && GameManager.instance.loginInfo >= ApplicationData.LOGINSTATE.LOGINSTATE_NEXTDAY)
        {
            StartAnimation();
        }
	}

    /// <summary>
    /// ループ処理
    /// </summary>
    /// <returns></returns>
    IEnumerator Loop()
    {
        while (true)
        {
            yield return null;
            if (FadeManager.instance.IsFade == false)
            {
                //画像を描画し演出再生
                animationImage.SetActive(true);
                animationImage.GetComponent<Animator>().enabled = true;
                // The coroutine stops itself through the stored enumerator, so the image is
                // activated only once. This works because StartAnimation stores the same
                // enumerator it passes to StartCoroutine.
                StopCoroutine(loop);
            }
        }
    }

    /// <summary>
    /// 演出開始
    /// </summary>
    public void StartAnimation()
    {
        loop = Loop();
        StartCoroutine(loop);
    }

    /// <summary>
    /// 報酬タブを演出前に描画するための関数
    /// </summary>
    public void Set()
    {
        //演出前の描画
        animationImage.SetActive(true);
    }

    /// <summary>
    /// 演出終了直後に報酬を付与する関数
    /// </summary>
    public void SendContents()
    {
        switch (reward)
        {
            case Mission.REWARD_CATEGORY.REWARD_FISH:
                PlayerDataManager.instance.AddFish(rewardNum);
                break;
            case Mission.REWARD_CATEGORY.REWARD_HEART:
                StaminaManager.instance.AddStamina(rewardNum);
                break;
            case Mission.REWARD_CATEGORY.REWARD_TICKET:
                PurchasableCurrencyManager.instance.AddCurrency(rewardNum);
                break;
        }
    }
}
