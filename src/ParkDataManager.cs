/*
 * Keeps one persistent record per park placement slot, built from the serialized slot objects, and
 * answers which toy each slot shows. Awake keeps a single instance alive across scenes. Init must
 * run before any other member, because it creates both lists that every getter and setter indexes
 * by slot. The toy list and noneFlag stay index-aligned: a slot marked empty still holds an entry
 * in toysInPark, and ParkPreviewManager reads both lists through GetToysInPark and CheckNone.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParkDataManager : MonoBehaviour
{

    [SerializeField]
    GameObject[] toysInParkData;

    List<ToyData> toysInPark;
    List<bool> noneFlag;

    /// <summary>
    /// インスタンスのゲッター
    /// </summary>
    /// <returns></returns>
    public static ParkDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    static ParkDataManager _instance = null;//インスタンス

    /// <summary>
    /// インスタンスをシーンをまたいでも消えないようにする
    /// </summary>
    void Awake()
    {
        // A second copy arriving with a later scene destroys itself, so the first instance and the
        // lists it built stay in use.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {

        //設置場所のおもちゃをセットする
        toysInPark = new List<ToyData>();
        noneFlag = new List<bool>();
        for (int i = 0; i < toysInParkData.Length; i++)
        {
            ToyData data = toysInParkData[i].GetComponent<ToyData>();
            ToyData Convdata = new ToyData();

            // The toy the park saved for the slot of this name; -1 means nothing stored for the slot.
            int placeToy = SaveData.instance.LoadInt(ParkSceneManager.PARK_TOYS + toysInParkData[i].name, -1);
            // Read as a plain integer from PlayerPrefs by slot index rather than through SaveData;
            // 0 when absent.
            int rockFlag = PlayerPrefs.GetInt("toysInPark:rockFlag" + i, 0);

            // Every branch below leaves one flag here and one list entry at the end, so both lists
            // finish with one item per slot object.
            noneFlag.Add(false);

            // Stored values of 54 or more are rejected and the slot falls back to its own prefab's
            // ToyData; any other value except -1, negatives included, is cast to a ToyID in the
            // last branch.
            if (54 <= placeToy)
            {//数が異常なら
                Debug.Log("データが不正です。");
                Convdata.Copy(data);
            }
            else if (placeToy == -1)
            {
                //未設置
                if (rockFlag == 0)
                {
                    GameObject obj = ToyDataManager.instance.GetToy(ToyData.ToyID.TOY_001);//おもちゃを取ってくる
                    ToyData cpData = obj.GetComponent<ToyData>();
                    Convdata.Copy(cpData);
                }
                else
                {
                    // An empty slot still gets a fresh ToyData appended below, which keeps later
                    // slot indices aligned with noneFlag.
                    noneFlag[i] = true;
                    Debug.Log("未設置です。");
                }
            }
            else
            {//データが正しければ
                GameObject obj = ToyDataManager.instance.GetToy((ToyData.ToyID)placeToy);//おもちゃを取ってくる
                ToyData cpData = obj.GetComponent<ToyData>();
                Debug.Log("設置箇所" + i + "は" + cpData.toyName);
                Convdata.Copy(cpData);
            }

            toysInPark.Add(Convdata);
        }
    }

    /// <summary>
    /// 指定した場所に指定したおもちゃを設置する
    /// </summary>
    /// <param name="placeID"></param>
    /// <param name="toyID"></param>
    public void ChangeToyInPark(int placeID, ToyData.ToyID toyID)
    {
        GameObject obj = ToyDataManager.instance.GetToy(toyID);//おもちゃを取ってくる

        ToyData data = obj.GetComponent<ToyData>();
        // Stores the prefab's ToyData component itself, whereas Init appends a new ToyData per
        // slot; clearing the flag makes the slot show this toy again.
        toysInPark[placeID] = data;

        noneFlag[placeID] = false;
    }

    /// <summary>
    /// おもちゃを外す
    /// </summary>
    /// <param name="placeID"></param>
    public void RemoveToyInPark(int placeID)
    {
        noneFlag[placeID] = true;
    }

    /// <summary>
    /// noneFlagのゲッター
    /// </summary>
    /// <param name="placeID"></param>
    /// <returns></returns>
    public bool CheckNone(int placeID)
    {
        return noneFlag[placeID];
    }

    /// <summary>
    /// 設置されているおもちゃのリストを返す
    /// </summary>
    /// <returns></returns>
    public List<ToyData> GetToysInPark()
    {
        return toysInPark;
    }

    /// <summary>
    /// 設置しているおもちゃのID番目の情報を返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ToyData GetToyInPark(int id)
    {
        return toysInPark[id];
    }

    void OnApplicationQuit()
    {
        Save();
    }
    void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }
    public void Save()
    {
    }

}
