/*
 * Fills one detail panel for a toy by showing or hiding the image and text groups, setting the
 * sprite, scaling the image by the toy's size class and writing its name. The held count read from
 * CollectToyNum then decides between a darkened image with the secret overlay and no flavour text,
 * or the full-colour image with its flavour text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToyDetail : MonoBehaviour {

    //おもちゃの画像
    [SerializeField]
    Image toyImage;
    //おもちゃの名前テキスト
    [SerializeField]
    Text toyName;
    //フレーバーテキスト
    [SerializeField]
    Text flaver;
    //シークレット画像
    [SerializeField]
    GameObject SecretImage;
    //おもちゃの画像オブジェクト
    [SerializeField]
    GameObject ImageObj;
    //テキスト等が入ったオブジェクト
    [SerializeField]
    GameObject TextObj;

    /// <summary>
    /// 初期設定
    /// </summary>
    /// <param name="data"></param>
    public void SetUp(ToyData data) {
        if(data.toyID != ToyData.ToyID.NONE) {
            ImageObj.SetActive(true);
            TextObj.SetActive(true);
            toyImage.sprite = data.GetToySprite();
            SizeCheck(data);
            toyName.text = data.toyName;

            // The count is looked up each time the panel is filled, so the panel reflects the
            // current collection without caching it here.
            int toyNum = CollectToyNum.instance.LoadToyNum(data.toyID);
            // A held count of zero keeps the toy hidden: the image is tinted to 20% grey and the
            // flavour text is blanked instead of shown.
            if(toyNum == 0) {
                SecretImage.SetActive(true);
                flaver.text = string.Empty;
                toyImage.color = new Color(0.2F, 0.2F, 0.2F);
            } else {
                SecretImage.SetActive(false);
                flaver.text = data.flaver1.text;
                toyImage.color = Color.white;
            }
        } else {
            // A NONE id hides both groups but leaves the old name, flavour and sprite in place, so
            // showing a real toy later overwrites all of them.
            ImageObj.SetActive(false);
            TextObj.SetActive(false);
        }
    }//SetUp

    /// <summary>
    /// おもちゃ画像サイズ変更
    /// </summary>
    /// <param name="data"></param>
    void SizeCheck(ToyData data) {
        // Sizes not listed here keep whatever sizeDelta the image already had; the z of each
        // Vector3 is dropped because sizeDelta is a Vector2.
        switch (data.toySize) {
            case ToyData.Size.SIZE_S:
                toyImage.GetComponent<RectTransform>().sizeDelta = new Vector3(60.0F, 60.0F, 0.0F);
                break;
            case ToyData.Size.SIZE_M:
                toyImage.GetComponent<RectTransform>().sizeDelta = new Vector3(100.0F, 100.0F, 0.0F);
                break;
            case ToyData.Size.SIZE_L:
                toyImage.GetComponent<RectTransform>().sizeDelta = new Vector3(160.0F, 160.0F, 0.0F);
                break;
        }
    }

    /// <summary>
    /// おもちゃ画像の削除
    /// </summary>
    public void SetRemove() {
        // Only the two texts are cleared; the sprite, tint, secret overlay and active states stay
        // as they were.
        toyName.text = string.Empty;
        flaver.text = string.Empty;
    }

}
