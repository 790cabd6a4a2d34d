// Stand-in for the Adfurikun ad SDK, not the SDK itself: no ad network, so no reward movie is ever prepared
// (onPrepareSuccess is never called) and playing one fails.
using System;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour {
	public Action<string> onPrepareSuccess;
	public Action<string, string> onStartPlaying;
	public Action<string, string> onFinishPlaying;
	public Action<string, string> onFailedPlaying;
	public Action<string, string> onCloseAd;

	public void playMovieReward() {
		if (onFailedPlaying != null) onFailedPlaying("", "");
	}
}
