/*
 * Each frame, if no cut-in is playing and the queue is not empty, takes the oldest cat ID and sets
 * the image from its entry in cutInRareNekoDat. It then removes that ID from the list and the
 * dictionary, and shows the cut-in object. The queue waits while IsAnimation is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// レア猫(トモ猫)が出てきたときのカットイン
/// NekoFactoryがリストに積み、1匹ずつ順番にカットインを出す
/// カットインの最後にCutinがIsAnimationを戻す
/// </summary>
public class TomoNekoCutIn : MonoBehaviour
{
    //カットインのオブジェクト(Cutin付き、最初は非表示)
    [SerializeField] private GameObject cutIn;
    //カットインに出す猫の画像
    [SerializeField] private Image nekoImage;

    [HideInInspector] public Dictionary<NekoData.NekoId, NekoData> cutInRareNekoDat = new Dictionary<NekoData.NekoId, NekoData>();
    [HideInInspector] public List<NekoData.NekoId> cutInNeko = new List<NekoData.NekoId>();

    //カットイン中か
    [HideInInspector] public bool IsAnimation;

    void Update()
    {
        if (IsAnimation || cutInNeko.Count == 0)
        {
            return;
        }

        NekoData.NekoId id = cutInNeko[0];
        // Each queued ID needs a matching dictionary entry, or the indexer throws
        // KeyNotFoundException.
        nekoImage.sprite = cutInRareNekoDat[id].GetImage();
        cutInNeko.RemoveAt(0);
        cutInRareNekoDat.Remove(id);

        IsAnimation = true;
        cutIn.SetActive(true);
    }
}
