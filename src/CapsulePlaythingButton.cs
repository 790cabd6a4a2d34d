/*
 * A capsule button that carries its rarity. YesButton passes the button to
 * CapsuleManager.ProductEquipment, which reads rarity to pay and draw.
 * EndCapsulePlayshingOpenAnimation opens the normal or rare capsule found by name and then
 * destroys the button.
 */
using UnityEngine;

public class CapsulePlaythingButton : BackButton {

	//ガチャ演出終了フラグ(使用していない)
	private bool isTouchEnd;
	//ガチャボタンのフラグ
	[SerializeField]
	private Capsule.CAPSULE_RARITY _rarity;
	//カプセルのマネージャーを読み込み
	private CapsuleManager capsuleManager;
	//ガチャのフラグの取得
	public Capsule.CAPSULE_RARITY rarity
	{
		get {
			return _rarity;
		}
	}
		
	//scene起動
	private void Start()
	{
		//マネージャー呼び出し
		capsuleManager = GameObject.FindObjectOfType <CapsuleManager>();
	}

	/// <summary>
	/// ガチャの演出を始めるときボタン処理
	/// </summary>
	public void CapsulePlayshingOpenButton()
	{

		//カプセルのアニメーションを呼び出す
		Animator anim = gameObject.GetComponent<Animator>();
		anim.SetBool("Gatya",true);
	}

	/// <summary>
	/// 開演出終了時の初期化演出と
	/// ガチャボタンのカプセルの球体を開く処理のボタン用
	/// </summary>
	public void EndCapsulePlayshingOpenAnimation()
	{
		// isRareCapsuleToy is set by ProductEquipment for rare draws.
		string str;
		//レアflagを持ってきて
		if (capsuleManager.isRareCapsuleToy) {
			str = "CapsuleRare";
		} else {
			str = "CapsuleNormal";
		}
		//探す
		GameObject capsule = GameObject.Find (str);
		Animator anim = capsule.GetComponent<Animator>();
		anim.SetBool ("isOpen", true);

		Destroy (gameObject);
	}

	public void CapsuleManagerDestroy()
	{
		//フェード中の場合
		if ( FadeManager.instance.IsFade ){
			return;
		}

		Destroy (capsuleManager.gameObject);
	}

	public void YesButton()
	{
		capsuleManager.ProductEquipment (this);
	}

	public void BackButton()
	{

		Destroy (gameObject);
	}

	public override void PushButton()
	{
		Destroy (gameObject);
	}
}
