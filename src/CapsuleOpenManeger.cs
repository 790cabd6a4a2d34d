/*
 * Drives the capsule result scene. Start copies the drawn toy from CapsuleManager, lays out its
 * image by size, chooses animation flags from rarity and fills the cat panel when the toy has a
 * cat. Loop, a coroutine that never ends, animates the lever arrow and starts the capsule
 * animation on the first downward flick. Once CapsuleEffect has set GatyaEnd, a click returns to
 * the capsule scene. The Normal, Rare and SRare flags chosen in RarityCheck feed the animator in
 * CheckGatyaflag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CapsuleOpenManeger : MonoBehaviour {

	[HideInInspector]
	public ToyData GetPlaythingData;

	//遊具名
	[SerializeField]
	public Text PlaythingResultName;
	//遊具名の下の白背景(遊具名が長かったら展開用)
	[SerializeField]
	public GameObject PlaythingNameBG;
	//遊具の画像
	[SerializeField]
	public Image PlaythingResultImage;
	//遊具のレアリティ画像
	[SerializeField]
	public Image RarityStarResultImage;
	//遊具のレアリティ
	[SerializeField]protected Sprite[] RarityStar;
	//かかわりネコのフラグ
	private bool AssociatedNeko;
	//かかわりねこVImage群
	[SerializeField]
	public GameObject NekoDetails;
	//かかわりネコ画像
	[SerializeField]
	public Image NekoResulImage;
	//かかわりネコ名
	[SerializeField]
	public Text NekoResultName;
	//ネコのステータスのテキスト類
	[SerializeField]
	public Text Speedtext;
	[SerializeField]
	public Text Staminatext;
	[SerializeField]
	public Text Charismatext;
	[SerializeField]
	public Text LeaderSkill;
	[SerializeField]
	public Text LeaderText;
	//ラッキーまたは親密ネコレベルアップの文字画像
	[SerializeField]
	private GameObject LuckText;
	//その画像群
	[SerializeField]
	private Sprite[] Luckimage;
	//カプセルの種類用チェックなど
	private bool Gatya;
	private bool Normal;
	private bool Rare;
	private bool SRare;
	//ガチャの演出終了時のマウスクリック判定
	[HideInInspector]
	public bool GatyaEnd;
	//先にカプセルマネージャーから 使われている遊具情報 を持ってくる用
	private CapsuleManager capsuleManager;
	//カプセルの球体
	[SerializeField]
	private Animator CapseleAnime;
	//レバー部
	[SerializeField]
	private GameObject SetCanvas;
	//カプセル転換用
	[SerializeField]
	private Image LeverArrow;
	//転換用時間
	private float arrowtime;

	private IEnumerator loop;

	// Use this for initialization
	void Start () {
		//マネージャーから遊具データを取得
		capsuleManager = GameObject.Find ("CapsuleManager").GetComponent<CapsuleManager> ();

		// CapsuleManager persists from the previous scene, so plaything still holds the result of
		// ProductEquipment.
		GetPlaythingData = capsuleManager.plaything;
		//遊具データから名前画像サイズ名前画像を取得
		PlaythingResultName.text = (GetPlaythingData.toyName).ToString ();
		PlaythingResultImage.sprite = GetPlaythingData.GetToySprite();
		//遊具サイズ毎のやつ
		SizeCheck (GetPlaythingData);
		//遊具レアリティチェック
		RarityCheck (GetPlaythingData);
		//カプセル転換用
		arrowtime = 0;
		//ネコの縁の結びつき処理を先にすませておく
		if (AssociatedNeko) {
			// AssociatedNeko is set by RarityCheck just above, so the order of these calls
			// matters.
			Associated ();
		}
		loop = Loop ();
		StartCoroutine (loop);
	}

	public IEnumerator Loop()
	{
		while (true) {
			yield return null;
			//フリック処理
			//レバーカプセル部
			if (arrowtime == 1) {
				// The fill rises from 0 to 1 over 1.5 seconds, is clamped to exactly 1 and is
				// reset on the next frame, so the arrow keeps cycling; the equality test depends
				// on that clamp.
				arrowtime = 0;
			}
			arrowtime += Time.deltaTime / 1.5f;
			if (arrowtime > 1) {
				arrowtime = 1;
			}
			//40フリお
			LeverArrow.fillAmount = arrowtime;
			TouchManager.instance.Flick ();
			if (TouchManager.instance.Direction == "down") {
				//Flickフラグ
				if (!Gatya) {
					// Only the first downward flick starts the draw; later ones are consumed and
					// ignored because Gatya stays true.
					Gatya = true;
				AudioManager.instance.Stop ("02_gacha_wait");
				AudioManager.instance.PlayBGM ("08_gacha_start", true);

				CheckGatyaflag ();
					SetCanvas.SetActive (false);
				}
				// Direction is cleared so one flick is not read again on the next frame.
				TouchManager.instance.Direction = string.Empty;
			}

			//演出を抜ける処理
			if (GatyaEnd && Input.GetMouseButtonDown (0)) {
				AudioManager.instance.Stop ("03_gacha_result");
				AudioManager.instance.PlayBGM ("01_home", true);
				//チュートリアルだったら遷移先変更
				if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_12) {
					// The tutorial stage was moved to TUTORIAL_12 by CapsuleManager when this draw
					// was made.
					GameManager.instance.ChangeScene ("TutorialPlaythingCapsule");
				} else {
					GameManager.instance.ChangeScene ("PlaythingCapsule");
				}
				FadeManager.instance.BlackFadeStart (1.5f, Fade.FADE_TYPE.FADE_IN);
			}
		}
	}

	//サイズに合わせた遊具画像の調整
	private void SizeCheck(ToyData data)
	{
		// Sizes other than S, M and L leave the scene layout unchanged; larger toys get a bigger
		// image, and the name background moves right and up.
		switch (data.toySize) {
		case ToyData.Size.SIZE_S:
			PlaythingResultImage.GetComponent<RectTransform>().localPosition = new Vector3 (0f, 0f, 0f);
			PlaythingResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2 (80f, 80f);
			PlaythingNameBG.GetComponent<RectTransform> ().localPosition = new Vector3 (175f, 70f, 0f);
			break;
		case ToyData.Size.SIZE_M:
			PlaythingResultImage.GetComponent<RectTransform>().localPosition = new Vector3 (0f, 0f, 0f);
			PlaythingResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2 (120f, 120f);
			PlaythingNameBG.GetComponent<RectTransform> ().localPosition = new Vector3 (185f, 80f, 0f);
			break;
		case ToyData.Size.SIZE_L:
			PlaythingResultImage.GetComponent<RectTransform>().localPosition = new Vector3 (0f, 28f, 0f);
			PlaythingResultImage.GetComponent<RectTransform>().sizeDelta = new Vector2 (200f, 200f);
			PlaythingNameBG.GetComponent<RectTransform> ().localPosition = new Vector3 (236f, 96f, 0f);
			break;
		}
	}

	//遊具のレアリティ確認とかかわりネコ調整
	private void RarityCheck(ToyData data)
	{
		// Rarities one and two set no animation flag of their own; Normal is set only when the toy
		// has a cat, so a plain low-rarity toy sets only Gatya in CheckGatyaflag.
		switch (data.rarity) {
		//かかわりネコオフ
		case NPlaything.RARITY.RARITY_ONE:
			AssociatedNeko = false;
			NekoDetails.SetActive (false);
			//nekoが　ある　かどうか
			if (GetPlaythingData.nekoDatacs != null) {
				//あるならNormal処理
				Normal = true;
			}
			break;
		case NPlaything.RARITY.RARITY_TWO:
			AssociatedNeko = false;
			NekoDetails.SetActive (false);
			//かかわりネコ　なし
			if (GetPlaythingData.nekoDatacs != null) {
				Normal = true;
			}
			break;
		case NPlaything.RARITY.RARITY_THREE:
		case NPlaything.RARITY.RARITY_FOUR:
			Rare = true;
			break;
		case NPlaything.RARITY.RARITY_FIVE:
			Rare = true;
			SRare = true;
			break;

		}

		//ネコがある状態
		if (GetPlaythingData.nekoDatacs != null) {
			//詳細ネコ　アクティブ
			AssociatedNeko = true;
			// This runs after the switch, so a cat re-enables the details panel and AssociatedNeko
			// even for rarities one and two.
			NekoDetails.SetActive (true);
		}

		// RarityStar is indexed by the rarity's enum value, so it needs a sprite at each such
		// position.
		RarityStarResultImage.sprite = RarityStar [(int)data.rarity];
	}

	//かかわりネコの結びつきスキルを調整
	private void Associated()
	{
		//かかわりネコ画像取得
		NekoResulImage.sprite = GetPlaythingData.nekoDatacs.GetGatyaImage();
		//ネコ名取得
		NekoResultName.text = (GetPlaythingData.nekoDatacs.nekoName).ToString();
		// Associated is only called when nekoDatacs is non-null, which these reads rely on.
		Speedtext.text = "はやさ " + GetPlaythingData.nekoDatacs.getSpeed();
		Staminatext.text = "スタミナ " + GetPlaythingData.nekoDatacs.getStamina();
		Charismatext.text = "カリスマ " + GetPlaythingData.nekoDatacs.getCharisma();
		LeaderSkill.text = "うちねこスキル:" + GetPlaythingData.nekoDatacs.nekoSkillData.skillName;
		LeaderText.text = "説明:" + GetPlaythingData.nekoDatacs.nekoSkillData.skillIndex;
		//カプセルマネージャーから結びつきを確認
		switch (capsuleManager.isLuckup) {
		// isLuckup comes from ProductEquipment: NEW shows sprite 1 in a 70 by 35 box, LUCKUP shows
		// sprite 0 in a 270 by 35 box, and NONE hides the text.
		case Capsule.LUCKUP.NONE:
			LuckText.SetActive (false);
			break;
		case Capsule.LUCKUP.NEW:
			LuckText.SetActive (true);
			LuckText.GetComponent<Image> ().sprite = Luckimage [1];
			LuckText.transform.GetComponent<RectTransform> ().sizeDelta=new Vector2(70f,35f);
			break;
		case Capsule.LUCKUP.LUCKUP:
			LuckText.SetActive (true);
			LuckText.GetComponent<Image> ().sprite = Luckimage [0];
			LuckText.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (270f, 35f);
			break;
		}
	}

	//Anime?用に調整するもの
	public void CheckGatyaflag()
	{
		//フリックフラグ状態
		if (Gatya) {
			//全体的に初期化
			CapseleAnime.SetBool ("Normal", false);
			CapseleAnime.SetBool ("Rare", false);
			CapseleAnime.SetBool ("SRare", false);
			// Gatya is always set, and for a rarity-five toy both Rare and SRare are set.
			CapseleAnime.SetBool ("Gatya", true);
			//ノーマルアニメーション
			if (Normal) {
				CapseleAnime.SetBool ("Normal", true);
			}
			//レアアニメーション
			if (Rare) {
				CapseleAnime.SetBool ("Rare", true);
				//SレアならSレアを起動
				if (SRare) {
					CapseleAnime.SetBool ("SRare", true);
				}
			}
			//初期化
			Rare = false;
			SRare = false;
		}
	}
}
