/*
 * Plays the tutorial from a fresh save through each TutorialManager stage. It presses buttons,
 * advances frames and catches cats with the RunTests helpers, checking the scene, stage, on-screen
 * texts, and which locked button and arrow are active at each step. Frame counts after presses are
 * sized to the timed texts, scene loads and run lengths. Changing an animation or run length in
 * the game can therefore shift which stage an assertion sees. The second test enters at a late
 * stage by setting nowTutorialStage directly.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Stage = TutorialManager.TUTORIARUSTAGE;

public class TutorialTests
{
    static Stage Now { get { return TutorialManager.instance.nowTutorialStage; } }
    static InGameManager Run { get { return InGameManager.instance; } }

    /// <summary>A press: the button's onClick, or a panel's BackButton.</summary>
    static void Press(string path, int frames = 3)
    {
        Transform t = Host.At(path);
        // UnityEvent.Invoke ignores the button's interactable flag, so Guided is what checks that
        // the pressed button was actually unlocked. A path with neither component fails with a
        // NullReferenceException.
        if (t.GetComponent<Button>() != null) t.GetComponent<Button>().onClick.Invoke();
        else t.GetComponent<BackButton>().PushButton();
        EngineHost.Frames(frames);
    }

    /// <summary>The tutorial texts now on screen.</summary>
    static string[] Texts()
    {
        // Instantiated objects carry the "(Clone)" suffix, which is why the expected names include
        // it.
        return Object.FindObjectsOfType<TutorialText>().Select(t => t.name).ToArray();
    }

    /// <summary>Of the buttons the scene's TutorialObjActive locks, only this one is open, and only this arrow shows.</summary>
    static void Guided(string button, string arrow)
    {
        // The private Offbutton field is read by reflection, so renaming it makes GetValue fail on
        // a null FieldInfo.
        Button[] locked = (Button[])typeof(TutorialObjActive).GetField("Offbutton", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(Object.FindObjectOfType<TutorialObjActive>());
        // Passing null means none of the locked buttons may be interactable. Otherwise exactly one
        // may be, compared by name.
        Assert.Equal(button == null ? new string[0] : new[] { button }, locked.Where(b => b.interactable).Select(b => b.name));
        // FindObjectsOfType sees only active objects, so this requires exactly one visible Image
        // whose name ends in "Arrow".
        Assert.Equal(arrow == null ? new string[0] : new[] { arrow }, Object.FindObjectsOfType<Image>().Where(i => i.name.EndsWith("Arrow")).Select(i => i.name));
    }

    [Fact]
    public void AFirstLaunchWalksTheTutorialStageByStageToMainAndTheNextLaunchSkipsIt()
    {
        string prefs = Host.Launch();
        Scenes.TapTitle();
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Assert.Equal(Stage.TUTORIAL_1, Now);
        Guided(null, null);

        // stage 2: two timed texts fading in, then the next button
        Press("UICanvas/TutorialButton", 170);
        Assert.Equal("TutorialGame", EngineHost.SceneName);
        Image text = Object.FindObjectOfType<TutorialText>().GetComponent<Image>();
        Assert.Equal(new[] { "TutorialText2(Clone)" }, Texts());
        Assert.True(text.GetComponent<TutorialText>().isFade && text.color.a < 1);
        EngineHost.Frames(60);
        Assert.True(text.GetComponent<TutorialText>().used && text.color.a == 1);
        // After 180 more frames the third text replaces it, and the next button still needs
        // another 150 frames to appear.
        EngineHost.Frames(180);
        Assert.Equal(new[] { "TutorialText3(Clone)" }, Texts());
        Assert.Null(GameObject.Find("TutorialNextButton"));
        EngineHost.Frames(150);

        // stage 3: no catching while the first texts run, 7 s each
        Press("UICanvas/TutorialNextButton", 130);
        Assert.Equal("TutorialGame2", EngineHost.SceneName);
        Assert.Equal(Stage.TUTORIAL_3, Now);
        // Finishing the count logo skips the countdown so catching can start.
        RunTests.Logo("CountStart").Finish();
        EngineHost.Frames(2);
        Assert.Equal(new[] { "TutorialText4(Clone)" }, Texts());
        RunTests.Catch(1);
        Assert.Single(Run.NekoList);
        // 28 seconds of frames carry past the stage-3 texts into stage 4.
        EngineHost.Frames(28 * 60);

        // stage 4: five cats caught, counted on the text, the clear image
        Assert.Equal(Stage.TUTORIAL_4, Now);
        Assert.Equal(new[] { "TutorialText8(Clone)" }, Texts());
        // Five catches show number_5 and the clear image, and the fever gauge stays at 0.
        RunTests.Catch(5);
        Transform shown = Object.FindObjectOfType<TutorialText>().transform;
        Assert.Equal("number_5", shown.Find("Num1").GetComponent<Image>().sprite.name);
        Assert.True(shown.Find("ClearImage").gameObject.activeSelf);
        Assert.Equal(0f, FiverBarManager.instance.fiverGauge);
        // Three seconds lead to stage 5, and seven more to stage 6, where the gauge starts at 0.7
        // and six catches start the fever.
        EngineHost.Frames(3 * 60);
        Assert.Equal(Stage.TUTORIAL_5, Now);
        EngineHost.Frames(7 * 60);

        // stage 6: the gauge starts at 0.7, six more cats start the fever, its end ends the tutorial game
        Assert.Equal(Stage.TUTORIAL_6, Now);
        Assert.Equal(0.7f, FiverBarManager.instance.fiverGauge);
        RunTests.Catch(6);
        Assert.True(FiverBarManager.instance.infiver);
        Assert.Equal(new[] { "TutorialText11(Clone)" }, Texts());
        // Twelve seconds outlast the fever and return to TutorialMain at stage 7, with the home
        // BGM playing.
        EngineHost.Frames(12 * 60);

        // stages 7-9: the gift, the present menu, its back button, the park button
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Assert.Equal(Stage.TUTORIAL_7, Now);
        Assert.Equal("01_home", Scenes.PlayingBGM());
        Assert.Null(GameObject.Find("TutorialButton"));
        Guided("PresentButton", "PresentArrow");
        // Closing the tutorial panel and collecting through the present menu moves the guide to
        // the back button, and that press brings stage 9 with the middle panel closed.
        Press("UICanvas/PanelMaker/TutorialPanel1(Clone)/PresentButton");
        Press("UICanvas/PresentButton");
        Press("UICanvas/MiddlePanelMaker/PresentMenuPanel(Clone)/AllGetButton");
        Press("UICanvas/MiddlePanelMaker/PresentMenuPanel(Clone)/AllGetPresentPanel(Clone)/GetButton");
        Guided("PanelBackButton", "PanelBackArrow");
        Press("UICanvas/PanelBackButton");
        Assert.Equal(Stage.TUTORIAL_9, Now);
        Assert.False(GameObject.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>().CheckPanel());
        Guided("ParkButton", "ParkArrow");
        Press("UICanvas/PanelMaker/TutorialPanel2(Clone)/BackButton");

        // stages 10-13: park, capsule, park
        Press("UICanvas/ParkButton", 60);
        Assert.Equal("TutorialTestPark", EngineHost.SceneName);
        Guided("BillingButton", "GatyaArrow");
        Press("UICanvas/BillingButton");
        Guided("NormalButton", "GatyaArrow");
        Press("UICanvas/NormalButton");
        Press("UICanvas/MiddlePanelMaker/NormalGatyaPanel(Clone)/YesButton");
        Assert.Equal("CapsuleOpen", EngineHost.SceneName);
        // A held drag from y 900 to 300 works the capsule, Result forces its outcome, and a later
        // click returns to the park at stage 12.
        EngineHost.SetMousePosition(new Vector3(360, 900));
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMousePosition(new Vector3(360, 300));
        EngineHost.Frame();
        EngineHost.SetMouseButton(0, false);
        Object.FindObjectOfType<CapsuleAnimater>().Result();
        EngineHost.Frames(60);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frames(2);
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frames(3);
        Assert.Equal(Stage.TUTORIAL_12, Now);
        Guided("ParkButton", "ParkArrow");
        Press("UICanvas/PanelMaker/TutorialPanel3(Clone)/BackButton");
        Press("UICanvas/ParkButton", 60);
        Assert.Equal(Stage.TUTORIAL_13, Now);
        Guided("MainButton", "MainArrow");
        Press("UICanvas/MainButton", 60);

        // stages 14-15: the dictionary's arrow leads to the drawn toy's cat, then the game button
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Guided("DictionaryButton", "DictionaryArrow");
        Press("UICanvas/DictionaryButton");
        Transform cats = Host.At("UICanvas/MiddlePanelMaker/NekoDictionaryPanel(Clone)/Scroll View/Content");
        // Child 0 keeps the dictionary's arrow and child 2 removes it. The change button then sets
        // the player's cat to ID_NEKO_038.
        cats.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Assert.NotNull(GameObject.Find("TutorialArrow"));
        cats.GetChild(2).GetComponent<Button>().onClick.Invoke();
        Assert.Null(GameObject.Find("TutorialArrow"));
        Press("UICanvas/MiddlePanelMaker/NekoDictionaryPanel(Clone)/ChangeButton");
        Assert.Equal(NekoData.NekoId.ID_NEKO_038, PlayerDataManager.instance.neko);
        Guided("GameButton", "GameArrow");

        // stage 16: a real run, its result, back to the tutorial main and the last gift
        Press("UICanvas/GameButton", 130);
        Assert.Equal("Game", EngineHost.SceneName);
        Assert.Equal(Stage.TUTORIAL_16, Now);
        RunTests.Logo("CountStart").Finish();
        EngineHost.Frames(2);
        RunTests.Catch(1);
        // 62 seconds let the run end. The skip and next buttons lead back to TutorialMain with the
        // daily catch mission counted once.
        EngineHost.Frames(62 * 60);
        Press("UICanvas/SkipButton", 1);
        Press("UICanvas/NextButton");
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Assert.Equal(1, SaveData.instance.LoadInt("DailyMission" + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO));
        Guided(null, null);
        Press("UICanvas/PanelMaker/TutorialPanel4(Clone)/PresentButton");
        Assert.Equal("Main", EngineHost.SceneName);
        // The last gift ends the tutorial in Main and resets the mission counter. Loading
        // NEED_TUTORIAL_KEY with a default of 1 means the key must exist and hold 0.
        Assert.Equal(Stage.TUTORIAL_END, Now);
        Assert.Equal(0, SaveData.instance.LoadInt("DailyMission" + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO));
        Assert.Equal(0, SaveData.instance.LoadInt(SaveData.NEED_TUTORIAL_KEY, 1));

        // the last gift is collected once
        int fish = PlayerDataManager.instance.fishNum;
        Press("UICanvas/PresentButton");
        Press("UICanvas/MiddlePanelMaker/PresentMenuPanel(Clone)/AllGetButton");
        Press("UICanvas/MiddlePanelMaker/PresentMenuPanel(Clone)/AllGetPresentPanel(Clone)/GetButton");
        // The gift gives 300 fish, and a second AllGetPresent adds nothing because the stock is
        // already empty.
        Assert.Equal(fish + 300, PlayerDataManager.instance.fishNum);
        PresentStock.instance.AllGetPresent();
        Assert.Equal(fish + 300, PlayerDataManager.instance.fishNum);
        Assert.Empty(EngineHost.Exceptions);

        // the next launch, from what reached the prefs file, goes straight to Main
        EngineHost.Frames(2);
        Host.Launch(prefs);
        Scenes.TapTitle();
        Assert.Equal("Main", EngineHost.SceneName);
        Assert.Equal(fish + 300, PlayerDataManager.instance.fishNum);
        Assert.Empty(PresentStock.instance.presents);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LeavingTheLastRunEarlyStepsBackToStage15AndTheGameButtonRunsItAgain()
    {
        Host.Launch();
        Scenes.TapTitle();
        // Entering at stage 15 directly, the game button moves to 16. Leaving the run early
        // through EndButton steps back to 15, and pressing the game button again re-enters 16.
        TutorialManager.instance.nowTutorialStage = Stage.TUTORIAL_15;
        Press("UICanvas/GameButton", 130);
        RunTests.Logo("CountStart").Finish();
        EngineHost.Frames(2);
        Press("Canvas/EndButton", 60);
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Assert.Equal(Stage.TUTORIAL_15, Now);
        Press("UICanvas/GameButton");
        Assert.Equal("Game", EngineHost.SceneName);
        Assert.Equal(Stage.TUTORIAL_16, Now);
        Assert.Empty(EngineHost.Exceptions);
    }
}
