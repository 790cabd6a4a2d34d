/*
 * Play tests for a run: spending stamina, the count-in and pause, steering and dashing, strays and
 * rare cats, obstacle hits, fever, ready items, the result scene and the in-run displays. Most
 * tests call StartRun, which seeds Random with 7, picks ID_NEKO_001, loads Game and finishes the
 * count, so each test begins in RUN mode with the same stray layout. Touch fakes the player's
 * trigger with another object's collider, and Catch repeats it on the first active stray. Shown
 * reads either a Text's string or an Image's sprite name, so display checks can compare plain
 * strings. Logo and Catch are internal, so other test classes in the assembly can call them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class RunTests
{
    /// <summary>
    /// These properties look the objects up again on every access, so they still find them after a
    /// scene reload.
    /// </summary>
    static InGameManager Run { get { return InGameManager.instance; } }
    static GameObject Player { get { return GameObject.Find("PlayerNeko"); } }
    static GameObject Obstacle { get { return GameObject.Find("MapTile").transform.Find("Obstacle").gameObject; } }

    /// <summary>From Main, the start button's scene change, the fade-in and the count's last animation event.</summary>
    static void StartRun()
    {
        // A fixed seed makes stray placement and rare-cat draws repeat from run to run.
        Random.InitState(7);
        Host.LaunchToMain();
        PlayerDataManager.instance.SetNeko(NekoData.NekoId.ID_NEKO_001);
        GameManager.instance.ChangeScene("Game");
        // 130 frames reaches COUNT mode: the count test sees START after 4 frames and COUNT after
        // 124 more, 128 in all.
        EngineHost.Frames(130);
        Logo("CountStart").Finish();
        EngineHost.Frames(2);
    }

    internal static CountLogo Logo(string name)
    {
        return GameObject.Find("Canvas").transform.Find("StartCount/" + name).GetComponent<CountLogo>();
    }

    static GameObject Stray(int i = 0)
    {
        return Run.NormalStrayNekoActiveList[i];
    }

    /// <summary>The player's trigger message for another object's collider (a cat's NekoBox).</summary>
    static void Touch(GameObject other)
    {
        // Obstacles have no NekoBox child, so the object's own BoxCollider2D is sent instead.
        EngineHost.Send(Player, "OnTriggerEnter2D", (other.transform.Find("NekoBox") ?? other.transform).GetComponent<BoxCollider2D>());
    }

    internal static void Catch(int n)
    {
        for (int i = 0; i < n; i++)
        {
            // Every pass touches index 0 of the active list, whichever stray is there now.
            Touch(Stray());
            EngineHost.Frames(10);
        }
    }

    static void Press(string path)
    {
        Host.Press(path, 0);
    }

    static string Shown(string path)
    {
        Transform t = Host.At(path);
        // If a path has neither a Text nor an Image with a sprite, this throws.
        return t.GetComponent<Text>() != null ? t.GetComponent<Text>().text : t.GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void StartingARunSpendsAStaminaPointAndWithNoneThePlayerStaysOnMain()
    {
        Host.LaunchToMain();
        StaminaManager.instance.AddStamina(-1);   // from full, the refill timer starts
        // 4 - 4 = 0: after this no stamina is left, so the game button must leave the player on
        // Main.
        StaminaManager.instance.AddStamina(-4);
        Host.Press("UICanvas/GameButton", 2);
        Assert.Equal("Main", EngineHost.SceneName);
        Assert.Equal(0, StaminaManager.instance.staminaCount);

        // With exactly one point, starting through the ready panel reaches Game and spends it,
        // back to 0.
        StaminaManager.instance.AddStamina(1);
        Press("UICanvas/ReadyButton");
        Host.Press("UICanvas/ReadyPanel/StartButton", 2);
        Assert.Equal("Game", EngineHost.SceneName);
        Assert.Equal(0, StaminaManager.instance.staminaCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ARunCatchesLosesAndEndsOnTheResult()
    {
        StartRun();
        Assert.Equal(InGameManager.INGAMEMODE.RUN, Run.MODE);
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        EngineHost.Frames(120);
        Touch(Stray());
        Touch(Stray());
        EngineHost.Frames(30);
        // The player plus the two caught strays make 3.
        Assert.Equal(3, Run.NekoList.Count);
        Assert.True(Run.score > 0);

        Touch(Obstacle);
        EngineHost.Frames(2);
        // One obstacle hit releases one follower here, 3 to 2.
        Assert.Equal(2, Run.NekoList.Count);

        int fish = PlayerDataManager.instance.fishNum;
        NekoData.NekoId follower = Run.NekoList[1].GetComponent<NekoData>().nekoId;
        // Once the distance is set to 0, the test expects the run to end and Result to load within
        // 60 frames.
        Run.distance = 0;
        EngineHost.Frames(60);
        Assert.Equal("Result", EngineHost.SceneName);
        Assert.True(AudioManager.instance.IsPlayingBGM("06_ingame_result"));
        // The result list is the player's cat first, then the follower that is left.
        Assert.Equal(new[] { NekoData.NekoId.ID_NEKO_001, follower }, Object.FindObjectOfType<ResultNekoFactory>().ResultNekoList);
        ResultNekoMotion[] cats = Object.FindObjectsOfType<ResultNekoMotion>();
        Assert.Equal(2, cats.Length);
        // The test sends OnBecameVisible to each result cat itself before letting the result play
        // out for 150 frames.
        foreach (ResultNekoMotion cat in cats) EngineHost.Send(cat.gameObject, "OnBecameVisible");
        EngineHost.Frames(150);
        Assert.Equal("1", Shown("UICanvas/NekoNum"));
        Assert.Equal(1, CollectNekoNumManager.instance.LoadNekoNum(follower));
        Assert.Equal(1, CollectNekoNumManager.instance.LoadNekoNatuki(NekoData.NekoId.ID_NEKO_001));
        Assert.Equal(1, SaveData.instance.LoadInt("DailyMission" + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO));
        // Each caught stray brings one fish (fishCount 1 per catch in a later test), so two
        // catches give 2.
        Assert.Equal(2, InGameManager.instance.lastFishNum);
        Assert.Equal(fish + 2, PlayerDataManager.instance.fishNum);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheCountStartsTheRunAndAPauseResumesThroughIt()
    {
        Host.LaunchToMain();
        GameManager.instance.ChangeScene("Game");
        EngineHost.Frames(4);
        Assert.Equal(InGameManager.INGAMEMODE.START, Run.MODE);
        Assert.True(FadeManager.instance.IsFade);
        Assert.Equal("04_ingame", Scenes.PlayingBGM());
        EngineHost.Frames(124);
        Assert.Equal(InGameManager.INGAMEMODE.COUNT, Run.MODE);
        // The Count3 logo's animation-event methods are called by hand in order: its sound plays,
        // Count2 is shown and Count3 is hidden.
        CountLogo three = Logo("Count3");
        three.PlayCountSE();
        three.CountDown();
        three.FinishAnima();
        Assert.True(GameObject.Find("AudioManager").transform.Find("SE/07_countdown").GetComponent<AudioSource>().isPlaying);
        Assert.True(Logo("Count2").gameObject.activeSelf);
        Assert.False(three.gameObject.activeSelf);
        Logo("CountStart").Finish();
        EngineHost.Frames(2);
        Assert.Equal(InGameManager.INGAMEMODE.RUN, Run.MODE);

        Press("Canvas/StopButton");
        Vector3 stray = Stray().transform.position, player = Player.transform.position;
        float distance = Run.distance;
        // After Restart the count runs again; 90 frames later nothing has moved and the distance
        // is unchanged, so the pause and the recount froze the run.
        Press("Canvas/RestartButton");
        EngineHost.Frames(90);
        Assert.Equal(InGameManager.INGAMEMODE.COUNT, Run.MODE);
        Assert.Equal(stray, Stray().transform.position);
        Assert.Equal(player, Player.transform.position);
        Assert.Equal(distance, Run.distance);
        Logo("CountStart").Finish();
        EngineHost.Frames(2);
        Assert.Equal(InGameManager.INGAMEMODE.RUN, Run.MODE);
        // Only after the count finishes again does the stray move away from its paused position.
        Assert.NotEqual(stray, Stray().transform.position);

        Press("Canvas/EndButton");
        EngineHost.Frames(60);
        Assert.Equal("Main", EngineHost.SceneName);
        Assert.True(AudioManager.instance.IsPlayingBGM("01_home"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void InputTurnsThePlayerAndADashRunsOutIntoFatigue()
    {
        StartRun();
        NekoMotion cat = Player.GetComponent<NekoMotion>();
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        EngineHost.Frame();
        // From upward input the heading turns only to 3 degrees in one frame.
        Assert.Equal(3f, Mathf.Atan2(cat.direction.y, cat.direction.x) * 180 / Mathf.PI, 3);
        Assert.Equal(4f, cat.rigidbody2DCs.velocity.magnitude, 3);    // speed 3 + sub skill 1

        CrossPlatformInputManager.SetButtonDown("Dash");
        EngineHost.Frame();
        Assert.Equal(6f, cat.speed, 3);    // (3 + 2 + 1) x dash skill 1
        // 65 frames of 0.1 s give 6.5 s, past the 6 s the gauge lasts.
        EngineHost.Frames(65, 0.1f);    // the gauge of stamina 5 + 1 runs out after 6 s
        Assert.True(cat.fatigueFlag);
        Assert.Equal(3f, cat.rigidbody2DCs.velocity.magnitude, 3);
        Assert.Equal(0f, GameObject.Find("NekoStamina").GetComponent<Image>().fillAmount);
        float empty = cat.dashTime;
        CrossPlatformInputManager.SetButtonUp("Dash");
        EngineHost.Frames(10, 0.1f);
        // For the first 1 s after Dash is released (10 frames of 0.1 s), dashTime does not refill;
        // it rises during the next second.
        Assert.Equal(empty, cat.dashTime);
        EngineHost.Frames(10, 0.1f);
        Assert.True(cat.dashTime > empty);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StraysAppearOutsideTheViewFromThePlayersTableAndAreParkedWhenTheyLeave()
    {
        StartRun();
        // A run starts with three active strays, all circling and each showing its fish.
        Assert.Equal(3, Run.NormalStrayNekoActiveList.Count);
        foreach (GameObject neko in Run.NormalStrayNekoActiveList)
        {
            Assert.Equal(NekoData.NekoState.NEKOSTATE_CIRCLING, neko.GetComponent<NekoData>().nekoState);
            Assert.True(neko.transform.Find("fishAnimatorPrefab").gameObject.activeSelf);
        }
        GameObject left = Stray();
        // Leaving the DestroyArea parks the stray at (0, 310, 0) and takes it off the active list;
        // the loop then waits up to 30 frames for a replacement.
        EngineHost.Send(GameObject.Find("DestroyArea"), "OnTriggerExit2D", left.transform.Find("NekoBox").GetComponent<BoxCollider2D>());
        Assert.Equal(new Vector3(0, 310, 0), left.transform.position);
        Assert.Equal(2, Run.NormalStrayNekoActiveList.Count);
        for (int i = 0; i < 30 && Run.NormalStrayNekoActiveList.Count < 3; i++) EngineHost.Frame();
        Vector3 offset = Run.NormalStrayNekoActiveList[2].transform.position - Player.transform.position;
        Assert.True(Mathf.Abs(offset.x) >= 8.99f || Mathf.Abs(offset.y) >= 4.99f);    // outside the 18 x 10 view

        // With seed 7, the rare cat in slot 2 of the cat table is among the strays, and its image
        // is on the cut-in.
        NekoData rare = Scenes.Cats[2].GetComponent<NekoData>();
        Assert.Contains(Run.StrayNekoActiveList, o => o.GetComponent<NekoData>().nekoId == rare.nekoId);
        Assert.Equal(rare.GetImage(), GameObject.Find("CutIn").transform.Find("NekoImage").GetComponent<Image>().sprite);

        Assert.Equal(new[] { "Toy" }, GameObject.FindGameObjectsWithTag("Toy").Select(o => o.name));
        Assert.Equal(new[] { "Obstacle" }, GameObject.FindGameObjectsWithTag("Obstacle").Select(o => o.name));
        EngineHost.Frames(60);
        // The XOR checks that exactly one of Mission1 and Mission2 exists.
        Assert.True(GameObject.Find("Mission1") == null ^ GameObject.Find("Mission2") == null);

        // a stray getting away turns from the player in its range
        NekoMotion away = Stray().GetComponent<NekoMotion>();
        away.GetComponent<NekoData>().nekoState = NekoData.NekoState.NEKOSTATE_GETAWAY;
        away.transform.position = Player.transform.position + new Vector3(50, 0, 0);
        away.direction = new Vector2(-1, 0);
        away.PlungingGetawayfrag = true;
        EngineHost.Frames(120);
        // The stray starts 50 units right of the player, facing left; a positive x velocity means
        // it has turned away.
        Assert.True(away.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFullGaugeStartsAFeverThatHoldsTheDistanceUntilItDrains()
    {
        StartRun();
        FiverBarManager fever = FiverBarManager.instance;
        Touch(Stray());
        // One catch adds 1/20 = 0.05, so 20 catches fill the gauge.
        Assert.Equal(1f / 20, fever.fiverGauge, 4);
        // 0.96 + 0.05 = 1.01 fills the gauge, which starts the fever.
        fever.fiverGauge = 0.96f;
        Touch(Stray());
        EngineHost.Frame();
        Assert.True(fever.infiver);
        Assert.True(FadeManager.instance.IsFade);
        EngineHost.Frames(40);
        Assert.True(AudioManager.instance.IsPlayingBGM("07_ingame_fever"));
        // During the fever the player sits at y -200, followers lie below -150 and every stray's
        // NekoBoxCollider is active.
        Assert.Equal(-200f, Player.transform.position.y, 3);
        Assert.True(Run.NekoList[2].transform.position.y < -150);
        Assert.All(Run.StrayNekoList, o => Assert.True(o.transform.Find("NekoBoxCollider").gameObject.activeSelf));

        float distance = Run.distance;
        EngineHost.Frames(180);
        Assert.Equal(distance, Run.distance);
        Assert.InRange(fever.fiverGauge, 0.75f, 0.85f);    // 0.1 a second once the fade is over
        fever.fiverGauge = 0.05f;
        EngineHost.Frames(120);
        Assert.False(fever.infiver);
        // After a fever the gauge needs 25 catches instead of 20.
        Assert.Equal(25, fever.gaugeMaxNum);
        Assert.True(AudioManager.instance.IsPlayingBGM("04_ingame"));
        Assert.False(AudioManager.instance.IsPlayingBGM("07_ingame_fever"));
        Assert.InRange(Player.transform.position.y, -1f, 1f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReadyItemsArePaidForAndTakeEffectInTheNextRunOnly()
    {
        Host.LaunchToMain();
        // With no fish left, buying an item must fail.
        PlayerDataManager.instance.SubFish(PlayerDataManager.instance.fishNum);
        Press("UICanvas/ReadyButton");
        EngineHost.Frame();
        Assert.Equal("Tama", Shown("UICanvas/ReadyPanel/Name"));
        Assert.Equal("スピード 4", Shown("UICanvas/ReadyPanel/Speed"));
        Press("UICanvas/ReadyPanel/Item_SPEED_UP");
        Assert.NotNull(GameObject.Find("ErrorNyantikeTradePanel(Clone)"));
        Assert.Equal("SPEED_UP_off", Shown("UICanvas/ReadyPanel/Item_SPEED_UP"));

        PlayerDataManager.instance.AddFish(250);
        Press("UICanvas/ReadyPanel/Item_SPEED_UP");
        // A press buys the item for 100 (250 to 150), a second press refunds it (back to 250), and
        // a third buys it again and shows it on.
        Assert.Equal(150, PlayerDataManager.instance.fishNum);
        Press("UICanvas/ReadyPanel/Item_SPEED_UP");
        Assert.Equal(250, PlayerDataManager.instance.fishNum);
        Press("UICanvas/ReadyPanel/Item_SPEED_UP");
        Assert.Equal("SPEED_UP_on", Shown("UICanvas/ReadyPanel/Item_SPEED_UP"));

        Press("UICanvas/ReadyPanel/StartButton");
        EngineHost.Frames(3);
        Assert.Equal(2f, SkillManager.instance.SpeedUpValue);    // Tama's sub skill 1 + the item 1
        Assert.Equal(1.1f, SkillManager.instance.ScoreUpValue, 4);    // Tama's leader skill
        GameManager.instance.ChangeScene("Game");
        EngineHost.Frames(3);
        // The next Game load, without the ready panel, resets the bonus to 1, so the item counted
        // for one run only.
        Assert.Equal(1f, SkillManager.instance.SpeedUpValue);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheResultSkipsToTheScoreWithTheSkillKeepsItAsHighScoreAndGoesHome()
    {
        StartRun();
        Catch(1);
        EngineHost.Frames(60);
        Run.distance = 0;
        EngineHost.Frames(3);
        long score = InGameManager.instance.lastScoreNum;
        // The score carried into the result is larger than the run's own score.
        Assert.True(score > InGameManager.instance.score);
        Press("UICanvas/SkipButton");
        EngineHost.Frame();
        // Skip shows the final score at once, saves it as the high score and shows NewRecord.
        Assert.Equal(score.ToString(), Shown("UICanvas/Score"));
        Assert.Equal(score.ToString(), SaveData.instance.LoadString(SaveData.HIGH_SCORE_KEY, "0"));
        Assert.NotNull(GameObject.Find("NewRecord"));

        Press("UICanvas/NextButton");
        EngineHost.Frame();
        Assert.Equal("Main", EngineHost.SceneName);
        Assert.True(AudioManager.instance.IsPlayingBGM("01_home"));
        Assert.False(AudioManager.instance.IsPlayingBGM("06_ingame_result"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheDisplaysFollowTheRun()
    {
        StartRun();
        Catch(1);
        EngineHost.Frames(60);
        Assert.Equal("1", Shown("Canvas/NekoCountText"));
        // 3 base speed + sub skill 1 = 4, the same as the velocity check in the steering test.
        Assert.Equal("4", Shown("Canvas/NekoSpeedText"));
        ZoomCamera2D zoom = GameObject.Find("Main Camera").GetComponent<ZoomCamera2D>();
        // With a follower in the line the camera zooms out past its size of 5.
        Assert.True(zoom.size > 5f);
        float settled = zoom.size;
        long score = Run.score;
        EngineHost.Frames(59);
        Assert.Equal(settled, zoom.size);   // the zoom stops on its target
        EngineHost.Frame();
        // The DestroyArea follows the zoom: at size 6, for example, it is (3, 1.5) x 6 x 5 = (90,
        // 45).
        Assert.Equal(new Vector2(3f, 1.5f) * zoom.size * 5f, GameObject.Find("DestroyArea").GetComponent<BoxCollider2D>().size);
        Assert.InRange(Run.score - score, 99, 101);   // 100 a second for one cat
        Assert.Equal(zoom.size.ToString(), Shown("Canvas/CameraDistanceText"));
        int distance = (int)Run.distance;
        // A distance of 37, for example, shows number_7 in Distance0 and number_3 in Distance1.
        Assert.Equal("number_" + distance % 10, Shown("Canvas/Distance0"));
        Assert.Equal("number_" + distance / 10, Shown("Canvas/Distance1"));
        Assert.Equal("number_1", Shown("Canvas/Captured0"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- rules ----

    [Fact]
    public void AnObstacleReleasesHitsLessCharismaButAtLeastOneAndNeverThePlayer()
    {
        StartRun();
        Catch(3);
        NekoMotion cat = Player.GetComponent<NekoMotion>();
        Touch(Obstacle);
        Touch(Obstacle);    // within the 2 s hit timer
        EngineHost.Frame();
        // Catch(3) makes a line of 4; the first hit releases one (4 to 3), and the second hit,
        // within the timer, does not count.
        Assert.Equal(3, Run.NekoList.Count);
        Assert.Equal(1, Run.hitCount);
        Assert.Equal(0, Run.nekoContinuity);
        cat.release = 3;    // 3 - charisma 1
        // A release of 3 less charisma 1 frees 2 of the 3 cats, leaving only the player.
        EngineHost.Frame();
        Assert.Single(Run.NekoList);
        cat.release = 5;
        EngineHost.Frame();
        // Even a release of 5 never takes the player off the list.
        Assert.Equal(Player, Run.NekoList.Single());
        EngineHost.Frames(120);
        Touch(Obstacle);
        // Once 120 frames have passed the hit timer has run out, and a new hit counts.
        Assert.Equal(2, Run.hitCount);
    }

    [Fact]
    public void OnlyAStrayPastItsShortInvincibilityIsCaughtAndEveryFifthCatchAddsASecond()
    {
        StartRun();
        GameObject first = Stray();
        Touch(first);
        // A second touch on a stray already in the line adds nothing and takes no second fish.
        Touch(first);
        Assert.Equal(2, Run.NekoList.Count);
        Assert.Equal(1, first.GetComponent<NekoMotion>().nekoListNum);
        Assert.Equal(1, Run.fishCount);
        Touch(Obstacle);
        EngineHost.Frame();
        Touch(first);
        // Straight after being released by an obstacle, the stray cannot be caught again; after 70
        // frames it can.
        Assert.Single(Run.NekoList);
        EngineHost.Frames(70);
        Touch(first);
        Assert.Equal(2, Run.NekoList.Count);
        Assert.Equal(1, Run.fishCount);    // its fish was taken the first time

        Catch(3);
        // The first stray was caught twice, and 3 more catches make 5, which resets ConnectCatTime
        // and shows one second added.
        Assert.Equal(0f, Run.ConnectCatTime);
        EngineHost.Frames(60);
        Assert.Equal("number_1", Shown("Canvas/UpDistance/Num0"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheMapTakesEachTileFromAllItsPrefabs()
    {
        EngineHost.Reset();
        Random.InitState(7);
        GameObject factory = new GameObject("MapFactory");
        // While the object is inactive, AddComponent holds back Awake, so the prefabs and yCount
        // are set before the factory builds.
        factory.SetActive(false);
        MapFactory map = factory.AddComponent<MapFactory>();
        map.mapGameObject = new[] { EngineHost.CreatePrefab("Grass"), EngineHost.CreatePrefab("Sand") };
        map.yCount = 1;
        factory.SetActive(true);
        Assert.NotNull(GameObject.Find("Grass"));
        // With the seed fixed at 7, one row of tiles is expected to contain both prefabs.
        Assert.NotNull(GameObject.Find("Sand"));
    }

    [Fact]
    public void ARareCatNeedsItsStartConditionsAtSetUpAndItsEmergenceConditions()
    {
        Host.LaunchToMain();
        RareNekoData rare = Scenes.Cats[2].GetComponent<RareNekoData>();
        EngineHost.SetField(rare, "_emergenceProbability", 0f);
        GameManager.instance.ChangeScene("Game");
        EngineHost.Frames(30);
        // At emergence probability 0 no rare cat is set up.
        Assert.DoesNotContain(Run.StrayNekoActiveList, o => o.GetComponent<NekoData>().nekoRarity == NekoData.NekoRarity.NEKO_RERA);
        EngineHost.SetField(rare, "_emergenceProbability", 100f);
        // Even at probability 100, a connected minimum of -1 still leaves no rare cat among the
        // strays.
        EngineHost.SetField(rare, "_connectedMinNum", -1f);
        GameManager.instance.ChangeScene("Game");
        EngineHost.Frames(30);
        Assert.DoesNotContain(Run.StrayNekoActiveList, o => o.GetComponent<NekoData>().nekoRarity == NekoData.NekoRarity.NEKO_RERA);
    }
}
