using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンドを管理する
/// </summary>
public class AudioManager : MonoBehaviour {

	[SerializeField]
	private bool isDebug;

	public const string ALL_BGM_VOLUME_KEY = "AllBGMVolumeKey";
	public const string ALL_SE_VOLUME_KEY = "AllSEVolumeKey";

	//BGMのリスト
	Dictionary<string, AudioSource> audioDicBGM;
	//SEのリスト
	Dictionary<string, AudioSource> audioDicSE;

	Dictionary<string,AudioSource> audioDicAll;
	//  音量の更新をしているかどうか
	[System.NonSerialized]
	public bool executeUpdate;

	//シングルトンの定義
	private static AudioManager _instance = null;

	//インスタンスを格納
	public static AudioManager instance{
		get{ return _instance; }
	}

	/// <summary>
	///  BGMの全体の音量
	/// </summary>
	public float allBGMVolume {
		get { return PlayerPrefs.GetFloat(ALL_BGM_VOLUME_KEY, 1.0f); }
		set { SetAllBGMVolume(value, true); }
	}
	/// <summary>
	///  SEの全体の音量
	/// </summary>
	private float allSEVolume {
		get { return PlayerPrefs.GetFloat(ALL_SE_VOLUME_KEY, 1.0f); }
		set { SetAllSEVolume(value, true); }
	}


	//起動時に登録
	void Awake() {
		//instanceがnullの時
		if (_instance == null) {
			_instance = this;

			DontDestroyOnLoad (gameObject);

			audioDicBGM = new Dictionary<string, AudioSource>();
			audioDicSE = new Dictionary<string, AudioSource>();
			audioDicAll = new Dictionary<string, AudioSource>();

			//BGM用のTransform取得
			Transform bgmsRoot = transform.Find("BGM");
			//nullじゃないときは
			if(bgmsRoot != null) {
				//子要素の数分回す
				for(int i = 0; i < bgmsRoot.childCount; i ++) {
					//AudioSourceコンポーネントを取得
					AudioSource bgm = bgmsRoot.GetChild(i).GetComponent<AudioSource>();
					// Each child needs an AudioSource with a clip, and clip names must be unique
					// across BGM and SE, or Add throws.
					audioDicBGM.Add (bgm.clip.name, bgm);
					audioDicAll.Add (bgm.clip.name, bgm);
					//止める
					Stop(bgm.clip.name);
				}
			}

			//SE用のTransform取得
			Transform sesRoot = transform.Find("SE");
			//nullじゃなかったら
			if(sesRoot != null) {
				//子要素を回す
				for(int i = 0; i < sesRoot.childCount; i ++) {
					//AudioSourceコンポーネントを取得
					AudioSource se = sesRoot.GetChild(i).GetComponent<AudioSource>();
					audioDicSE.Add (se.clip.name, se);
					audioDicAll.Add (se.clip.name, se);
					//止める
					Stop(se.clip.name);
				}
			}


			// Routing through the property setters pushes the saved volumes onto every source and
			// writes them back to PlayerPrefs.
			allBGMVolume = PlayerPrefs.GetFloat(ALL_BGM_VOLUME_KEY,1.0f);
			allSEVolume = PlayerPrefs.GetFloat(ALL_SE_VOLUME_KEY,1.0f);
		} else {
			//すでに作られていたら消す
			Destroy(gameObject);
		}

		// Set on the kept instance on every Awake, a duplicate's included, so its next LateUpdate
		// reapplies the saved volumes.
		_instance.executeUpdate = true;
	}
	/// <summary>
	/// SEを流す
	/// </summary>
	/// <param name="name">流したいSEを指定してください</param>
	public void PlaySE(string name,bool isLoop = false) {
		//指定した要素を取得
		AudioSource se;
		audioDicSE.TryGetValue (name, out se);

		//値が取得できていなかったら処理を抜ける
		if(se == null) {
			Debug.LogError(name + "はありません");
			return;
		}

		//ループ指定で使われたら設定
		se.loop = isLoop;
		//再生
		se.PlayOneShot(se.clip,1f);
	}

	/// <summary>
	/// BGMを流す
	/// </summary>
	/// <param name="name">流したいBGMを指定してください</param>
	public void PlayBGM(string name, bool isLoop) {

		//指定した要素を取得
		AudioSource bgm;
		audioDicBGM.TryGetValue (name, out bgm);

		//値が取得できていなかったら処理を抜ける
		if(bgm == null) {
			Debug.LogError(name + "はありません");
			return;
		}

		//ループ指定で使われたら設定
		bgm.loop = isLoop;
		//再生
		bgm.Play();
	}
	/// <summary>
	/// BGM流しているかどうか
	/// </summary>
	/// <returns>流しているかどうか</returns>
	/// <param name="name">BGMの種類</param>
	public bool IsPlayingBGM(string name) {

		bool isPlaying = false;

		//指定した要素を取得
		AudioSource bgm;
		audioDicBGM.TryGetValue (name, out bgm);

		//値が取得できていなかったら処理を抜ける
		if(bgm == null) {
			Debug.LogError(name + "はありません");
			return false;
		}

		//再生していればTrue
		isPlaying = bgm.isPlaying;

		return isPlaying;
	}
	/// <summary>
	/// 停止
	/// </summary>
	public void Stop(string name) {
		audioDicAll [name].Stop ();
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	public void Stop(string clipName,float fadeTime) {
		// The fade runs from the current volume to 0, and the source gets its volume back after it
		// stops.
		StartCoroutine(FadeOutSound(audioDicAll[clipName] , fadeTime));
	}

	/// <summary>
	/// 徐々に音を小さくする
	/// </summary>
	/// <returns>The FadeOutSound.</returns>
	/// <param name="source">サウンド</param>
	/// <param name="fadeTime">フェード時間</param>
	IEnumerator FadeOutSound(AudioSource source , float fadeTime ) {
		float time = 0.0f;
		float startVolume = source.volume;

		// With fadeTime 0 the loop runs once at time 0, and 0/0 gives NaN inside Lerp.
		while (time <= fadeTime) {
			float volume = Mathf.Lerp (startVolume, 0.0f, time / fadeTime);

			source.volume = volume;
			time += Time.deltaTime;

			yield return null;
		}

		source.Stop ();
		source.volume = startVolume;
	}
	/// <summary>
	/// SEの音量を総合的に下げる
	/// </summary>
	/// <param name="volume">音量</param>
	/// <param name="isSave">保存するかどうか</param>
	public void SetAllSEVolume(float volume , bool isSave=true) {

		foreach (AudioSource se in audioDicSE.Values) {
			se.volume = volume;
		}
		if (isSave) {
			PlayerPrefs.SetFloat (ALL_SE_VOLUME_KEY, volume);
			PlayerPrefs.Save ();
		}

	}

	/// <summary>
	/// BGMの音量を総合的に下げる
	/// </summary>
	/// <param name="volume">音量</param>
	/// <param name="isSave">保存するかどうか</param>
	public void SetAllBGMVolume( float volume,bool isSave=true) {

		foreach (AudioSource bgm in audioDicBGM.Values) {
			bgm.volume = volume;
		}
		if (isSave) {
			PlayerPrefs.SetFloat (ALL_BGM_VOLUME_KEY, volume);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Runs only once per request, after all Updates; in debug mode it saves zero volumes for both
	/// groups.
	/// </summary>
	void LateUpdate(){
		if (executeUpdate) {
			if (isDebug) {
				allSEVolume = 0.0f;
				allBGMVolume = 0.0f;
			}
			SetAllBGMVolume (allBGMVolume);
			SetAllSEVolume (allSEVolume);
            executeUpdate = false;
		}
	}
    // 鳴き声[data : なきごえデータ] ＜＜
    public void NekoSoundPlay(NekoData dat)
    {
        PlaySE(dat.nekoSoundKey);
    }
    // ＞＞ 鳴き声[data : なきごえデータ] 
}
