/*
 * Lists the stored presents by creating one row per PresentData when the panel starts, and spawns
 * confirmation boards as children of this panel. Receiving a single present goes through
 * PresentStock first, which destroys that present's object; the row then removes itself.
 */
using UnityEngine;

/// <summary>
/// プレゼント一覧のパネル
/// </summary>
public class PresentMenuPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject presentObjectPrefab = null;//1行分(PresentObject)
    [SerializeField]
    private Transform content = null;//行を並べる親
    [SerializeField]
    private GameObject allGetBoard = null;//全て受け取るか確認するボード(AllGetPresentPanel)
    [SerializeField]
    private GameObject getInfoBoard = null;//受け取ったことを知らせるボード(AllGetInfoBoard)

    void Start()
    {
        foreach (PresentData data in PresentStock.instance.presents)
        {
            GameObject obj = Instantiate(presentObjectPrefab);
            obj.transform.SetParent(content, false);
            obj.GetComponent<PresentObject>().SetUp(data);
        }
    }

    /// <summary>
    /// 全て受け取るボードを出す
    /// </summary>
    public void CreateAllGetBoard()
    {
        CreateBoard(allGetBoard);
    }

    /// <summary>
    /// 1つ受け取ってボードを出す
    /// </summary>
    public void CreateOneGetBoard(PresentObject present)
    {
        PresentStock.instance.GetPresent(present.presentData);
        CreateBoard(getInfoBoard);
    }

    /// <summary>
    /// The board is parented without keeping its world position, so it is laid out relative to this
    /// panel.
    /// </summary>
    void CreateBoard(GameObject board)
    {
        GameObject obj = Instantiate(board);
        obj.transform.SetParent(transform, false);
    }
}
