/*
 * Runs the toy collection screen opened for a selected park slot. SetUp builds the toy buttons and
 * shows the toy now in that slot, and PushToyButton previews another toy and enables the change
 * button only when spare copies remain. The change and put-away handlers give back one use of the
 * slot's current toy, save the slot's new id under a key built from the slot object's name, update
 * the park view and then close the screen through PushButton, keeping the use counts in
 * CollectToyNum in step with each slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToyDictionary : BackButton {

    //おもちゃボタンを作る
    [SerializeField]
    ToyButtonMaker toybuttonMaker;
    //おもちゃの詳細
    [SerializeField]
    ToyDetail ToyDetail;
    //使用状態チェンジ
    [SerializeField]
    Button changeButton;

    //おもちゃのデータ
    ToyData _toyData;

    //選択したオブジェクト
    [HideInInspector]
    GameObject SelectObject;

    //空画像
    [SerializeField]
    Sprite NoneImage;


    public ToyData toyData {
        get { return _toyData; }
        set { _toyData = value; }
    }
	
    /// <summary>
    /// コレクションメニュー
    /// </summary>
    public void SetUp() {
        //一覧ボタン作製
        toybuttonMaker.ButtonCreate();
        //選択中のおもちゃのデータを取得
        _toyData = ParkSceneManager.instance.SelectToyObj.GetComponent<ToyData>();
        //詳細説明
        ToyDetail.SetUp(_toyData);
        //使用ボタン非表示
        changeButton.interactable = false;
    }//SetUp

    /// <summary>
    /// おもちゃボタンを押した時に呼び出される関数
    /// </summary>
    /// <param name="data"></param>
    public void PushToyButton(ToyData data) {

    // Pressing the toy that is already shown returns early, so the detail panel is not rebuilt and
    // the button state is left as it was.
    if(_toyData == data) {
        return;
    }

        _toyData = data;

        int toy = CollectToyNum.instance.LoadToyNum(data.toyID);//おもちゃ所持数
        //使用中のおもちゃの数
        int useCount = CollectToyNum.instance.LoadUseToyNum(data.toyID);
        // Spare copies are the owned count minus the copies in use; for example 3 owned with 3
        // placed gives 0 and leaves the button disabled, while 3 owned with 2 placed gives 1 and
        // enables it.
        toy -= useCount;
        if(toy > 0) {
            //残りの所持数が0より多ければ使用ボタンを表示
            changeButton.interactable = true;
        } else {
            changeButton.interactable = false;
        }

        //表示
        ToyDetail.SetUp(data);  
    }

    bool SetChangeButtonInteractable(bool flag) {
        return flag;

    }
    /// <summary>
    /// 変更
    /// </summary>
    public void PushchangeButton() {
        // The new id comes from the previewed toy, while the toy being replaced is read separately
        // from the slot object, since the two usually differ.
        int id = (int)toyData.toyID;

        // The slot's current toy gives back one use only when it is owned and its use count is
        // above zero, so a count never drops below zero here.
        ToyData obj = ParkSceneManager.instance.SelectToyObj.GetComponent<ToyData>();
        int toyNum = CollectToyNum.instance.LoadToyNum(obj.toyID);//おもちゃ所持数
        if(toyNum != 0) {
            int useNum = CollectToyNum.instance.LoadUseToyNum(obj.toyID);
            if(useNum > 0) {
                //使用数を減らす
                CollectToyNum.instance.AddUseNum(obj.toyID, -1);
            }
        }
        // The key is ParkToys plus the slot object's name, so each slot keeps its own saved toy
        // id.
        SaveData.instance.SaveInt("ParkToys" + ParkSceneManager.instance.SelectToyObj.name, id, false);
        CollectToyNum.instance.AddUseNum((ToyData.ToyID)id, 1);

        ParkSceneManager.instance.ChangeSelectObjSize(toyData);

        PushButton();
    }

    /// <summary>
    /// しまう
    /// </summary>
    public void PutAwayButton() {
        // Zero is saved as the slot's id to mark it as holding no toy.
        int id = 0;//何も設定しない

        ToyData obj = ParkSceneManager.instance.SelectToyObj.GetComponent<ToyData>();
        int toyNum = CollectToyNum.instance.LoadToyNum(obj.toyID);//おもちゃ所持数
        if(toyNum != 0) {
            int useNum = CollectToyNum.instance.LoadUseToyNum(obj.toyID);
            if(useNum > 0) {
                //使用数を減らす
                CollectToyNum.instance.AddUseNum(obj.toyID, -1);
            }
        }
        SaveData.instance.SaveInt("ParkToys" + ParkSceneManager.instance.SelectToyObj.name, id, false);

        ParkSceneManager.instance.SelectObjPutAway(NoneImage);

        PushButton();
    }

    /// <summary>
    /// おもちゃ図鑑の戻るボタンを押した時に呼び出される関数
    /// </summary>
    public void PushDictionaryBackButton() {

        GameObject middlePanel = GameObject.Find("MiddlePanelMaker");
        // The last child of MiddlePanelMaker is taken as the screen beneath this one, and its own
        // BackButton handler closes it.
        GameObject backObj = middlePanel.transform.GetChild(middlePanel.transform.childCount - 1).gameObject;

        backObj.GetComponent<BackButton>().PushButton();

    }//一個前の画面に戻る

    /// <summary>
    /// Both the change and the put-away handlers end here: the park place image and arrow buttons
    /// are restored, the cancel sound plays and a 1.5 second fade-in starts before this screen is
    /// destroyed.
    /// </summary>
    public override void PushButton() {
        ParkSceneManager.instance.SetPlaceImage(true);
        ParkSceneManager.instance.SetArrowButton();
        AudioManager.instance.PlaySE("03_cancell");
        FadeManager.instance.BlackFadeStart(1.5F, Fade.FADE_TYPE.FADE_IN);
        Destroy(gameObject);
    }

}
