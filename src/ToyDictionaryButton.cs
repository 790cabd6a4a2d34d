/*
 * Connects the toy list's page arrows to the PageScrollRect on the object named Scroll View and
 * rebuilds the list when the rarity tab changes. Start hands both arrows to the scroller and hides
 * the back arrow on the first page and the next arrow on the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToyDictionaryButton : MonoBehaviour {
    //おもちゃのページスクロールを扱うスクリプト
    private PageScrollRect pageScrollCs;

    //次のページの矢印
    [SerializeField]
    GameObject NextArrow;
    //戻るページの矢印
    [SerializeField]
    GameObject BackArrow;

    [SerializeField]
    GameObject Content;
    //背景
    [SerializeField]
    Image BottanBG;
    [SerializeField]
    Sprite[] BGImage;

	// Use this for initialization
	void Start () {
        GameObject sObject = GameObject.Find("Scroll View");
        pageScrollCs = sObject.GetComponent<PageScrollRect>();

        //おもちゃの最大ページ数に合わせて矢印を表示する処理
        pageScrollCs.NextArrow = NextArrow;
        pageScrollCs.BackArrow = BackArrow;
        if(pageScrollCs.pageIndex == 0)
        {
            pageScrollCs.BackArrow.SetActive(false);
        }
        // The last page is taken to be a pageIndex equal to minus sizehikaku, so with sizehikaku 2
        // the next arrow is hidden at index -2.
        if(pageScrollCs.pageIndex == -pageScrollCs.sizehikaku)
        {
            pageScrollCs.NextArrow.SetActive(false);
        }

	}
	
    //次のページを押したら
	public void PushArrowNext()
    {
        pageScrollCs.NextPage();
    }

    //戻るページを押したら
    public void PushArrowBuck()
    {
        pageScrollCs.BuckPage();
    }

    //ページが変わった時
    public void PushPageChange(int setstar)
    {
        //所持オブジェクトのクリア
        foreach (Transform t in Content.transform)
        {
            // Every existing button under Content is destroyed before the rebuild, so buttons from
            // the previous rarity do not remain.
            Destroy(t.gameObject);
        }
        // setstar serves both as the rarity given to ToyButtonMaker and as the index into BGImage,
        // so BGImage needs an entry for each value passed in.
        Content.GetComponent<ToyButtonMaker>().SelectStar = (NPlaything.RARITY)setstar;
        BottanBG.sprite = BGImage[setstar];
        Content.GetComponent<ToyButtonMaker>().ButtonCreate();

        // After a rebuild the scroller returns to page 0, so the back arrow is always hidden and
        // the next arrow shows only when sizehikaku is non-zero.
        pageScrollCs.CursulPageAwake(0);
        pageScrollCs.BackArrow.SetActive(false);

        if (pageScrollCs.sizehikaku == 0)
        {
            pageScrollCs.NextArrow.SetActive(false);
        }else
        {
            pageScrollCs.NextArrow.SetActive(true);
        }
    }

}
