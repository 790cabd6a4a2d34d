/*
 * Holds the catalog of cat objects and indexes them by nekoId when the first instance wakes; later
 * copies destroy themselves. Lookups return the NekoData or NekoAnimatorData component of the
 * matching object. GetNekoIDs gives the ids in the order of the NekoDataObj array.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全ての猫のデータ(カタログ)を管理するクラス
/// シングルトン
/// </summary>
public class NekoDataManager : MonoBehaviour
{
    static NekoDataManager _instance = null;//インスタンス

    public static NekoDataManager instance
    {
        get { return _instance; }
    }

    //猫データゲームオブジェクト配列(NekoData, NekoAnimatorData, レア猫はRareNekoData付き)
    [SerializeField] public GameObject[] NekoDataObj;

    //IDから猫データオブジェクト
    private Dictionary<NekoData.NekoId, GameObject> nekoDatas;
    /// <summary>
    /// Same order as NekoDataObj; this is the order GetNekoIDs returns.
    /// </summary>
    private List<NekoData.NekoId> nekoIds;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            // Returning here keeps the duplicate from rebuilding the maps.
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);

        nekoDatas = new Dictionary<NekoData.NekoId, GameObject>();
        nekoIds = new List<NekoData.NekoId>();
        for (int i = 0; i < NekoDataObj.Length; i++)
        {
            NekoData.NekoId id = NekoDataObj[i].GetComponent<NekoData>().nekoId;
            // Dictionary.Add throws on a repeated key, so every catalog object needs a distinct
            // nekoId.
            nekoDatas.Add(id, NekoDataObj[i]);
            nekoIds.Add(id);
        }
    }

    /// <summary>
    /// IDが一致する猫のデータを返す
    /// </summary>
    public NekoData GetNekoData(NekoData.NekoId id)
    {
        // The indexer throws KeyNotFoundException for an id with no catalog object, such as ID_ALL
        // unless one is listed.
        return nekoDatas[id].GetComponent<NekoData>();
    }

    /// <summary>
    /// IDが一致する猫のアニメーションデータを返す
    /// </summary>
    public NekoAnimatorData GetNekoAnimeData(NekoData.NekoId id)
    {
        return nekoDatas[id].GetComponent<NekoAnimatorData>();
    }

    /// <summary>
    /// 猫のIDリストを返す(カタログの順)
    /// </summary>
    public List<NekoData.NekoId> GetNekoIDs()
    {
        // Returns the internal list itself, so changes made by a caller change the catalog order
        // seen later.
        return nekoIds;
    }
}
