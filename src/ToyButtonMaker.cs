/*
 * Rebuilds this object's children as one button per toy of the SelectStar rarity, in the order of
 * ToyDataManager's IDs, skipping TOY_NONE. Each button shows the toy's sprite and passes that toy
 * to PushToyButton on the ToyDictionary found among the parents.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// おもちゃ図鑑のボタンを選択中のレアリティのおもちゃの分だけ自分の子に作る
/// </summary>
public class ToyButtonMaker : MonoBehaviour {

    //ボタンのプレハブ(ImageとButtonを持つ)
    [SerializeField]
    private GameObject buttonPrefab;

    //表示するレアリティ
    public NPlaything.RARITY SelectStar;

    /// <summary>
    /// ボタン作製
    /// </summary>
    public void ButtonCreate() {
        //前のボタンを消す(破棄はフレームの終わりなので、ページ数に数えないよう先に非表示にする)
        for(int i = 0; i < transform.childCount; i++) {
            GameObject old = transform.GetChild(i).gameObject;
            old.SetActive(false);
            Destroy(old);
        }

        ToyDictionary dictionary = GetComponentInParent<ToyDictionary>();
        foreach(ToyData.ToyID id in ToyDataManager.instance.GetToyIDs()) {
            ToyData data = ToyDataManager.instance.GetToyData(id);
            if(id == ToyData.ToyID.TOY_NONE || data.rarity != SelectStar) {
                continue;
            }
            GameObject obj = Instantiate(buttonPrefab);
            obj.transform.SetParent(transform, false);
            obj.GetComponent<Image>().sprite = data.GetToySprite();
            // data is declared inside the loop body, so each lambda captures its own toy, and each
            // button reports the toy it shows.
            obj.GetComponent<Button>().onClick.AddListener(() => dictionary.PushToyButton(data));
        }
    }
}
