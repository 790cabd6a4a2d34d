/*
 * Runs a capsule draw from button press to result scene and keeps the result for the next scene to
 * read. ProductEquipment checks that the chosen capsule kind still has a toy below max level,
 * pays, then calls CapsuleSelect, which picks a rarity index by weight and lets CapsuleData pick a
 * toy, redrawing until the toy can still level up. It then updates toy and cat counts, sets
 * plaything and isLuckup, decrements the saved count for the chosen rarity and switches scene.
 * CapsuleSelect leaves personalTable and selectTableNumber behind for UpdatePersonalCapsuleTable
 * and IsAllGetHiRariryTable to read.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// カプセルボタン，データを保持するクラス
/// </summary>
public class CapsuleManager : MonoBehaviour {

	//カプセルのデータ
	[SerializeField] private CapsuleData[] capsuleData;
	//遊具のデータ
	private ToyData playthingData;
	//レアリティごとのとる金額
	[SerializeField] [Space(5)]
	private int[] CapsulePlaythingPrice;

	//GachaText
	[SerializeField] [Space(5)]
	private Text[] normalCapsuleToyText;
	[SerializeField]
	private Text[] rareCapsuleToyText;

	public static CapsuleManager instance
	{
		get {
			return _instance;
		}
	}
		
	private static CapsuleManager _instance = null;

	//結果
	[HideInInspector]
	public ToyData plaything;
	//結果のラック
	[HideInInspector]
	public Capsule.LUCKUP isLuckup;
	//表示するのがRareかどうか
	public bool isRareCapsuleToy;
	//個人ガチャテーブル
	private int[] personalTable;

	//選ばれたリストナンバー
	private int selectTableNumber;

	private string prevCapsuleRabel = string.Empty;


	private const string PREV_CAPSULE_KEY = "prevCapsuleRabel";

	//ノーマルカプセルの登録された玩具が全て初期使用かどうか調べるためのFlag
	private bool isFullNormalCapsule;
	//レアカプセルの登録された玩具が全て初期使用かどうか調べるためのFlag
	private bool isFullRareCapsule;

	/// <summary>
	/// Prices are indexed by the CAPSULE_RARITY value, so CapsulePlaythingPrice needs entries at
	/// the NOMAL and RARE positions.
	/// </summary>
	public int normalCapcelPlaythingPrice	
	{
		get {
			return CapsulePlaythingPrice [(int)Capsule.CAPSULE_RARITY.NOMAL];
		}
	}

	public int rareCapcelPlaythingPrice
	{
		get {
			return CapsulePlaythingPrice [(int)Capsule.CAPSULE_RARITY.RARE];
		}
	}

	void Awake(){
		// The scene's price texts are filled on every visit, before a second copy destroys itself.
		// Assumes rareCapsuleToyText is at least as long as normalCapsuleToyText, with price 0
		// shown as normal and price 1 as rare.
		for (int i = 0; i < normalCapsuleToyText.Length; i++) {
			normalCapsuleToyText [i].text = string.Empty + CapsulePlaythingPrice [0];
			rareCapsuleToyText [i].text = string.Empty + CapsulePlaythingPrice [1];
		}

		//シーンをまたいでも削除しないパッケージの作成
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad (gameObject);
	}
		

	private void Start()
	{
		CheckCanPlayNormalCapsule ();
		CheckCanPlayRareCapsule ();
	}


	//全出し切ったかどうか
	private void CheckCanPlayNormalCapsule()
	{
		CapsuleData dat = capsuleData [(int)Capsule.CAPSULE_RARITY.NOMAL];
		// Walks one table per rarity weight; the first table with a toy below max level ends the
		// check with the flag left as it was.
		for (int i = 0; i < dat.rareProbability.Length; i++) 
		{
			CapsuleDataTable table = dat.GetCapsuleDataTable (i);
			if (!table.isFullRarityTable ()) 
			{
				Debug.Log ("NormalCapsule is not Max");
				return;
			}

		}
		Debug.Log ("NormalCapsule is All Max");

		isFullNormalCapsule = true;
	}

	//全出し切ったかどうか
	private void CheckCanPlayRareCapsule()
	{
		CapsuleData dat = capsuleData [(int)Capsule.CAPSULE_RARITY.RARE];
		for (int i = 0; i < dat.rareProbability.Length; i++) {
			CapsuleDataTable table = dat.GetCapsuleDataTable (i);
			if (!table.isFullRarityTable ()) {
				Debug.Log ("RareCapsule is not Max");
				return;
			}

		}
		Debug.Log ("RareCapsule is All Max");
		isFullRareCapsule = true;
	}

	//個人テーブクリエイト
	private int[] CreatePersonalCapsuleTable(CapsuleData dat)
	{
		int[] capTable = new int[dat.rareProbability.Length];

		for (int cnt = 0; cnt < capTable.Length; cnt++) 
		{
			// Casting truncates, so percentages of 60.5, 30 and 9.5 become 60, 30 and 9, and the
			// total is 99 rather than 100.
			capTable [cnt] = (int)dat.GetProbablyValue (cnt);
			Debug.Log ("レアリティ配列" + cnt + "には" + capTable [cnt] + "コ入っています");
		}

		return capTable;
	}

	//個人テーブルを更新
	private void UpdatePersonalCapsuleTable(CapsuleData dat, int[] personalTable, int index)
	{
		//セーブ
		SaveData.instance.SaveInt (dat.GetPersonalTableKey (index), personalTable [index] -= 1, false);

		// personalTable[index] was decremented in place inside the SaveInt argument above, so this
		// log and the caller's array already show the new count, for example 59 after 60.
		Debug.Log ("レアリティ配列" + index + "に" + personalTable [index] + "コ入れます");
		SaveData.instance.Save ();
	}

	//個人テーブルを初期化
	private int[] InitializePersonalCapsuleTable(CapsuleData dat)
	{
		Debug.Log ("個人ガチャテーブルを初期化します");
		//個人テーブルを作成
		int[] capTable = new int[dat.rareProbability.Length];
		//レアリティ左と同じ長さの配列を作って、初期値を代入
		for (int cnt = 0; cnt < capTable.Length; cnt++) 
		{
			capTable [cnt] = (int)dat.GetProbablyValue (cnt);
			Debug.Log ("レアリティ配列" + cnt + "には" + capTable [cnt] + "コ入っています");
		}
		return capTable;
	}

	/// <summary>
	/// 引数のDataに設定されているレアテーブルがすべて取得済みかを返す
	/// </summary>
	/// <returns><c>true</c> if is all get hi rariryTable  dat is the specified ; otherwise, <c>false</c>.</returns>
	/// <param name="dat">Dat.</param>
	private bool IsAllGetHiRariryTable(CapsuleData dat)
	{
		//入れていなかったら先に進む必要なし
		if (dat.resetFlagIndex.Length == 0) {
			// An empty resetFlagIndex counts as not all obtained.
			return false;
		}

		// Reads personalTable, so CapsuleSelect must have run first.
		for (int i = 0; i < dat.resetFlagIndex.Length; i++) {
			//値が入っていなかったら先に進む必要なし
			if (personalTable.Length <= dat.resetFlagIndex[i]) {
				// Indexes beyond personalTable are skipped, so if every index is out of range the
				// method returns true.
				continue;
			}

			if (personalTable [dat.resetFlagIndex [i]] != 0) {
				return false;
			}
		}

		return true;

	}

	/// <summary>
	/// ガチャの遊具を選ぶ処理
	/// </summary>
	/// <returns>The select.</returns>
	/// <param name="rarity">Rarity.</param>
	public ToyData CapsuleSelect(Capsule.CAPSULE_RARITY rarity)
	{
		//レアリティ
		Capsule.CAPSULE_RARITY capRarity = rarity;
		//カプセル
		CapsuleData nowCapsuleData;
		//個人テーブルひとつひとつに入っているやつ全部たしたやつ
		float plusPercent = 0;
		//配列に入っている全部たしたやつ
		int plusAllTable = 0;
		//回す回数
		int tmp = 0;
		//仮
		nowCapsuleData = capsuleData [(int)rarity];
		//記録してあるラベルを持ってくる
		prevCapsuleRabel = SaveData.instance.LoadString (PREV_CAPSULE_KEY + rarity, "nothing",false);

		//個人テーブルクリエイト
		personalTable = CreatePersonalCapsuleTable (nowCapsuleData);

		//個人ガチャの個数を取得
		for (int i = 0; i < personalTable.Length; i++) {
			plusAllTable += personalTable [i];
		}
		//記録させとく用
		plusAllTable = 0;
		//全個数を選ぶ
		for (int i = 0; i < personalTable.Length; i++) {
			// plusAllTable ends as the sum of the table, for example 60 + 30 + 9 = 99.
			plusAllTable += personalTable [i];
		}

		Debug.Log ("個人ガチャテーブル個数:" + plusAllTable);

		// The seed below lies in [0, plusAllTable) because integer Random.Range excludes its
		// maximum.
		GameManager.instance.RandomInit ();

		//ランダム数値を投下
		int seed= Random.Range (0, plusAllTable);
		Debug.Log ("乱数" + seed + "番がでました");

		//個人テーブルで取得個数
		//レアリティ内を探すfor
		for (int i = 0; i < nowCapsuleData.rareProbability.Length; i++) {
			//個人テーブルで取得個数
			plusPercent += personalTable [i];
			//この時点でインデックスはどこになっているか
			if (seed < plusPercent) {
				// Cumulative walk: with counts 60, 30, 9 and seed 72 the running sum is 60, then
				// 90, so index 1 is chosen; a rarity with count 0 is never chosen. If the total is
				// 0, no index matches and selectTableNumber keeps its value from the previous
				// draw.
				Debug.Log (plusPercent + "％内です");
				selectTableNumber = i;
				break;
			}

		}

		int tmpInt = selectTableNumber;
		// Second stage: CapsuleData.GetCapsule draws a toy inside the chosen rarity's table, and
		// ToyDataManager resolves it to its ToyData.
		ToyData toy = ToyDataManager.instance.GetToyData(nowCapsuleData.GetCapsule (selectTableNumber));
		selectTableNumber = tmpInt;
		return toy;
	}

	//ラックチェック
	/*親密ネコによるレベルアップ柄
	 * 遊具がどれくらい排出/チェックしたらLevelUPするか
	 * */
	private int IsLuckLimmitCheck(NPlaything.RARITY rarity)
	{
		int seed=0;
		// Each listed rarity gives 99 and any other value 0; ProductEquipment compares the cat's
		// count with it to choose between LUCKUP and NONE.
		switch (rarity) {
		case NPlaything.RARITY.RARITY_ONE:
			seed = 99;
			break;
		case NPlaything.RARITY.RARITY_TWO:
			seed = 99;
			break;
		case NPlaything.RARITY.RARITY_THREE:
			seed = 99;
			break;
		case NPlaything.RARITY.RARITY_FOUR:
			seed = 99;
			break;
		case NPlaything.RARITY.RARITY_FIVE:
			seed = 99;
			break;
		}

		return seed;
	}

	/// <summary>
	/// ガチャを引く処理.
	/// </summary>
	public void ProductEquipment(CapsulePlaythingButton button)
	{	
		Capsule.CAPSULE_RARITY capRarity = button.rarity;

		//全出し切ったカプセルは引きなおしが終わらないので引かない
		CheckCanPlayNormalCapsule ();
		CheckCanPlayRareCapsule ();
		// Without this return the redraw loop below could never find a toy below max level and
		// would not end.
		if ((capRarity == Capsule.CAPSULE_RARITY.NOMAL && isFullNormalCapsule) || (capRarity == Capsule.CAPSULE_RARITY.RARE && isFullRareCapsule)) {
			return;
		}

		//必要な金額を取得
		int sum = CapsulePlaythingPrice [(int)capRarity];
		//動かす人に渡して通貨を減らす
		PaymentCurrency (capRarity, sum);
		//ノーマルレアどっち？
		ToyData nowSelectToy;
		// In TUTORIAL_11 the draw uses the SRARE data while the payment above used the button's
		// rarity.
		if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_11) {
			//チュートリアル用かな(ネコをロックオンさせるため、演出側でSRareを設定)
			capRarity = Capsule.CAPSULE_RARITY.SRARE;
			nowSelectToy = CapsuleSelect (capRarity);
		} else {
			nowSelectToy = CapsuleSelect (capRarity);
		}

		Debug.Log ("LoadKey:Neko["+ (int)nowSelectToy.toyID + "]");
		int nowSelectToyLevelCnt =
			CollectToyNum.instance.LoadToyNum (nowSelectToy.toyID);

		//今引いた遊具が最大レベルの時　or 遊具の状態をチェックし 不足ならチェック対象にする
		//その時に再度くじを引きなおす
		while (ToyDataManager.instance.GetPlaythingMaxLevel(nowSelectToy) <= nowSelectToyLevelCnt) {
			// Redraws until the toy's collected count is below its max level; each redraw is a
			// full CapsuleSelect, so personalTable and selectTableNumber follow the last draw.
			Debug.Log ("ひきなおし");
			nowSelectToy = CapsuleSelect (capRarity);
			nowSelectToyLevelCnt = CollectToyNum.instance.LoadToyNum (nowSelectToy.toyID);
		}

		// NEW stays when the toy has no cat or the cat's count was 0 before this draw.
		isLuckup = Capsule.LUCKUP.NEW;

		CollectToyNum.instance.AddNum (nowSelectToy.toyID, 1);

		//get neko id
		if (nowSelectToy.nekoDatacs != null) {
			int cnt = CollectNekoNumManager.instance.LoadNekoNum (nowSelectToy.nekoDatacs.nekoId);

			if (cnt != 0) {
				// For a count of 5, 5 < 99 gives LUCKUP; from 99 on the result is NONE.
				if (cnt < IsLuckLimmitCheck (nowSelectToy.rarity)) {
					isLuckup = Capsule.LUCKUP.LUCKUP;
				} else {
					isLuckup = Capsule.LUCKUP.NONE;
				}
			}


			// The cat's count is raised after the comparison, so the first time a cat appears it
			// counts as NEW.
			CollectNekoNumManager.instance.AddNum (nowSelectToy.nekoDatacs.nekoId, 1);
			
		}

		//セーブ内個人テーブルを更新
		UpdatePersonalCapsuleTable (capsuleData [(int)capRarity], personalTable, selectTableNumber);

		//選ばれたボタンから当たり判定呼び出し
		plaything = nowSelectToy;

		//渡されたボタンの当たり判定
		if (capRarity == Capsule.CAPSULE_RARITY.RARE) {
			// CapsulePlaythingButton reads this flag to open the rare capsule instead of the
			// normal one.
			isRareCapsuleToy = true;
		}

		GameManager.instance.gameScene = GameManager.GameScene.GAMESTATE_CAPSULEOPEN;

		//全てのメモリのうちガベージと判定された部分を開放するコード
		Debug.LogFormat("before first GC {0,0:N0}", System.GC.GetTotalMemory(false));
		// Forces a garbage collection and logs total managed memory before and after, just ahead
		// of the scene change.
		System.GC.Collect();
		long memory = System.GC.GetTotalMemory(false);
		Debug.LogFormat("first memory {0,0:N0}", memory);
		AudioManager.instance.Stop ("01_home");
		AudioManager.instance.PlayBGM ("02_gacha_wait", true);
		GameManager.instance.ChangeScene ("CapsuleOpen");
		FadeManager.instance.BlackFadeStart (1.5f, Fade.FADE_TYPE.FADE_IN);
		// Moving to TUTORIAL_12 makes CapsuleOpenManeger return to the tutorial scene after the
		// result.
		if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_11) {
			TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_12;
		}
	}
	/// <summary>
	/// 遊具課金のガチャを必要な分取れるかをチェック
	/// </summary>
	/// <returns><c>true</c> if can play premium gatya normal the specified cost; otherwise, <c>false</c>.</returns>
	/// <param name="cost">Cost.</param>
	private bool CheckCurrency(Capsule.CAPSULE_RARITY rarity, int cost)
	{
		bool canPlay = true;
		// Rarities other than NOMAL and RARE are not checked and report true.
		switch (rarity) {
		case Capsule.CAPSULE_RARITY.NOMAL:
			if (!PlayerDataManager.instance.isFishEnough (cost)) {
				canPlay = false;
			}
			break;
		case Capsule.CAPSULE_RARITY.RARE:
			if (!PurchasableCurrencyManager.instance.IsNyantikeEnough(cost)) {
				canPlay = false;
			}
			break;
		}
		return canPlay;
	}

	/// <summary>
	/// 各ボタンを押したときの処理
	/// </summary>
	/// <param name="rarity">Rarity.</param>
	/// <param name="cost">Cost.</param>
	public void PaymentCurrency(Capsule.CAPSULE_RARITY rarity, int cost)
	{
		switch (rarity) {
		// TUTORIAL and NOMAL cost fish and RARE costs the purchasable currency; any other rarity
		// deducts nothing. Both calls add -cost, lowering the balance.
		case Capsule.CAPSULE_RARITY.TUTORIAL:
		case Capsule.CAPSULE_RARITY.NOMAL:
			//お魚払い
			PlayerDataManager.instance.AddFish(-cost);
			break;
		case Capsule.CAPSULE_RARITY.RARE:
			//通貨払い
			PurchasableCurrencyManager.instance.AddCurrency(-cost);
			break;
		}
	}

	//レアボタンのリスト表示
	public void ReraListPanelCreat()
	{
	}

	//ノーマルレアボタンのリスト表示
	public void NomalListPanelCreat()
	{
	}

}
