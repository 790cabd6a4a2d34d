/*
 * Plays the staged reveal of a capsule result: a flare grows, then the item and rarity images
 * appear, then the get text, the item name and, when a cat frame is shown, the luck text and cat
 * details scale in. Start zeroes or shrinks each element and starts Loop, a coroutine that never
 * exits and advances one step per frame. Each stage begins only once the previous one has been
 * clamped to a scale of exactly 1, which the equality checks test. The last stage sets GatyaEnd on
 * the CapsuleOpenManeger found by object name, letting a click leave the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CapsuleEffect : MonoBehaviour {

	//ゲットのテキスト
	[SerializeField] private GameObject GetText;
	//もらったアイテム
	[SerializeField] private GameObject PlaythingImage;
	//もらったアイテムのレアリティ
	[SerializeField] private GameObject RarityImage;
	//もらったアイテムの名前
	[SerializeField] private GameObject PlaythingName;
	//かかわりネコのフレーム
	[SerializeField] private GameObject NekoActive;
	//かかわりネコの詳細ネコ
	[SerializeField] private GameObject NekoDetails;
	//光
	[SerializeField] private GameObject Flare;
	//ラッキー？親密ネコレベルアップ？のフラグ
	[SerializeField] private GameObject LuckText;
	//判定用の空フラグ
	private bool LuckFlag;
	//更新用コルーチン
	private IEnumerator loop;


	//更行開始
	private void Start()
	{
		//ゲットテキストを更新につれて更行してくためのUnityinspector上の要素を取得して調整
		GetText.transform.localScale = new Vector3 (0, 0, 0);
		//フレアを更新につれて更行してくためのUnityinspector上の要素を取得して調整
		Flare.transform.localScale = new Vector3 (0, 0, 0);
		//親密ネコレベルアップの文字画像・椅子がつていたらラッキーの文字画像を更新につれて更行してくためのUnityinspector上の要素を取得して調整
		LuckText.transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
		//アイテム画像・アイテムのレアリティ画像を更新につれて更行してくためのUnityinspector上の要素を取得して調整
		PlaythingImage.SetActive (false);
		RarityImage.SetActive (false);
		//ネコの結びつきフレームが入っている場合の処理
		LuckFlag = LuckText.activeSelf;
		LuckText.SetActive (false);
		//アイテムの名前を更新につれて更行してくためのUnityinspector上の要素を取得して調整
		PlaythingName.transform.localScale = new Vector3 (0, 1, 1);
		//ネコが結びついている場合、詳細ネコの表示をする
		if (NekoActive.activeSelf) {
			NekoDetails.transform.localScale = new Vector3 (0, 1, 1);
		}
		loop = Loop ();
		StartCoroutine (loop);
	}

	//ガチャ結果表示までのループ
	public IEnumerator Loop()
	{

		while (true) {
			yield return null;
			//フレア更行
			if (Flare.transform.localScale.x < 1.0f) {
				// At 12 per second the flare reaches full size after about 1/12 s of frames; the
				// final overshoot is cut back to 1 below.
				float rotateSpeed = 12;
				Vector3 localScale = new Vector3 (
					                     Time.deltaTime * rotateSpeed,
					                     Time.deltaTime * rotateSpeed,
					                     Time.deltaTime * rotateSpeed
				                     );
				Flare.transform.localScale += localScale;
			}

			//フレア更行完了
			if (Flare.transform.localScale.x >= 1.0f) {
				Vector3 now = new Vector3 (1.0f, 1.0f, 1.0f);
				Flare.transform.localScale = now;
				PlaythingImage.SetActive (true);
				RarityImage.SetActive (true);
			}

			// Exact float equality holds only because the branch above assigns 1.0f outright.
			if (Flare.transform.localScale.x == 1) {
				//ゲットテキスト更行
				if (GetText.transform.localScale.x < 1.0f) {
					Vector3 localScale = new Vector3 (
						                     Time.deltaTime * 5.0f,
						                     Time.deltaTime * 5.0f,
						                     Time.deltaTime * 5.0f
					                     );
					GetText.transform.localScale += localScale;
				}

				//ゲットテキスト更行完了
				if (GetText.transform.localScale.x >= 1.0f) {
					Vector3 now = new Vector3 (1.0f, 1.0f, 1.0f);
					GetText.transform.localScale = now;
				}


				if (GetText.transform.localScale.x == 1) {
					//名前更行
					if (PlaythingName.transform.localScale.x < 1.0f) {
						// The name grows only along x, from the 0 set in Start, so it unrolls
						// sideways over about 0.2 s.
						Vector3 localScale = new Vector3 (
							                     Time.deltaTime * 5.0f,
							                     0, 0
						                     );
						PlaythingName.transform.localScale += localScale;
					}

					//名前更行完了
					if (PlaythingName.transform.localScale.x >= 1.0f) {
						Vector3 now = new Vector3 (1.0f, 1.0f, 1.0f);
						PlaythingName.transform.localScale = now;
						// Without a cat frame the reveal ends with the name; with one, GatyaEnd
						// waits for the cat details below.
						if (!NekoActive.activeSelf) {
							CapsuleOpenManeger scr = GameObject.Find ("CapsuleOpenManeger").GetComponent<CapsuleOpenManeger> ();
							scr.GatyaEnd = true;
						}
					}

					//結びつきフレームとり出し後
					if (NekoActive.activeSelf) {
						//結びつきフレームが表示されたらネコの蘇生画像と名前更みなどの表を更行し始める
						if (PlaythingName.transform.localScale.x > 0.5) {
							// Runs every frame once the name is past half width, so the cat stage
							// overlaps the end of the name stage.
							LuckText.SetActive (LuckFlag);

							if (LuckText.activeSelf) {
								if (LuckText.transform.localScale.x < 1.0f) {
									// Only x grows from the 0.2 set in Start; y and z stay at 0.2
									// until the clamp below sets all three to 1.
									Vector3 localScale = new Vector3 (
										                     Time.deltaTime * 5.0f,
										                     0, 0
									                     );
									LuckText.transform.localScale += localScale;
								}
								if (LuckText.transform.localScale.x >= 1.0f) {
									Vector3 now = new Vector3 (1.0f, 1.0f, 1.0f);
									LuckText.transform.localScale = now;
								}
							}

							if (NekoDetails.transform.localScale.x < 1.0f) {
								Vector3 localScale = new Vector3 (
									                     Time.deltaTime * 5.0f,
									                     0, 0
								                     );
								NekoDetails.transform.localScale += localScale;
							}

							if (NekoDetails.transform.localScale.x >= 1.0f) {
								Vector3 now = new Vector3 (1.0f, 1.0f, 1.0f);
								NekoDetails.transform.localScale = now;
								// This Find and flag write repeat on every frame after the details
								// reach full size.
								CapsuleOpenManeger scr = GameObject.Find ("CapsuleOpenManeger").GetComponent<CapsuleOpenManeger> ();
								scr.GatyaEnd = true;
							}
						}
					}
				}
			}
		}
	}


}
