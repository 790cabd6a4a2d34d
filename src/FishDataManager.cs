/*
 * Builds a lookup in Awake from fish ID to the FishData component on each serialized fish object.
 * It then serves those entries, along with a serialized fish ID array that is read by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishDataManager : MonoBehaviour
{
    //	インスタンスをシーン間共有するための staticフィールド
    private static FishDataManager _instance = null;

    //	外部参照用 static プロパティ
    //	処理系用の public プロパティ(アクセサ)
    public static FishDataManager instance
    {
        get
        {
            return _instance;
        }
    }

    public Dictionary<FishData.FishId, FishData> fishAnimeDat;

    [SerializeField] public GameObject[] FishDataObj;

    [SerializeField] private FishData.FishId[] fishId;

    public FishData.FishId getReleaseFish(int num)
    {
        return fishId[num];
    }

    void Awake()
    {
        //	インスタンスが存在しないか
        if (instance != null)
        {
            //	存在している場合は、自身(複製されたもの)を破棄する
            Destroy(this.gameObject);
            return;
        }

        //	このインスタンスをInstanceに設定する
        _instance = this;

        fishAnimeDat = new Dictionary<FishData.FishId, FishData>();

        SetUp();
    }

    public void SetUp()
    {
        for (int i = 0; i < FishDataObj.Length; i++)
        {
            FishData data = FishDataObj[i].GetComponent<FishData>();
            // Dictionary.Add throws if two objects share a fishId, and also on a second SetUp
            // call, because Awake already runs SetUp once.
            fishAnimeDat.Add(data.fishId, data);
        }
    }

    public FishData GetFishAnimeData(FishData.FishId fishId)
    {
        // An ID that SetUp never loaded throws KeyNotFoundException.
        return fishAnimeDat[fishId];
    }
}
