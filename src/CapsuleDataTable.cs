using UnityEngine;

/// <summary>
/// One rarity's list of drawable toys; size is filled from the list in Awake and read by
/// CapsuleData before drawing.
/// </summary>
public class CapsuleDataTable : MonoBehaviour {

	[SerializeField]public NPlaything.RARITY rarity;
	//サイズ
	public int size;
	//ガチャアイテムリスト
	[SerializeField] private ToyData[] playthings;
	//通常とイベントの境目
	public int eventPartition;

	private void Awake()
	{
		//各リストの取得
		Transform normalTable = transform.Find("NormalTable");

		//ガチャアイテムリストの核リストの長さを取得
		size = playthings.Length;
	}

	//要素数からデータの遊具を探す
	public ToyData.ToyID GetPlaythingDataKey(int id)
	{
		Debug.Log (playthings [id].toyID + "の遊具が出ました");
		return playthings [id].toyID;
	}

	/// <summary>
	/// Whether every toy of this table is at its max level.
	/// </summary>
	public bool isFullRarityTable()
	{
		for (int i = 0; i < size; i++) {
			if (CollectToyNum.instance.LoadToyNum (playthings [i].toyID) < ToyDataManager.instance.GetPlaythingMaxLevel (playthings [i])) {
				return false;
			}
		}
		return true;
	}

}
