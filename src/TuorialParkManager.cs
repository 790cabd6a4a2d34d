/*
 * Sets up the park screen for the tutorial: on Start it turns off the tutorial objects, then in
 * stage 10 disables the listed buttons and re-enables only the gacha button, and in stage 13
 * re-enables only the main button and moves the arrow from gacha to main.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuorialParkManager : MonoBehaviour {

    [SerializeField]
    Button MainButton;
    [SerializeField]
    Button GatyaButton;

    [SerializeField]
    GameObject MainArrow;
    [SerializeField]
    GameObject GatyaArrow;

    [SerializeField]
    TutorialObjActive tutorialobjSet;

	void Start () {

        TutorialManager.instance.ObjActiveOff();
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_10)
        {
            tutorialobjSet.buttonoff();
            GatyaButton.interactable = true;
        }

        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_13)
        {
            tutorialobjSet.buttonoff();
            MainButton.interactable = true;
            GatyaArrow.SetActive(false);
            MainArrow.SetActive(true);
        }
	}
}
