/*
 * Spawns the cats shown on the main screen and in the park. CreateNeko reskins the scene's
 * MainPlayerNeko as the player's chosen cat and then spawns one prefab per id in parkNekolist at
 * random spots around this object. That list is saved as comma-separated enum numbers. It is
 * rebuilt from the toys placed in the park slots, or loaded from the save, and falls back to the
 * toys when nothing was saved yet. Outside the park scene, Start loads and spawns by itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メイン画面と遊び場の猫を出すクラス
/// メイン画面の猫(MainPlayerNeko)はプレイヤーの猫の見た目になり、
/// 遊び場の猫(parkNekolist)は遊び場のおもちゃに結びついた猫から作る
/// </summary>
public class MainNekoFactory : MonoBehaviour
{
    //遊び場の猫リストのセーブキー
    const string PARK_NEKO_LIST_KEY = "ParkNekoListKey";

    //遊び場の猫のプレハブ(NekoData, MainNekoMotion, 子に"NekoAnimator"(FriendNekoAnimator))
    [SerializeField] private GameObject nekoPrefab;
    //猫を出す範囲(このオブジェクトが中心)
    [SerializeField] private Vector2 createArea = new Vector2(6.0f, 4.0f);

    /// <summary>
    /// Ids to spawn, in order; filled by LoadParkNekoList or SaveParkNekoList and read by
    /// CreateNeko.
    /// </summary>
    [HideInInspector] public List<NekoData.NekoId> parkNekolist = new List<NekoData.NekoId>();

    /// <summary>
    /// Holds only the spawned park cats, so DestroyNeko never removes MainPlayerNeko.
    /// </summary>
    private List<GameObject> nekoObjList = new List<GameObject>();

    //遊び場では俯瞰モードの時にParkSceneManagerが出す
    void Start()
    {
        if (GameManager.instance.gameScene != GameManager.GameScene.GAMESTATE_PARK)
        {
            LoadParkNekoList();
            CreateNeko();
        }
    }

    /// <summary>
    /// 猫を出す
    /// メイン画面の猫はプレイヤーの猫にし、遊び場の猫リストの猫を出す
    /// </summary>
    public void CreateNeko()
    {
        // Clearing first lets CreateNeko be called again without stacking duplicate cats.
        DestroyNeko();

        GameObject mainNeko = GameObject.Find("MainPlayerNeko");
        // Without a MainPlayerNeko in the scene, only the park cats are spawned.
        if (mainNeko != null)
        {
            FriendNekoAnimator mainAnimator = mainNeko.transform.Find("NekoAnimator").gameObject.GetComponent<FriendNekoAnimator>();
            MainNekoChange(mainNeko, mainAnimator, PlayerDataManager.instance.neko);
        }

        for (int i = 0; i < parkNekolist.Count; i++)
        {
            // The spawn point is uniform within a rectangle centred on this object; with the
            // default 6×4 area, that is up to ±3 in x and ±2 in y.
            Vector3 pos = transform.position + new Vector3(Random.Range(-createArea.x / 2, createArea.x / 2), Random.Range(-createArea.y / 2, createArea.y / 2), 0);
            GameObject obj = Instantiate(nekoPrefab, pos, Quaternion.identity);
            FriendNekoAnimator animator = obj.transform.Find("NekoAnimator").gameObject.GetComponent<FriendNekoAnimator>();
            MainNekoChange(obj, animator, parkNekolist[i]);
            nekoObjList.Add(obj);
        }
    }

    /// <summary>
    /// 出した遊び場の猫を消す
    /// </summary>
    public void DestroyNeko()
    {
        foreach (GameObject obj in nekoObjList)
        {
            Destroy(obj);
        }
        nekoObjList.Clear();
    }

    /// <summary>
    /// 猫のデータと見た目を別の猫にする
    /// </summary>
    public void MainNekoChange(GameObject nekoObj, FriendNekoAnimator nekoAnimator, NekoData.NekoId id)
    {
        NekoData data = nekoObj.GetComponent<NekoData>();
        // Copies the catalog fields into the scene object while keeping its kind and state. State
        // is then forced to CIRCLING, the only state in which MainNekoMotion moves the cat.
        data.SetPlayerNekoData(data, NekoDataManager.instance.GetNekoData(id));
        data.nekoState = NekoData.NekoState.NEKOSTATE_CIRCLING;//うろうろさせる
        nekoAnimator.AnimatorUpdate(id);
    }

    /// <summary>
    /// 今遊び場に置いてあるおもちゃの猫で遊び場の猫リストを作り直してセーブする
    /// </summary>
    public void SaveParkNekoList()
    {
        // The list is rebuilt from the placed toys, not from what was loaded, so cats with no
        // placed toy drop out.
        parkNekolist = GetToyNekoList();

        string str = string.Empty;
        for (int i = 0; i < parkNekolist.Count; i++)
        {
            // Example: [ID_NEKO_001, ID_NEKO_004] is saved as "0,3".
            str += (i == 0 ? string.Empty : ",") + (int)parkNekolist[i];
        }
        SaveData.instance.SaveString(PARK_NEKO_LIST_KEY, str);
    }

    /// <summary>
    /// セーブした遊び場の猫リストを読む
    /// まだセーブしていなければ遊び場のおもちゃの猫から作る
    /// </summary>
    public void LoadParkNekoList()
    {
        // The null default separates never-saved from a saved list; only never-saved falls back to
        // the toys.
        string str = SaveData.instance.LoadString(PARK_NEKO_LIST_KEY, null);
        if (str == null)
        {
            parkNekolist = GetToyNekoList();
            return;
        }

        parkNekolist = new List<NekoData.NekoId>();
        foreach (string id in str.Split(','))
        {
            // Skips empty pieces, such as the single one Split returns for a list saved with no
            // cats, so int.Parse never sees them.
            if (id != string.Empty)
            {
                parkNekolist.Add((NekoData.NekoId)int.Parse(id));
            }
        }
    }

    /// <summary>
    /// 遊び場に置いてあるおもちゃ(セーブの"ParkToysToy1"から)に結びついた猫を重複なしで返す
    /// </summary>
    private List<NekoData.NekoId> GetToyNekoList()
    {
        List<NekoData.NekoId> list = new List<NekoData.NekoId>();
        // Park slots are numbered from 1 to ParkInToyMax inclusive, one save key per slot.
        for (int index = 1; index <= ToyDataManager.instance.ParkInToyMax; index++)
        {
            int toy = SaveData.instance.LoadInt(ParkSceneManager.PARK_TOYS + "Toy" + index, 0, false);
            // A stored 0 marks an empty slot.
            if (toy == 0)
            {
                continue;
            }

            NekoData neko = ToyDataManager.instance.GetToyData((ToyData.ToyID)toy).nekoDatacs;
            // Toys with no linked cat are skipped, and each cat is listed once in the order of
            // first appearance. For example, slots tied to A, B, A give [A, B].
            if (neko != null && !list.Contains(neko.nekoId))
            {
                list.Add(neko.nekoId);
            }
        }
        return list;
    }
}
