/*
 * Prepares the capsule screen for tutorial stages 11 and 12. In stage 11 only the gacha button is
 * left usable; in stage 12 a guide panel opens, gacha is disabled and the park button and its
 * arrow take over.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialCapsuleManager : MonoBehaviour {

    [SerializeField]
    Button ParkButton;
    [SerializeField]
    Button GatyaButton;

    [SerializeField]
    GameObject ParkArrow;
    [SerializeField]
    GameObject GatyaArrow;

    [SerializeField]
    GameObject Panel3;

    [SerializeField]
    TutorialObjActive tutorialobjSet;

    void Start () {
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_11) {
            tutorialobjSet.buttonoff();
            GatyaButton.interactable = true;
        }

        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_12) {
            // PanelMaker is looked up by object name, so the scene needs an object called
            // PanelMaker with that component when stage 12 starts here.
            PanelMaker panelmaker = GameObject.Find("PanelMaker").GetComponent<PanelMaker>();
            panelmaker.CreatePanel(Panel3, Vector2.zero);

            tutorialobjSet.buttonoff();
            ParkButton.interactable = true;
            GatyaButton.interactable = false;
            GatyaArrow.SetActive(false);
            ParkArrow.SetActive(true);
        }

	}


}
