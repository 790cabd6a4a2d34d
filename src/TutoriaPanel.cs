/*
 * Hands the present attached to this panel, stamped with the current time, to PresentStock, and in
 * stage 16 also finishes the tutorial.
 */
using UnityEngine;
using System;

public class TutoriaPanel : MonoBehaviour {

    public void Present()
    {
        PresentData gift = gameObject.GetComponent<PresentData>();
        gift.presentDate = DateTime.Now;
        PresentStock.instance.AddPresent(gift);

        // In stage 16 this ends the tutorial: the Main scene loads, the stage becomes
        // TUTORIAL_END, the daily and weekly missions are initialised, NeedTutorialKey is saved as
        // 0 and a fade-in starts.
        if(TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_16)
        {
            GameManager.instance.ChangeScene("Main");
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_END;
            DailyMissonManager.instance.InitDailymission();
            WeeklyMissionManager.instance.InitWeeklyMission();
            SaveData.instance.Set("NeedTutorialKey", 0);
            FadeManager.instance.BlackFadeStart(1.5F, Fade.FADE_TYPE.FADE_IN);
        }
    }   
}
