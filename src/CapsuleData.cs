/*
 * Turns per-rarity weights into percentages on Awake and draws a toy ID from one rarity's
 * CapsuleDataTable, optionally splitting that table into a normal part and an event part first.
 * CapsuleManager picks a rarity index from GetProbablyValue and then calls GetCapsule with it, so
 * rareProbability and capsuleDataTable are indexed the same way.
 */
using UnityEngine;

public class CapsuleData : MonoBehaviour {

	//レアリティ確率
	[SerializeField] public float[] rareProbability;

	[SerializeField] private int[] _resetFlagIndex;
	public int[] resetFlagIndex {
		get {
			return _resetFlagIndex;
		}
	}

	//イベントガチャの確率
	[SerializeField] private int offsetEventProbability;
	//レアリティごとの排出リスト
	[SerializeField] private CapsuleDataTable[] capsuleDataTable ;
	//共有
	[SerializeField] private string personalTableKey = string.Empty;

	//％に変える配列
	private float[] probablityPercent;

	private void Awake()
	{
		// Weights are relative: for [1, 3] the sum is 4, per becomes 100 / 4 = 25, and the
		// percentages come out as 25 and 75.
		float per = 0;
		//レアリティ確率の長さを取得
		probablityPercent = new float[rareProbability.Length];
		//レアリティ確率を足して初期割合を調べる
		for (int i = 0; i < rareProbability.Length; i++) {
			per += rareProbability [i];
		}
		//割合から1％を算出
		per = 100 / per;
		//レアリティ確率にパーセントを入れる
		for (int i = 0; i < rareProbability.Length; i++) {
			probablityPercent [i] = rareProbability [i] * per;
			Debug.Log (probablityPercent [i]);
		}
	}

	public float GetProbablyValue(int id)
	{
		// Only valid after Awake has filled probablityPercent.
		return probablityPercent [id];
	}

	public string GetPersonalTableKey(int i) 
	{
		string key = personalTableKey + "[" + i + "]";
		return key;
	}

	//ガチャから絞る
	public ToyData.ToyID GetCapsule(int tableId)
	{
		int seed = 0;
		//イベント衣装の境目が設定されていたら実行
		if (capsuleDataTable [tableId].eventPartition != 0) {
			Debug.Log ("衣装種別チェック");
			//通常かイベントかを抽選
			seed = Random.Range (0, 100);
			//もし乱数が50未満なら
			if (seed + offsetEventProbability < 50) {
				Debug.Log ("通常衣装");
				//通常内でテーブルを抽選
				seed = Random.Range (0, capsuleDataTable [tableId].eventPartition);
			} else {
				Debug.Log ("イベント衣装");
				//イベント衣装内でテーブルを抽選
				seed = Random.Range (capsuleDataTable [tableId].eventPartition, capsuleDataTable [tableId].size);
			}
			Debug.Log (seed + "番がでました");
		} else {
			//衣装種別チェックなし
			Debug.Log ("衣装種別チェックなし");
			GameManager.instance.RandomInit ();
			seed = Random.Range (0, capsuleDataTable [tableId].size);
			while (seed == capsuleDataTable[tableId].size) {
				seed = Random.Range (0, capsuleDataTable[tableId].size);
			}

			Debug.Log (seed + "番がでました");
		}
		return capsuleDataTable [tableId].GetPlaythingDataKey (seed);
	}

	public CapsuleDataTable GetCapsuleDataTable(int tableId)
	{
		return capsuleDataTable[tableId];
	}
}
