// Stand-in for the Adfurikun ad SDK, not the SDK itself: there is no ad network here; the banner only keeps a shown flag.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour {
	public bool bannerShown { get; private set; }

	public void showBannerAd(int index) { bannerShown = true; }
	public void hideBannerAd(int index) { bannerShown = false; }
}
