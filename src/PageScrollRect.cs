/*
 * Pages through a row of buttons by sliding the content RectTransform sideways in steps of
 * pageWidth, measured from its position at Awake. pageIndex counts down from 0 to -sizehikaku, so
 * going forward makes it more negative and moves the content left. After each move, the arrows are
 * shown or hidden, so both arrow fields must be assigned before any page change.
 */
using UnityEngine;

/// <summary>
/// 図鑑のボタン一覧をページ単位で送る
/// pageIndexは最初のページが0、最後のページが-sizehikaku
/// </summary>
public class PageScrollRect : MonoBehaviour
{
    //ボタンを並べる親
    [SerializeField]
    private RectTransform content;
    //1ページの幅
    [SerializeField]
    private float pageWidth;
    //1ページのボタンの数
    [SerializeField]
    private int pageButtonNum = 9;

    //次のページの矢印
    [HideInInspector]
    public GameObject NextArrow;
    //戻るページの矢印
    [HideInInspector]
    public GameObject BackArrow;

    //最初のページの位置
    private float startPosX;

    public int pageIndex { get; private set; }

    /// <summary>
    /// 最初のページから最後のページまでのページ数(表示中のボタンから数える)
    /// </summary>
    public int sizehikaku
    {
        get
        {
            int num = 0;
            for (int i = 0; i < content.childCount; i++)
            {
                if (content.GetChild(i).gameObject.activeSelf)
                {
                    num++;
                }
            }
            if (num == 0)
            {
                return 0;
            }
            // Only active children are counted. For example, 19 active buttons at 9 per page give
            // (19-1)/9 = 2, so pages 0, -1 and -2 exist; 9 buttons give 0, a single page.
            return (num - 1) / pageButtonNum;
        }
    }

    void Awake()
    {
        startPosX = content.localPosition.x;
    }

    public void NextPage()
    {
        if (pageIndex <= -sizehikaku)
        {
            return;
        }
        SetPage(pageIndex - 1);
    }

    public void BuckPage()
    {
        if (pageIndex >= 0)
        {
            return;
        }
        SetPage(pageIndex + 1);
    }

    /// <summary>
    /// 指定したページに合わせる(0で最初のページ)
    /// </summary>
    public void CursulPageAwake(int page)
    {
        SetPage(-page);
    }

    void SetPage(int index)
    {
        pageIndex = index;
        Vector3 pos = content.localPosition;
        // For example, page -2 with a pageWidth of 800 puts the content at startPosX - 1600.
        content.localPosition = new Vector3(startPosX + pageIndex * pageWidth, pos.y, pos.z);

        BackArrow.SetActive(pageIndex != 0);
        NextArrow.SetActive(pageIndex != -sizehikaku);
    }
}
