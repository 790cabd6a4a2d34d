/*
 * Runs the capsule machine through its scenes on the engine host. Each test launches through Host
 * and reaches the machine, presses buttons by invoking onClick or by calling their handlers, moves
 * the mouse between frames, then checks fish, tickets, saved table counts, owned toys, scene names
 * and music. ToMachine, Tap and Draw carry a test from Main to a finished draw, and
 * CapsuleManager.instance keeps the drawn toy and luck flag into CapsuleOpen. Flick and
 * RevealAndClick then act on the result scene until its click returns to the machine. Most tests
 * end by asserting that EngineHost.Exceptions stayed empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using LUCKUP = Capsule.LUCKUP;
using Stage = TutorialManager.TUTORIARUSTAGE;

public class CapsuleTests
{
    /// <summary>
    /// Two frames follow the press, so a scene requested during it, which is loaded at the end of a
    /// frame, is in place before the caller's next check.
    /// </summary>
    static void Tap(string name)
    {
        Host.Press(name, 2);
    }

    /// <summary>The newest panel a panel maker holds, or null.</summary>
    static T Front<T>(string maker) where T : Component
    {
        Transform panels = GameObject.Find(maker).transform;
        return panels.childCount == 0 ? null : panels.GetChild(panels.childCount - 1).GetComponent<T>();
    }

    /// <summary>
    /// Reads the Text on a named child of the object found by name, such as the Price label under
    /// NormalButton.
    /// </summary>
    static string Text(string parent, string child)
    {
        return GameObject.Find(parent).transform.Find(child).GetComponent<Text>().text;
    }

    /// <summary>From Main to the capsule machine with the given fish and tickets.</summary>
    static void ToMachine(int fish, int tickets = 0)
    {
        Host.LaunchToMain();
        PlayerDataManager.instance.AddFish(fish);
        PurchasableCurrencyManager.instance.AddCurrency(tickets);
        Tap("CapsuleButton");
    }

    /// <summary>Chooses a capsule and says yes: the draw loads CapsuleOpen.</summary>
    static ToyData Draw(string capsule)
    {
        Tap(capsule);
        Front<CapsulePlaythingButton>("MiddlePanelMaker").YesButton();
        EngineHost.Frames(2);
        return CapsuleManager.instance.plaything;
    }

    /// <summary>The result scene's manager (the result parts stay hidden until the animation shows them).</summary>
    static CapsuleOpenManeger Open()
    {
        return GameObject.Find("CapsuleOpenManeger").GetComponent<CapsuleOpenManeger>();
    }

    /// <summary>The saved personal table count of a capsule kind's rarity table.</summary>
    static int Key(int kind, int table)
    {
        return SaveData.instance.LoadInt(Scenes.CapsuleKeys[kind] + "[" + table + "]");
    }

    /// <summary>
    /// Mouse down at x 360 and fromY for one frame, moved to toY for one frame, then released for
    /// one frame. Over three frames the scripts see a press, a held move and a release in that
    /// order.
    /// </summary>
    static void Flick(float fromY, float toY)
    {
        EngineHost.SetMousePosition(new Vector3(360, fromY));
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMousePosition(new Vector3(360, toY));
        EngineHost.Frame();
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
    }

    /// <summary>The host's animation event showing the result, the reveal, then a click.</summary>
    static void RevealAndClick()
    {
        GameObject.FindObjectOfType<CapsuleAnimater>().Result();
        EngineHost.Frames(60);
        Assert.True(Open().GatyaEnd);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frames(2);
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
    }

    // ---- the jobs ----

    [Fact]
    public void ChoosingACapsuleShowsThePanelOrTheShortageWithThePrice()
    {
        // 50 fish and 3 tickets are below both prices, 100 fish and 5 tickets. Each choice
        // therefore opens the shortage panel under PanelMaker, showing the price, and nothing
        // opens under MiddlePanelMaker.
        ToMachine(50, 3);
        Assert.Equal("100", Text("NormalButton", "Price"));
        Assert.Equal("5", Text("RareButton", "Price"));

        Tap("NormalButton");
        Assert.Equal("100", Front<EnoughChargesItemPanel>("PanelMaker").transform.Find("Price").GetComponent<Text>().text);
        Tap("RareButton");
        Assert.Equal("5", Front<EnoughChargesItemPanel>("PanelMaker").transform.Find("Price").GetComponent<Text>().text);
        Assert.Null(Front<Transform>("MiddlePanelMaker"));

        // Now there are 100 fish and 5 tickets, which meet both prices exactly, so each choice
        // opens the capsule panel carrying its rarity.
        PlayerDataManager.instance.AddFish(50);
        PurchasableCurrencyManager.instance.AddCurrency(2);
        Tap("NormalButton");
        Assert.Equal(Capsule.CAPSULE_RARITY.NOMAL, Front<CapsulePlaythingButton>("MiddlePanelMaker").rarity);
        Tap("RareButton");
        Assert.Equal(Capsule.CAPSULE_RARITY.RARE, Front<CapsulePlaythingButton>("MiddlePanelMaker").rarity);
        // The two list buttons and the banner each add one more panel. With the two capsule panels
        // that makes five children, and the banner panel is the last.
        Tap("NormalListButton");
        Tap("RareListButton");
        Tap("CapsuleBanner");
        Assert.Equal("PickUpBannerPanel(Clone)", Front<Transform>("MiddlePanelMaker").name);
        Assert.Equal(5, GameObject.Find("MiddlePanelMaker").transform.childCount);

        // with every toy at its max level a draw is refused, unpaid, instead of redrawing forever
        foreach (GameObject t in Scenes.Toys) CollectToyNum.instance.AddNum(t.GetComponent<ToyData>().toyID, 99);
        Tap("NormalButton");
        // YesButton runs on a background thread, so if the draw never returned, the five-second
        // Join fails the test instead of hanging it.
        System.Threading.Thread draw = new System.Threading.Thread(Front<CapsulePlaythingButton>("MiddlePanelMaker").YesButton) { IsBackground = true };
        draw.Start();
        Assert.True(draw.Join(5000));
        EngineHost.Frames(2);
        // The fish are still 100, so the refused draw took no payment, and the machine scene stays
        // loaded.
        Assert.Equal(100, PlayerDataManager.instance.fishNum);
        Assert.Equal("PlaythingCapsule", EngineHost.SceneName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DrawingPaysFishAddsTheToyRecordsTheTableAndOpensTheCapsule()
    {
        // 300 fish pay one normal draw of 100, which leaves 200.
        ToMachine(300);
        ToyData toy = Draw("NormalButton");

        Assert.Equal(200, PlayerDataManager.instance.fishNum);
        Assert.Equal(1, CollectToyNum.instance.LoadToyNum(toy.toyID));
        int owned = 0;
        // Every toy's count is summed, so the draw added exactly one toy in all.
        foreach (GameObject t in Scenes.Toys) owned += CollectToyNum.instance.LoadToyNum(t.GetComponent<ToyData>().toyID);
        Assert.Equal(1, owned);
        int drawn = (int)toy.rarity, other = 1 - drawn;   // tables: one star, two stars; the weights sum to 4
        // The drawn table's key must equal its weight times 25, minus one. A weight of 3, say,
        // gives 75 - 1 = 74, while the key of the other table stays 0.
        Assert.Equal((int)(Scenes.CapsuleWeights[0][drawn] * 25) - 1, Key(0, drawn));
        Assert.Equal(0, Key(0, other));
        Assert.Equal("CapsuleOpen", EngineHost.SceneName);
        Assert.Equal(toy.toyName, Open().PlaythingResultName.text);
        Assert.Equal("02_gacha_wait", Scenes.PlayingBGM());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OpeningFlicksTheCapsuleRevealsTheToyAndClicksBack()
    {
        ToMachine(300);
        ToyData toy = Draw("NormalButton");
        // The result image holds the drawn toy's sprite before any flick.
        Assert.Same(toy.GetToySprite(), Open().PlaythingResultImage.sprite);

        // An upward flick from y 300 to 900 leaves Gatya off. Only the downward flick from 900 to
        // 300 sets it, removes SetCanvas and switches the music to 08_gacha_start.
        Flick(300, 900);
        Assert.False(GameObject.Find("Capsule").GetComponent<Animator>().GetBool("Gatya"));
        Flick(900, 300);
        Assert.True(GameObject.Find("Capsule").GetComponent<Animator>().GetBool("Gatya"));
        Assert.Null(GameObject.Find("SetCanvas"));
        Assert.Equal("08_gacha_start", Scenes.PlayingBGM());

        RevealAndClick();
        // The click goes back to the machine, with home music and both prices shown again.
        Assert.Equal("PlaythingCapsule", EngineHost.SceneName);
        Assert.Equal("01_home", Scenes.PlayingBGM());
        Assert.Equal("100", Text("NormalButton", "Price"));
        Assert.Equal("5", Text("RareButton", "Price"));

        // the kept manager goes with the park button, not while the return fade runs
        CapsulePlaythingButton park = GameObject.Find("ParkButton").GetComponent<CapsulePlaythingButton>();
        park.CapsuleManagerDestroy();
        // Instance is read one frame after each call because Destroy only takes effect at the end
        // of a frame.
        EngineHost.Frame();
        Assert.True(CapsuleManager.instance != null);
        EngineHost.Frames(90);
        park.CapsuleManagerDestroy();
        EngineHost.Frame();
        Assert.True(CapsuleManager.instance == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheTutorialCapsuleDrawsTheSRareTableAndThenPointsToThePark()
    {
        // Launch stops at the title. After TapTitle, fish are added and the stage is set to
        // TUTORIAL_11 before the tutorial machine scene is loaded by name.
        Host.Launch();
        Scenes.TapTitle();
        PlayerDataManager.instance.AddFish(300);
        TutorialManager.instance.nowTutorialStage = Stage.TUTORIAL_11;
        GameManager.instance.ChangeScene("TutorialPlaythingCapsule");
        EngineHost.Frames(2);
        // In this scene only the normal capsule can be pressed, and the rare capsule and the park
        // button are locked.
        Assert.True(GameObject.Find("NormalButton").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("RareButton").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("ParkButton").GetComponent<Button>().interactable);

        // The tutorial draw gives Tower and moves the stage on to TUTORIAL_12.
        Assert.Equal("Tower", Draw("NormalButton").toyName);
        Assert.Equal(Stage.TUTORIAL_12, TutorialManager.instance.nowTutorialStage);
        // The draw is recorded against kind 2, whose table 1 reads 99, while the same table of
        // kind 0 stays 0.
        Assert.Equal(99, Key(2, 1));
        Assert.Equal(0, Key(0, 1));

        // Only the downward flick is needed to start the opening.
        Flick(900, 300);
        RevealAndClick();
        // The click returns to the tutorial machine, which then shows TutorialPanel3, locks the
        // capsule, unlocks the park and moves the arrow from the capsule to the park.
        Assert.Equal("TutorialPlaythingCapsule", EngineHost.SceneName);
        Assert.Equal("TutorialPanel3(Clone)", Front<Transform>("PanelMaker").name);
        Assert.False(GameObject.Find("NormalButton").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("ParkButton").GetComponent<Button>().interactable);
        Assert.Null(GameObject.Find("GatyaArrow"));
        Assert.NotNull(GameObject.Find("ParkArrow"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void ALinkedCatIsNewThenLuckUpThenNoneAtTheLimit()
    {
        // 1000 fish pay four draws of 100 each, which leaves the 600 checked at the end.
        ToMachine(1000);
        LUCKUP[] expected = { LUCKUP.NEW, LUCKUP.LUCKUP, LUCKUP.LUCKUP, LUCKUP.NONE };
        for (int i = 0; i < expected.Length; i++)
        {
            // Adding 96 before the third draw takes the two cats from earlier draws to 98. The
            // third draw makes 99 and still gives luck up. The fourth makes 100 and gives NONE.
            if (i == 2) CollectNekoNumManager.instance.AddNum(NekoData.NekoId.ID_NEKO_038, 96);
            // Setting TUTORIAL_11 before each draw makes every draw give Tower, whose cat is
            // ID_NEKO_038. The first draw finds the cat new and the second gives luck up.
            TutorialManager.instance.nowTutorialStage = Stage.TUTORIAL_11;   // the draw that takes the cat-linked Tower
            Draw("NormalButton");
            Assert.Equal(expected[i], CapsuleManager.instance.isLuckup);
            // Each draw ends in CapsuleOpen, so the machine scene is loaded again by name before
            // the next turn.
            GameManager.instance.ChangeScene("PlaythingCapsule");
            EngineHost.Frames(2);
        }
        Assert.Equal(100, CollectNekoNumManager.instance.LoadNekoNum(NekoData.NekoId.ID_NEKO_038));
        // Each of the four draws added one TOY_003.
        Assert.Equal(4, CollectToyNum.instance.LoadToyNum(ToyData.ToyID.TOY_003));
        Assert.Equal(600, PlayerDataManager.instance.fishNum);
    }

    [Fact]
    public void TheRareCapsuleIsPaidInTicketsAndRecordsItsOwnTable()
    {
        // 7 tickets less the rare price of 5 leaves 2, and the 300 fish are not touched.
        ToMachine(300, 7);
        int drawn = (int)Draw("RareButton").rarity;
        Assert.Equal(2, PurchasableCurrencyManager.instance.currencyCount);
        Assert.Equal(300, PlayerDataManager.instance.fishNum);
        // The rare draw is recorded in kind 1's table by the same weight-times-25-minus-one rule
        // as the normal draw, and the same table of kind 0 stays 0.
        Assert.Equal((int)(Scenes.CapsuleWeights[1][drawn] * 25) - 1, Key(1, drawn));
        Assert.Equal(0, Key(0, drawn));
    }

    [Fact]
    public void TheRevealFollowsTheToysRaritySizeAndCat()
    {
        // No fish are needed because each case sets CapsuleManager's toy and luck flag directly
        // and loads CapsuleOpen by name, with no draw.
        ToMachine(0);
        // (toy, rarity, Normal, Rare, SRare, size, cat shown)
        object[][] cases =
        {
            new object[] { 1, NPlaything.RARITY.RARITY_ONE, false, false, false, 80f, false },
            new object[] { 2, NPlaything.RARITY.RARITY_ONE, true, false, false, 120f, true },
            new object[] { 3, NPlaything.RARITY.RARITY_THREE, false, true, false, 200f, true },
            new object[] { 3, NPlaything.RARITY.RARITY_FIVE, false, true, true, 200f, true },
        };
        foreach (object[] c in cases)
        {
            ToyData toy = Scenes.Toys[(int)c[0]].GetComponent<ToyData>();
            // The toy's private _rarity field is overwritten through EngineHost.SetField, so the
            // same toy 3 is shown with two different rarities.
            EngineHost.SetField(toy, "_rarity", c[1]);
            CapsuleManager.instance.plaything = toy;
            CapsuleManager.instance.isLuckup = LUCKUP.LUCKUP;
            GameManager.instance.ChangeScene("CapsuleOpen");
            EngineHost.Frames(2);
            Flick(900, 300);
            Animator capsule = GameObject.Find("Capsule").GetComponent<Animator>();
            // Across the cases, toy 1 sets no flag, toy 2 sets Normal, toy 3 sets Rare, and toy 3
            // at RARITY_FIVE sets SRare as well. The image width of 80, 120 or 200 follows the
            // toy, not the rarity.
            Assert.Equal(c[2], capsule.GetBool("Normal"));
            Assert.Equal(c[3], capsule.GetBool("Rare"));
            Assert.Equal(c[4], capsule.GetBool("SRare"));
            CapsuleOpenManeger open = Open();
            Assert.Equal(c[5], open.PlaythingResultImage.GetComponent<RectTransform>().sizeDelta.x);
            // The star sprite is named after the rarity's enum value plus one, so a value of n
            // expects the sprite star followed by n + 1.
            Assert.Equal("star" + ((int)c[1] + 1), open.RarityStarResultImage.sprite.name);
            Assert.Equal(c[6], open.NekoDetails.activeSelf);
            // Cat details are checked only in the cases that show a cat. They come from
            // toy.nekoDatacs, and the luck image is luckup because every case set LUCKUP.
            if ((bool)c[6])
            {
                NekoData cat = toy.nekoDatacs;
                Assert.Equal(cat.nekoName, open.NekoResultName.text);
                Assert.Equal("はやさ " + cat.getSpeed(), open.Speedtext.text);
                Assert.Equal("うちねこスキル:" + cat.nekoSkillData.skillName, open.LeaderSkill.text);
                Assert.Equal("luckup", open.NekoDetails.transform.Find("LuckText").GetComponent<Image>().sprite.name);
            }
            // Each case ends back at the machine before the next case sets up its toy.
            RevealAndClick();
            Assert.Equal("PlaythingCapsule", EngineHost.SceneName);
        }
        Assert.Empty(EngineHost.Exceptions);
    }
}
