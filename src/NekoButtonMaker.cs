/*
 * Fills this object with one picture button per catalog cat, in catalog order. Each click hands
 * that cat's NekoData to the NekoDictionary found among the parents. Old buttons are hidden and
 * destroyed before the new ones are made.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ネコ図鑑のボタンを全てのネコの分だけ自分の子に作る
/// </summary>
public class NekoButtonMaker : MonoBehaviour
{
    //ボタンのプレハブ(ImageとButtonを持つ)
    [SerializeField]
    private GameObject buttonPrefab;

    /// <summary>
    /// ボタン作製
    /// </summary>
    public void ButtonCreate()
    {
        //前のボタンを消す(破棄はフレームの終わりなので、ページ数に数えないよう先に非表示にする)
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject old = transform.GetChild(i).gameObject;
            old.SetActive(false);
            Destroy(old);
        }

        // Fetched once before the loop, since every button reports to the same dictionary.
        NekoDictionary dictionary = GetComponentInParent<NekoDictionary>();
        foreach (GameObject nekoObj in NekoDataManager.instance.NekoDataObj)
        {
            NekoData data = nekoObj.GetComponent<NekoData>();
            GameObject obj = Instantiate(buttonPrefab);
            // Passing false keeps the prefab's local layout values instead of preserving a world
            // position.
            obj.transform.SetParent(transform, false);
            obj.GetComponent<Image>().sprite = data.GetImage();
            // The foreach variable is fresh on each pass, so each listener passes its own cat.
            obj.GetComponent<Button>().onClick.AddListener(() => dictionary.PushNekoButton(data));
        }
    }
}
