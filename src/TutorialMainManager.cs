/*
 * Sets up the main screen for the tutorial stage it is entered in, then moves the guidance from
 * button to button as the player goes through it. Each step first disables the buttons listed in
 * tutorialobjSet, then makes only the target button usable and shows its arrow, sometimes opening
 * a guide panel through the PanelMaker object. Start handles stages 7, 14 and 16, while the
 * SetTutorial methods act only when the stage is 8, 9 or 15 respectively and otherwise do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMainManager : MonoBehaviour {

    [SerializeField]
    Button PresentButton;

    [SerializeField]
    Button DictinaryButton;
    
    [SerializeField]
    Button GameButton;

    [SerializeField]
    Button ParkButton;
    [SerializeField]
    Button panelBackButton;

    [SerializeField]
    GameObject Dictinaryrrow;

    [SerializeField]
    GameObject GameArrow;

    [SerializeField]
    GameObject PresentArrow;

    [SerializeField]
    GameObject panelBackArrow;

    [SerializeField]
    GameObject parkArrow;

    [SerializeField]
    GameObject TutorialButton;

    [SerializeField]
    TutorialObjActive tutorialobjSet;

    [SerializeField]
    GameObject TutorialPanel1;
    [SerializeField]
    GameObject TutorialPanel2;
    [SerializeField]
    GameObject TutorialPanel4;
    //シングルトンインスタンス
    public static TutorialMainManager instance { get { return _instance; } }
    static TutorialMainManager _instance = null;

    /// <summary>
    /// A second instance destroys itself so instance keeps the first one; unlike TutorialManager,
    /// this object is not kept across scene loads.
    /// </summary>
    void Awake() {
        if (instance != null) {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }

    void Start () {

        // The tutorial button stays visible only in stage 1 and is hidden in every other stage.
        if(TutorialManager.instance.nowTutorialStage != TutorialManager.TUTORIARUSTAGE.TUTORIAL_1)
        {
            TutorialButton.SetActive(false);
        }

        // Stage 7 leaves only the present button usable, shows its arrow and opens the first guide
        // panel at the origin.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_7)
        {
            tutorialobjSet.buttonoff();
            PresentButton.interactable = true;
            PresentArrow.SetActive(true);
            PanelMaker panelmaker = GameObject.Find("PanelMaker").GetComponent<PanelMaker>();
            panelmaker.CreatePanel(TutorialPanel1, Vector2.zero);
        }

        // Stage 14 moves the arrow from the game button to the dictionary button and enables only
        // the dictionary button.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_14)
        {
            tutorialobjSet.buttonoff();
            DictinaryButton.interactable = true;
            Dictinaryrrow.SetActive(true);
            GameArrow.SetActive(false);
        }

        // Stage 16 disables the listed buttons and opens TutorialPanel4, enabling no button here.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_16)
        {
            tutorialobjSet.buttonoff();
            PanelMaker panelmaker = GameObject.Find("PanelMaker").GetComponent<PanelMaker>();
            panelmaker.CreatePanel(TutorialPanel4, Vector2.zero);
        }

    }

    //6シーン目に進んだ時
    public void SetTutorial6()
    {
        // Stage 8 moves the guidance from the present button to the panel back button.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_8)
        {
            tutorialobjSet.buttonoff();
            panelBackButton.interactable = true;
            panelBackArrow.SetActive(true);
            PresentArrow.SetActive(false);
        }

    }

    //7シーン目に進んだ時
    public void SetTutorial7()
    {
        // Stage 9 opens TutorialPanel2, enables the park button and swaps the back arrow for the
        // park arrow.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_9)
        {
            tutorialobjSet.buttonoff();
            PanelMaker panelmaker = GameObject.Find("PanelMaker").GetComponent<PanelMaker>();
            panelmaker.CreatePanel(TutorialPanel2, Vector2.zero);

            ParkButton.interactable = true;
            parkArrow.SetActive(true);
            panelBackArrow.SetActive(false);
        }
    }

    //9シーン目・タップ押した時
    public void SetTutorial13()
    {
        // Stage 15 moves the arrow from dictionary to game and enables the game button.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_15)
        {
            tutorialobjSet.buttonoff();
            GameButton.interactable = true;
            Dictinaryrrow.SetActive(false);
            GameArrow.SetActive(true);
        }
    }

    //13シーン目・次へ
    public void TutorialNextButtom()
    {
        // The stage advances before ChangeScene, so the scene loaded is the one mapped to the next
        // stage.
        TutorialManager.instance.NextTutorialStage();
        TutorialManager.instance.ChangeScene();
    }

}
