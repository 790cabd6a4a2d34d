using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// おもちゃの全てのステータスや画像などを管理するクラス
/// シングルトン
/// </summary>
public class ToyDataManager : MonoBehaviour {

    private static ToyDataManager _instance = null;
    public static ToyDataManager instance { get { return _instance; } }


    public int ParkInToyMax;

    bool isSetUp;

    //おもちゃデータゲームオブジェクト配列
    [SerializeField]
    GameObject[] nameList;
    //おもちゃのデータリスト
    Dictionary<ToyData.ToyID, ToyData> toyDatas;
    //おもちゃのIDリスト
    List<ToyData.ToyID> toyDataIds;

    public int[] maxPossessionNum
        ;
	// Use this for initialization
	void Awake () {

        // Only the first instance survives; a later copy destroys its own GameObject and returns
        // before touching the static field.
        if (instance != null) {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        // The catalogue is kept across scene loads, so the lists built in SetUp stay valid after
        // scene changes.
        DontDestroyOnLoad(gameObject);

        isSetUp = false;
    }

    /// <summary>
    /// 初期設定
    /// </summary>
    public void SetUp() {
        if(isSetUp)	{
            return;
        }
        // CreateList has its own null guard, so calling it directly after DestroyList rebuilds the
        // lists, while SetUp stays a one-time call.
        CreateList();

        isSetUp = true;
    }

    /// <summary>
    /// 全データをリストに入れる
    /// </summary>
    public void CreateList() {

        if(toyDatas != null) {
            return;
        }

        toyDatas = new Dictionary<ToyData.ToyID, ToyData>();
        toyDataIds = new List<ToyData.ToyID>();

        //おもちゃをリストに入れる
        for(int i = 0; i < nameList.Length; i++) {
            GameObject obj = nameList[i];
            // Dictionary.Add throws if two entries in nameList carry the same toyID, and every
            // entry must have a ToyData component.
            toyDatas.Add(obj.GetComponent<ToyData>().toyID, obj.GetComponent<ToyData>());
            toyDataIds.Add(obj.GetComponent<ToyData>().toyID);
        }
    }

    /// <summary>
    /// おもちゃのリストを返す
    /// </summary>
    /// <returns></returns>
    public Dictionary<ToyData.ToyID, ToyData> GetToyDataList() {
        return toyDatas;
    }

    /// <summary>
    /// おもちゃのIDリストを返す
    /// </summary>
    /// <returns></returns>
    public List<ToyData.ToyID> GetToyIDs() {
        return toyDataIds;
    }

    /// <summary>
    /// IDが一致するおもちゃのデータを返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ToyData GetToyData(ToyData.ToyID id) {
        // The indexer throws KeyNotFoundException for an ID not in nameList; use IsReleaseToy
        // first when the ID may be absent.
        return toyDatas[id];
    }

    /// <summary>
    /// IDが存在するか調べる
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsReleaseToy(ToyData.ToyID id) {
        if(toyDatas.ContainsKey(id)) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// おもちゃのデータからレベルMAXの値を返す
    /// </summary>
    /// <param name="dat"></param>
    /// <returns></returns>
    public int GetPlaythingMaxLevel(ToyData dat) {
        int data = 99;
        return data;
    }

    /// <summary>
    /// おもちゃのリストを削除する
    /// </summary>
    public void DestroyList() {
        toyDatas.Clear();

        // After this, every lookup that reads toyDatas fails until CreateList runs again; the ID
        // list is left as it is.
        toyDatas = null;
    }//DestroyList

    /// <summary>
    /// おもちゃのデータをロードする関数
    /// </summary>
    /// <returns></returns>
    public GameObject LoadToy(ToyData.ToyID id) {

        GameObject toy;

        toy = GetToy(id);

        return toy;

    }

    /// <summary>
    /// おもちゃのオブジェクトを返す
    /// BB使用時にに該当IDのオブジェクトを返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject GetToy(ToyData.ToyID id) {
        // Indexes nameList by the enum's numeric value, so the array order must match ToyID
        // values, for example ID value 3 must sit in slot 3.
        return nameList[(int)id];
    
    }

}
