/*
 * On Start, hands this page's arrow objects to the PageScrollRect on "Scroll View" and hides
 * whichever arrow cannot be used at the current page. Arrow presses are forwarded to that
 * scroller's page methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NekoDictionaryButton : MonoBehaviour
{
    PageScrollRect pageScrollCs;

    [SerializeField]
    private GameObject NextArrow;

    [SerializeField]
    private GameObject BackArrow;
    // Start is called before the first frame update
    void Start()
    {
        GameObject ScrollView = GameObject.Find("Scroll View");
        pageScrollCs = ScrollView.GetComponent<PageScrollRect>();
        pageScrollCs.NextArrow = NextArrow;
        pageScrollCs.BackArrow = BackArrow;
        if (pageScrollCs.pageIndex == 0)
        {
            pageScrollCs.BackArrow.SetActive(false);
        }
        // The last page is reached when pageIndex equals -sizehikaku; for example, with sizehikaku
        // 3 the next arrow hides at index -3.
        if ((pageScrollCs.pageIndex == -pageScrollCs.sizehikaku))
        {
            pageScrollCs.NextArrow.SetActive(false);
        }

        // During tutorial stage 14, both arrows are hidden whatever the page.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_14)
        {
            pageScrollCs.BackArrow.SetActive(false);
            pageScrollCs.NextArrow.SetActive(false);
        }
    }

    

    public void PushArrowNext()
    {
        pageScrollCs.NextPage();
    }

    public void PushArrowBuck()
    {
        pageScrollCs.BuckPage();
    }
}
