/*
 * Keeps one persistent ad controller that shows or hides a banner and plays interstitial and
 * reward videos through three serialized utility components. The first instance survives scene
 * loads and later copies destroy themselves. Start hooks the private callbacks into both video
 * utilities. Those callbacks keep isInterstitialReady and isRewardReady up to date. PlayInGame
 * counts plays in a cycle of three.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AdfurikunのAd関連の管理クラス
/// </summary>
public class AdfurikunManager : MonoBehaviour {

	[SerializeField]
	private AdfurikunUtility adfurikun = null;
	[SerializeField]
	private AdfurikunMovieInterstitialUtility adfurikunMovieInterstitial = null;
	[SerializeField]
	private AdfurikunMovieRewardUtility adfurikunMovieReward = null;
	[HideInInspector]
	public int PlayInGame;
	[HideInInspector]
	public bool isShowBanner;

	//  動画インタースティシャルが受け取れる状態か
	[HideInInspector]
	public bool isInterstitialReady;
	//リワードビデオが受け取れる状態か
	[HideInInspector]
	public bool isRewardReady;

	/// <summary>
	/// Set only by the first Awake; every caller reaches the ad utilities through this one object.
	/// </summary>
	private static AdfurikunManager _instance = null;

	public static AdfurikunManager instance {
		get { return _instance; }
	}

	/// <summary>
	/// The first instance keeps itself and survives scene changes, so its callbacks and flags carry
	/// across scenes; any later copy destroys its own GameObject.
	/// </summary>
	void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	void Start () {
		SetUp ();
	}
		
	/// <summary>
	/// The banner is hidden before any delegates are assigned. From here on, the readiness flags
	/// change only through the callbacks wired below.
	/// </summary>
	void SetUp() {
		
		ShowBannerAd (false);

		adfurikunMovieInterstitial.onPrepareSuccess = onPrepareSuccess;
		adfurikunMovieInterstitial.onStartPlaying = onStartPlaying;
		adfurikunMovieInterstitial.onFinishPlaying = onFinishPlaying;
		adfurikunMovieInterstitial.onFailedPlaying = onFailedPlaying;
		adfurikunMovieInterstitial.onCloseAd = onCloseAd;


		adfurikunMovieReward.onPrepareSuccess = RewardAdoonPrepareSuccess;
		adfurikunMovieReward.onStartPlaying = RewardAdonStartPlaying;
		adfurikunMovieReward.onFinishPlaying = RewardAdonFinishedPlaying;
		adfurikunMovieReward.onFailedPlaying = RewardAdonFailedPlaying;
		adfurikunMovieReward.onCloseAd = RewardAdonAdClose;
	}
		
	/// <summary>
	/// Only the kept instance hides the banner; a duplicate destroyed in Awake leaves it as it is.
	/// </summary>
	void OnDestroy () {
		if (_instance == this) {
			// The banner is hidden only when the kept instance goes away, so a duplicate destroyed
			// in Awake does not remove the live banner.
			ShowBannerAd (false);
		}
	}


	/// <summary>
	/// バナー広告の表示
	/// </summary>
	/// <param name="ShowBanner">If set to <c>true</c> show banner.</param>
	public void ShowBannerAd(bool ShowBanner) {
		if (ShowBanner) {
			adfurikun.showBannerAd (0);
			// isShowBanner records the last request made here, not whether the ad network actually
			// displayed anything.
			isShowBanner = true;
		} else {
			adfurikun.hideBannerAd (0);
			isShowBanner = false;
		}
	}

	/// <summary>
	///	インタースティシャル動画の表示
	/// </summary>
	public void ShowMovieInterstitialAd(){
			adfurikunMovieInterstitial.playMovieInterstitial();
	}


	#region 	インタースティシャル広告のコールバック

	/// <summary>
	/// The interstitial becomes ready when the utility reports a prepared video.
	/// </summary>
	private void onPrepareSuccess(string appId) { isInterstitialReady = true; }

	/// <summary>
	/// Ready is cleared as soon as playback starts, so it turns true again only after the next
	/// prepare callback.
	/// </summary>
	private void onStartPlaying(string appId, string adnetworkKey) { isInterstitialReady = false; }

	private void onFinishPlaying(string appId, string adnetworkKey) {}

	private void onFailedPlaying(string appId, string adnetworkKey) {}

	private void onCloseAd(string appId, string adnetworkKey) {}

	#endregion

	/// <summary>
	///　リワード動画の表示
	/// </summary>
	public void ShowadfurikunMovieRewardAd(){

		adfurikunMovieReward.playMovieReward ();
	}


	#region 	リワードビデオのコールバック

	/// <summary>
	/// Reward readiness follows the same pattern: true on prepare, false when playback starts.
	/// </summary>
	private void RewardAdoonPrepareSuccess(string appId) { isRewardReady = true; }

	private void RewardAdonStartPlaying(string appId, string adnetworkKey) { isRewardReady = false; }

	private void RewardAdonFinishedPlaying(string appId, string adnetworkKey) {}

	private void RewardAdonFailedPlaying(string appId, string adnetworkKey) {}

	private void RewardAdonAdClose(string appId, string adnetworkKey) {}

	#endregion

	//アプリ起動後のプレイ回数を3周期で数えている
	public int InGameplay(){
		// Increments and wraps modulo 3. From 0 the calls return 1, 2, 0, 1, ..., so every third
		// call returns 0.
		PlayInGame++;
		PlayInGame %= 3;
		return PlayInGame;
	}


}
