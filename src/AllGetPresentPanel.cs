/*
 * Claims every stocked present through PresentStock and closes the panel; the back button only
 * plays a sound and closes it.
 */
using UnityEngine;

public class AllGetPresentPanel : MonoBehaviour {

    public void PushAllGetButton()
    {
        AudioManager.instance.PlaySE("01_decision");
        PresentStock.instance.AllGetPresent();
        // During tutorial step 7, claiming everything advances the tutorial to step 8.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_7)
        {
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_8;
            TutorialMainManager.instance.SetTutorial6();
        }
        Destroy(gameObject);
    }

    public void PushBackButton()
    {
        AudioManager.instance.PlaySE("01_decision");
        Destroy(gameObject);
    }

}
