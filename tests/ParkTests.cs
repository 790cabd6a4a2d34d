/*
 * Drives the park, the cat and toy dictionaries, moves between areas, the camera zoom and the
 * tutorial park through the game's own scenes on the engine host. Each test starts at Main through
 * Host.LaunchToMain and presses buttons by invoking onClick without frames. It moves the mouse
 * through EngineHost between frames and then checks object names, saved ints and strings, sprites
 * and sizes. Settle runs frames until the fade and any area move are over, and steps after a scene
 * change or a change button rely on it before their checks. Most tests end by asserting that
 * EngineHost.Exceptions is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkTests
{
    /// <summary>From Main, through the park button, to the park.</summary>
    static ParkSceneManager ToPark()
    {
        Press(GameObject.Find("ParkButton"));
        Settle();
        return ParkSceneManager.instance;
    }

    /// <summary>Frames until the fade and any move are over.</summary>
    static void Settle()
    {
        // Three frames come first, before any flag is read. The loop then runs at most 300 more
        // frames while IsFade or IsMove is true, so a flag that never clears ends the wait instead
        // of hanging the test.
        EngineHost.Frames(3);
        for (int i = 0; i < 300 && (FadeManager.instance.IsFade || ParkSceneManager.instance.IsMove); i++) EngineHost.Frame();
    }

    /// <summary>
    /// Unlike Host.Press, this runs no frames, so each caller steps the frames it needs.
    /// </summary>
    static void Press(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
    }

    static GameObject Slot(int n)
    {
        return GameObject.Find("Toy" + n);
    }

    /// <summary>A finger down at the slot, then up.</summary>
    static void Tap(GameObject obj)
    {
        EngineHost.SetMousePosition(obj.transform.position);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
    }

    /// <summary>A finger pressed at the centre, dragged by delta, lifted.</summary>
    static void Drag(Vector2 delta)
    {
        EngineHost.SetMousePosition(new Vector3(360, 640, 0));
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMousePosition(new Vector3(360 + delta.x, 640 + delta.y, 0));
        EngineHost.Frame();
        EngineHost.SetMouseButton(0, false);
        EngineHost.Frame();
    }

    /// <summary>
    /// True while GameObject.Find finds an object with this name. The tests use it to tell whether
    /// a button, arrow or panel is up.
    /// </summary>
    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// Same rule as reading the newest panel elsewhere: the maker's last child, or null when it has
    /// no children.
    /// </summary>
    static T Open<T>(string maker) where T : Component
    {
        Transform panels = GameObject.Find(maker).transform;
        return panels.childCount == 0 ? null : panels.GetChild(panels.childCount - 1).GetComponent<T>();
    }

    /// <summary>The toy button of that id in the open toy panel.</summary>
    static void PickToy(ToyData.ToyID id)
    {
        ToyDictionary panel = Open<ToyDictionary>("MiddlePanelMaker");
        panel.PushToyButton(ToyDataManager.instance.GetToyData(id));
    }

    [Fact]
    public void AToyPlacedInASlotIsSavedCountedAndBackOnTheNextVisit()
    {
        Host.LaunchToMain();
        // Two TOY_002 are owned before the park opens, so one can be placed while the count of
        // copies in use is tracked apart.
        CollectToyNum.instance.AddNum(ToyData.ToyID.TOY_002, 2);
        ToPark();

        // Tapping slot 1 opens the toy panel under MiddlePanelMaker and hides the up arrow.
        Tap(Slot(1));
        ToyDictionary panel = Open<ToyDictionary>("MiddlePanelMaker");
        Assert.NotNull(panel);
        Assert.False(Shown("UpButton"));
        Assert.Equal(2, panel.transform.Find("Scroll View/Content").childCount);
        // The content holds two toy buttons. Pressing the second picks a toy and makes the change
        // button usable.
        panel.transform.Find("Scroll View/Content").GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.True(panel.transform.Find("ChangeButton").GetComponent<Button>().interactable);
        // The change places the pick: ParkToysToy1 is saved as 2, one TOY_002 counts as in use,
        // the panel closes, and the slot image becomes 80 by 80.
        panel.PushchangeButton();
        EngineHost.Frame();

        Assert.Equal(2, SaveData.instance.LoadInt("ParkToysToy1"));
        Assert.Equal(1, CollectToyNum.instance.LoadUseToyNum(ToyData.ToyID.TOY_002));
        Assert.Null(Open<ToyDictionary>("MiddlePanelMaker"));
        Assert.Equal(new Vector2(80, 80), Slot(1).transform.Find("Image").GetComponent<RectTransform>().sizeDelta);

        // A round trip through Main makes the park rebuild the slot from the save, and it must
        // come back with the same toy and the toy_Cushion sprite.
        Press(GameObject.Find("MainButton"));
        EngineHost.Frames(2);
        Assert.Equal("Main", EngineHost.SceneName);
        ToPark();
        Assert.Equal(ToyData.ToyID.TOY_002, Slot(1).GetComponent<ToyData>().toyID);
        Assert.Equal("toy_Cushion", Slot(1).transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACollectedCatChosenInTheDictionaryBecomesTheMainCat()
    {
        Host.LaunchToMain();
        // One ID_NEKO_002 is collected, and the dictionary then lists three cats, with Tama in the
        // detail at first.
        CollectNekoNumManager.instance.AddNum(NekoData.NekoId.ID_NEKO_002, 1);
        Press(GameObject.Find("DictionaryButton"));
        EngineHost.Frame();
        NekoDictionary panel = Open<NekoDictionary>("MiddlePanelMaker");
        Transform content = panel.transform.Find("Scroll View/Content");
        Assert.Equal(3, content.childCount);
        Assert.Equal("Tama", panel.transform.Find("Detail/Name").GetComponent<Text>().text);

        // The second button picks ID_NEKO_002, as the id saved after the change shows. Its detail
        // reads speed 3 and the change button becomes usable.
        content.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("スピード:3", panel.transform.Find("Detail/DetailText2/Speed").GetComponent<Text>().text);
        Assert.True(panel.transform.Find("ChangeButton").GetComponent<Button>().interactable);
        panel.PushchangeButton();
        EngineHost.Frame();

        // One frame after the change, the id is saved under MAIN_NEKO_KEY, MainPlayerNeko carries
        // the new id and the Kuro_anime sprite, and the panel is closed.
        Assert.Equal((int)NekoData.NekoId.ID_NEKO_002, SaveData.instance.LoadInt(SaveData.MAIN_NEKO_KEY));
        GameObject mainNeko = GameObject.Find("MainPlayerNeko");
        Assert.Equal(NekoData.NekoId.ID_NEKO_002, mainNeko.GetComponent<NekoData>().nekoId);
        Assert.Equal("Kuro_anime", mainNeko.GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.Null(Open<NekoDictionary>("MiddlePanelMaker"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheMainScreensCatWanders()
    {
        Host.LaunchToMain();
        Transform cat = GameObject.Find("MainPlayerNeko").transform;
        // The world position is read before and after 60 frames, and any change at all passes.
        Vector3 start = cat.position;
        EngineHost.Frames(60);
        Assert.NotEqual(start, cat.position);
    }

    [Fact]
    public void InTheParkTheDictionaryBackButtonClosesItAndTheOptionButtonOpensTheOptions()
    {
        Host.LaunchToMain();
        ParkSceneManager park = ToPark();
        // ChoseButton opens the cat dictionary under PanelMaker. Its BackButton must close it and
        // put the park state back to PARK.
        Press(GameObject.Find("ChoseButton"));
        EngineHost.Frame();
        Press(Open<NekoDictionary>("PanelMaker").transform.Find("BackButton").gameObject);
        EngineHost.Frame();
        Assert.Null(Open<NekoDictionary>("PanelMaker"));
        Assert.Equal(ParkSceneManager.PARKSTATE.PARK, park.nowParkState);

        // The options panel must be there straight after the press, with no frame run.
        Press(GameObject.Find("OptionButton"));
        Assert.NotNull(Open<OptionPanel>("MiddlePanelMaker"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ArrowsAndOverviewDragsMoveBetweenTheAreas()
    {
        Host.LaunchToMain();
        ParkSceneManager park = ToPark();
        // The Park object's local position tells which area is shown: 0, -1280 after the up arrow
        // and -720, -1280 after the left drag.
        Transform area = GameObject.Find("Park").transform;

        // After 20 frames the move is under way. The arrows are hidden, y lies between -1200 and
        // -100, and the signboard already shows signboard_2.
        Press(GameObject.Find("UpButton"));
        EngineHost.Frames(20);
        Assert.False(Shown("UpButton") || Shown("RightButton"));
        Assert.InRange(area.localPosition.y, -1200f, -100f);
        Assert.Equal("signboard_2", GameObject.Find("Signboard").GetComponent<Image>().sprite.name);
        // Settle lets the move end at exactly y -1280, where only the down and right arrows show.
        Settle();
        Assert.Equal(new Vector3(0, -1280, 0), area.localPosition);
        Assert.True(Shown("UnderButton") && Shown("RightButton"));
        Assert.False(Shown("UpButton") || Shown("LeftButton"));

        // DeleteUICanvas is called on the manager before dragging. A drag of -100 across and 10 up
        // then shifts the park by -720 on x.
        park.DeleteUICanvas();
        Drag(new Vector2(-100, 10));
        Settle();
        Assert.Equal(new Vector3(-720, -1280, 0), area.localPosition);
        Assert.False(Shown("UnderButton") || Shown("LeftButton"));
        // The same drag again leaves the position unchanged, so there is no area further in that
        // direction.
        Drag(new Vector2(-100, 10));
        Settle();
        Assert.Equal(new Vector3(-720, -1280, 0), area.localPosition);
        // After a second DeleteUICanvas call the signboard for this area shows signboard_4.
        park.DeleteUICanvas();
        Assert.Equal("signboard_4", GameObject.Find("Signboard").GetComponent<Image>().sprite.name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OverviewHidesTheUiAndShowsTheParkCatsUntilPressedAgain()
    {
        Host.LaunchToMain();
        // With slot 1 saved as holding TOY_002 before entering, the overview shows exactly one
        // MainNekoMotion, and its cat is ID_NEKO_002.
        SaveData.instance.SaveInt("ParkToysToy1", (int)ToyData.ToyID.TOY_002);
        ParkSceneManager park = ToPark();

        Press(GameObject.Find("OverLookButton"));
        EngineHost.Frame();
        Assert.Single(GameObject.FindObjectsOfType<MainNekoMotion>());
        Assert.Equal(NekoData.NekoId.ID_NEKO_002, GameObject.FindObjectOfType<MainNekoMotion>().GetComponent<NekoData>().nekoId);
        // That cat must move within 60 frames, as the cat on Main does.
        Vector3 start = GameObject.FindObjectOfType<MainNekoMotion>().transform.position;
        EngineHost.Frames(60);
        Assert.NotEqual(start, GameObject.FindObjectOfType<MainNekoMotion>().transform.position);
        // During the overview the header image is off and the main and overview buttons, signboard
        // and up arrow cannot be found. The slot's SetMark is hidden, while the touch handler and
        // the logo are present.
        Assert.False(GameObject.Find("Header").GetComponent<Image>().enabled);
        Assert.False(Shown("MainButton") || Shown("OverLookButton") || Shown("Signboard") || Shown("UpButton"));
        Assert.True(Shown("TouchEventHandler") && Shown("OverLookingLogo"));
        Assert.False(Slot(1).transform.Find("SetMark").GetComponent<Image>().enabled);

        // Pressing the logo ends the overview. The park cats are removed, the header, buttons and
        // SetMark come back, and the touch handler, logo and ParkButton cannot be found.
        Press(GameObject.Find("OverLookingLogo"));
        EngineHost.Frame();
        Assert.Empty(GameObject.FindObjectsOfType<MainNekoMotion>());
        Assert.True(GameObject.Find("Header").GetComponent<Image>().enabled);
        Assert.True(Shown("MainButton") && Shown("OverLookButton") && Shown("Signboard") && Shown("UpButton"));
        Assert.False(Shown("TouchEventHandler") || Shown("OverLookingLogo") || Shown("ParkButton"));
        Assert.True(Slot(1).transform.Find("SetMark").GetComponent<Image>().enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BackClosesTheToyPanelThenLeavesForMain()
    {
        Host.LaunchToMain();
        ToPark();
        // Tapping slot 1 also turns off the Place1 image and hides the up arrow while the toy
        // panel is open.
        Tap(Slot(1));
        Assert.False(Shown("UpButton"));
        Assert.False(GameObject.Find("Place1").GetComponent<Image>().enabled);

        // With a panel open, the header back button only closes it, brings back the arrows and
        // Place1, and starts a fade. The scene stays the park.
        Press(GameObject.Find("HeaderBackButton"));
        EngineHost.Frame();
        Assert.Null(Open<ToyDictionary>("MiddlePanelMaker"));
        Assert.True(Shown("UpButton") && Shown("RightButton"));
        Assert.True(GameObject.Find("Place1").GetComponent<Image>().enabled);
        Assert.True(FadeManager.instance.IsFade);

        Settle();
        Tap(Slot(1));
        // PushBackButton closes the panel the same way, but FadeSet stays false and the arrows
        // show again.
        GameObject.FindObjectOfType<BackButtonManager>().PushBackButton();
        EngineHost.Frame();
        Assert.Null(Open<ToyDictionary>("MiddlePanelMaker"));
        Assert.False(FadeManager.instance.FadeSet);
        Assert.True(Shown("UpButton"));

        // With no panel open, the header back button leaves for Main.
        Press(GameObject.Find("HeaderBackButton"));
        EngineHost.Frame();
        Assert.Equal("Main", EngineHost.SceneName);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RarityTabsAndArrowsPageTheToyButtons()
    {
        Host.LaunchToMain();
        ToPark();
        Tap(Slot(1));
        ToyDictionary panel = Open<ToyDictionary>("MiddlePanelMaker");
        ToyDictionaryButton pages = panel.GetComponentInChildren<ToyDictionaryButton>();
        Transform content = panel.transform.Find("Scroll View/Content");
        // The first rarity tab opens on its first page, with a next arrow and no back arrow.
        Assert.True(Shown("NextArrow"));
        Assert.False(Shown("BackArrow"));

        // One page forward moves the content to x -600 at once and swaps which arrow shows.
        pages.PushArrowNext();
        Assert.Equal(-600, content.localPosition.x);
        Assert.False(Shown("NextArrow"));
        Assert.True(Shown("BackArrow"));

        // Tab 2 lists one toy, Tower. It changes the page background to toy_bg_2, puts the content
        // back at x 0 and shows neither arrow.
        Press(pages.transform.Find("RarityTab2").gameObject);
        EngineHost.Frame();
        Assert.Equal(1, content.childCount);
        Assert.Equal("toy_Tower", content.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal("toy_bg_2", panel.transform.Find("Pages/ButtonBG").GetComponent<Image>().sprite.name);
        Assert.Equal(0, content.localPosition.x);
        Assert.False(Shown("NextArrow") || Shown("BackArrow"));

        // Back on tab 1 the next arrow shows again with no frame run.
        Press(pages.transform.Find("RarityTab1").gameObject);
        Assert.True(Shown("NextArrow"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ZoomEasesTheCameraAndSwipesScrollWithinTheGrid()
    {
        Host.LaunchToMain();
        ToPark();
        ZoomCameraInPark zoom = GameObject.FindObjectOfType<ZoomCameraInPark>();
        // Each zoom step is eased over frames. After 10 frames the size lies between 5.1 and 9.9,
        // and 30 frames later the camera's orthographicSize is exactly 5.
        Press(GameObject.Find("ZoomInButton"));
        EngineHost.Frames(10);
        Assert.InRange(zoom.size, 5.1f, 9.9f);
        EngineHost.Frames(30);
        Assert.Equal(5f, zoom.GetComponent<Camera>().orthographicSize);
        // The background keeps its 720 by 1280 size while zoomed in.
        Assert.Equal(new Vector2(720, 1280), GameObject.Find("Background").GetComponent<RectTransform>().sizeDelta);
        // A further zoom in leaves the size at 5. One zoom out, then two presses in the same
        // frame, end at 15 after the frames run.
        Press(GameObject.Find("ZoomInButton"));
        EngineHost.Frames(40);
        Assert.Equal(5f, zoom.size);
        Press(GameObject.Find("ZoomOutButton"));
        EngineHost.Frames(40);
        Press(GameObject.Find("ZoomOutButton"));
        Press(GameObject.Find("ZoomOutButton"));
        EngineHost.Frames(40);
        Assert.Equal(15f, zoom.size);

        // Swipe calls StartTouch and EndTouch directly with the mouse moved in between and no
        // frame, so only the two positions count.
        SwipeScroll swipe = GameObject.FindObjectOfType<SwipeScroll>();
        Swipe(swipe, 100, 100);   // on the diagonal no direction wins
        EngineHost.Frames(40);
        Assert.Equal(new Vector3(0, 0, 0), swipe.transform.localPosition);
        // A left swipe of 200 moves the grid by 720 over the next frames. It is part way after 10
        // frames and rests at x -720 after 30 more.
        Swipe(swipe, -200, 0);
        EngineHost.Frames(10);
        Assert.InRange(swipe.transform.localPosition.x, -719f, -1f);
        EngineHost.Frames(30);
        Assert.Equal(-720, swipe.transform.localPosition.x);
        // A second left swipe and then a downward swipe of 40 leave the position at -720, 0, so
        // neither one moved the grid.
        Swipe(swipe, -200, 0);
        Swipe(swipe, 0, -40);
        EngineHost.Frames(40);
        Assert.Equal(new Vector3(-720, 0, 0), swipe.transform.localPosition);
        // An upward swipe of 200 moves the grid by 1280 on y, to -720, 1280.
        Swipe(swipe, 0, 200);
        EngineHost.Frames(40);
        Assert.Equal(new Vector3(-720, 1280, 0), swipe.transform.localPosition);
        Assert.Empty(EngineHost.Exceptions);
    }

    static void Swipe(SwipeManager swipe, float dx, float dy)
    {
        EngineHost.SetMousePosition(new Vector3(360, 640, 0));
        swipe.StartTouch();
        EngineHost.SetMousePosition(new Vector3(360 + dx, 640 + dy, 0));
        swipe.EndTouch();
    }

    [Fact]
    public void InTheParkTheDictionaryChangeReturnsToTheParkAndSavesItsCats()
    {
        Host.LaunchToMain();
        // Slot 1 is saved with TOY_003 before entering. ChoseButton then puts the park into the
        // TOY state, and the change button is usable at once.
        SaveData.instance.SaveInt("ParkToysToy1", (int)ToyData.ToyID.TOY_003);
        ParkSceneManager park = ToPark();
        Press(GameObject.Find("ChoseButton"));
        EngineHost.Frame();
        NekoDictionary panel = Open<NekoDictionary>("PanelMaker");
        Assert.Equal(ParkSceneManager.PARKSTATE.TOY, park.nowParkState);
        Assert.True(panel.transform.Find("ChangeButton").GetComponent<Button>().interactable);

        // The change saves ParkNekoListKey as the decimal string of ID_NEKO_038's number, returns
        // the state to PARK, closes the panel and shows the up arrow again.
        panel.PushchangeButton();
        EngineHost.Frame();
        Assert.Equal(((int)NekoData.NekoId.ID_NEKO_038).ToString(), SaveData.instance.LoadString("ParkNekoListKey"));
        Assert.Equal(ParkSceneManager.PARKSTATE.PARK, park.nowParkState);
        Assert.Null(Open<NekoDictionary>("PanelMaker"));
        Assert.True(Shown("UpButton"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void ToyRules_SecretUntilOwned_ChangeOnlyAnUnplacedCopy_SwapAndPutAwayMoveTheCount_PreviewReadsTheSave()
    {
        Host.LaunchToMain();
        // One TOY_001 and one TOY_002 are owned, but no TOY_003.
        CollectToyNum.instance.AddNum(ToyData.ToyID.TOY_001, 1);
        CollectToyNum.instance.AddNum(ToyData.ToyID.TOY_002, 1);
        ToPark();
        Tap(Slot(1));
        ToyDictionary panel = Open<ToyDictionary>("MiddlePanelMaker");
        Button change = panel.transform.Find("ChangeButton").GetComponent<Button>();
        // Nothing is picked yet, so change is off.
        Assert.False(change.interactable);
        // The unowned TOY_003 shows the secret image, a 0.2 grey tint on the toy image and empty
        // flavour text, and it still cannot be placed.
        PickToy(ToyData.ToyID.TOY_003);
        Assert.True(Shown("SecretImage"));
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), panel.transform.Find("Detail/ImageObj/ToyImage").GetComponent<Image>().color);
        Assert.Equal("", panel.transform.Find("Detail/TextObj/Flavor").GetComponent<Text>().text);
        Assert.False(change.interactable);
        // An owned toy removes the secret image and shows its flavour text.
        PickToy(ToyData.ToyID.TOY_002);
        Assert.False(Shown("SecretImage"));
        Assert.Equal("A Cushion for cats.", panel.transform.Find("Detail/TextObj/Flavor").GetComponent<Text>().text);
        panel.PushchangeButton();
        Settle();

        // In the overview the preview image for slot 1 shows the placed toy's sprite, toy_Cushion.
        Press(GameObject.Find("OverLookButton"));
        Assert.Equal("toy_Cushion", GameObject.Find("PreviewToy1").GetComponent<Image>().sprite.name);
        Press(GameObject.Find("OverLookingLogo"));
        Settle();

        // The only TOY_002, already in the slot, cannot be placed again. Picking TOY_001 and
        // changing moves the in-use count from TOY_002 to TOY_001 and gives the slot a 40 by 40
        // image.
        Tap(Slot(1));
        PickToy(ToyData.ToyID.TOY_002);
        Assert.False(Open<ToyDictionary>("MiddlePanelMaker").transform.Find("ChangeButton").GetComponent<Button>().interactable);
        PickToy(ToyData.ToyID.TOY_001);
        Open<ToyDictionary>("MiddlePanelMaker").PushchangeButton();
        Settle();
        Assert.Equal(0, CollectToyNum.instance.LoadUseToyNum(ToyData.ToyID.TOY_002));
        Assert.Equal(1, CollectToyNum.instance.LoadUseToyNum(ToyData.ToyID.TOY_001));
        Assert.Equal(new Vector2(40, 40), Slot(1).transform.Find("Image").GetComponent<RectTransform>().sizeDelta);

        // Put away saves the slot as 0, so the -1 default is not what comes back. TOY_001's in-use
        // count drops to 0, and the slot shows toy_none.
        Tap(Slot(1));
        Open<ToyDictionary>("MiddlePanelMaker").PutAwayButton();
        Settle();
        Assert.Equal(0, SaveData.instance.LoadInt("ParkToysToy1", -1));
        Assert.Equal(0, CollectToyNum.instance.LoadUseToyNum(ToyData.ToyID.TOY_001));
        Assert.Equal("toy_none", Slot(1).transform.Find("Image").GetComponent<Image>().sprite.name);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CatDetailRules_SecretUntilCollected_NoChangeToTheMainCat_LuckGauges_Pages()
    {
        Host.LaunchToMain();
        // 298 of ID_NEKO_001 and 2 of ID_NEKO_038 are collected, and no ID_NEKO_002.
        CollectNekoNumManager.instance.AddNum(NekoData.NekoId.ID_NEKO_001, 298);
        CollectNekoNumManager.instance.AddNum(NekoData.NekoId.ID_NEKO_038, 2);
        Press(GameObject.Find("DictionaryButton"));
        EngineHost.Frame();
        NekoDictionary panel = Open<NekoDictionary>("MiddlePanelMaker");
        Transform detail = panel.transform.Find("Detail");
        Button change = panel.transform.Find("ChangeButton").GetComponent<Button>();

        // For ID_NEKO_001 the change stays off, the luck level reads 99, and the second gauge is
        // full on sprite luck_gauge_7.
        panel.PushNekoButton(NekoDataManager.instance.GetNekoData(NekoData.NekoId.ID_NEKO_001));
        Assert.False(change.interactable);
        Assert.Equal("99", detail.Find("LuckLevel").GetComponent<Text>().text);
        Assert.Equal(1f, detail.Find("LuckGauge2").GetComponent<Image>().fillAmount);
        Assert.Equal("luck_gauge_7", detail.Find("LuckGauge2").GetComponent<Image>().sprite.name);

        panel.PushNekoButton(NekoDataManager.instance.GetNekoData(NekoData.NekoId.ID_NEKO_038));
        Assert.True(change.interactable);
        // For ID_NEKO_038 the first gauge is full and the second holds 0.4 of 2.4, about 0.1667,
        // compared to four decimal places.
        Assert.Equal(1f, detail.Find("LuckGauge1").GetComponent<Image>().fillAmount);
        Assert.Equal(0.4f / 2.4f, detail.Find("LuckGauge2").GetComponent<Image>().fillAmount, 4);
        // ChangeDetailText swaps the shown detail from the first text block to the second.
        detail.GetComponent<NekoDictionaryDatail>().ChangeDetailText();
        Assert.True(detail.Find("DetailText2").gameObject.activeSelf && !detail.Find("DetailText1").gameObject.activeSelf);

        // The uncollected ID_NEKO_002 cannot be chosen. It shows the secret image, an empty speed,
        // no luck or NatukiGage gauge, and a 0.2 grey tint on its image.
        panel.PushNekoButton(NekoDataManager.instance.GetNekoData(NekoData.NekoId.ID_NEKO_002));
        Assert.False(change.interactable);
        Assert.True(detail.Find("SecretImage").gameObject.activeSelf);
        Assert.Equal("", detail.Find("DetailText2/Speed").GetComponent<Text>().text);
        Assert.False(detail.Find("LuckGauge1").gameObject.activeSelf || detail.Find("DetailText2/NatukiGage").gameObject.activeSelf);
        Assert.Equal(new Color(0.2f, 0.2f, 0.2f), detail.Find("NekoImage").GetComponent<Image>().color);

        // The cat list pages like the toy list, and PushArrowNext swaps the arrows with no frame
        // run.
        Assert.True(Shown("NextArrow"));
        Assert.False(Shown("BackArrow"));
        panel.GetComponentInChildren<NekoDictionaryButton>().PushArrowNext();
        Assert.False(Shown("NextArrow"));
        Assert.True(Shown("BackArrow"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TutorialStagesSendTheParkButtonsOnToTheTutorialScenes()
    {
        Host.LaunchToMain();
        // TUTORIAL_10 is set before TutorialTestPark loads, and the main button is locked there.
        // The billing button leads to the tutorial machine and moves the stage to TUTORIAL_11.
        TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_10;
        GameManager.instance.ChangeScene("TutorialTestPark");
        Settle();
        Assert.False(GameObject.Find("MainButton").GetComponent<Button>().interactable);
        Press(GameObject.Find("BillingButton"));
        EngineHost.Frames(2);
        Assert.Equal("TutorialPlaythingCapsule", EngineHost.SceneName);
        Assert.Equal(TutorialManager.TUTORIARUSTAGE.TUTORIAL_11, TutorialManager.instance.nowTutorialStage);

        // With TUTORIAL_12 set, PushSeaneBackButton returns to the tutorial park with billing
        // locked and the arrow on Main. The main button then leads to TutorialMain and moves the
        // stage to TUTORIAL_14.
        TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_12;
        GameObject.FindObjectOfType<BackButtonManager>().PushSeaneBackButton();
        Settle();
        Assert.Equal("TutorialTestPark", EngineHost.SceneName);
        Assert.False(GameObject.Find("BillingButton").GetComponent<Button>().interactable);
        Assert.True(Shown("MainArrow") && !Shown("GatyaArrow"));
        Press(GameObject.Find("MainButton"));
        EngineHost.Frames(2);
        Assert.Equal("TutorialMain", EngineHost.SceneName);
        Assert.Equal(TutorialManager.TUTORIARUSTAGE.TUTORIAL_14, TutorialManager.instance.nowTutorialStage);
        Assert.Empty(EngineHost.Exceptions);
    }
}
