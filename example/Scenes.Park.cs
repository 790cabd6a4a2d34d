/*
 * Builds the park scenes and the main screen's cat dictionary button from code. Park lays out four
 * areas, each with a toy slot, and a second set of slot prefabs for ParkDataManager. It adds a
 * two-by-two swipeable preview, zoom steps, header gauges and navigation buttons, and passes most
 * of them to ParkSceneManager. The tutorial copy then adds TutorialObjActive and
 * TuorialParkManager. Slot, ListButton and PagedContent are shared builders that ToySelectPanel
 * and NekoDictionaryPanel use for their paged lists and details.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The park (four areas with a toy slot each, the toy select panel, the cat dictionary, overview, zoom and
/// swipe) and the cat dictionary on the main screen.
/// </summary>
public static partial class Scenes
{
    static partial void RegisterPark()
    {
        EngineHost.AddScene("TestPark", () => Park(false));
        EngineHost.AddScene("TutorialTestPark", () => Park(true));
    }

    /// <summary>The main screen's dictionary button opens the cat dictionary in the middle layer.</summary>
    static partial void MainDictionary(GameObject ui, bool tutorial)
    {
        // The dictionary prefab is built once. Each tap makes a panel from it in the middle layer
        // and calls SetUp on that copy's NekoDictionary, not on the prefab's.
        GameObject prefab = NekoDictionaryPanel();
        MiddlePanelMaker maker = ui.transform.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>();
        Button("DictionaryButton", ui, () => maker.CreatePanel(prefab, Vector2.zero).GetComponent<NekoDictionary>().SetUp());
    }

    /// <summary>
    /// Areas 1 and 2 are stacked, 3 and 4 sit to their right; slot "Toy" + n stands in area n. The park lies on a
    /// screen-space canvas at the screen's centre, so positions are screen pixels.
    /// </summary>
    static void Park(bool tutorial)
    {
        GameObject cam = Camera();
        GameObject ui = Canvas();
        GameObject header = Header(ui);
        MiddlePanelMaker middle = ui.transform.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>();
        PanelMaker front = ui.transform.Find("PanelMaker").GetComponent<PanelMaker>();

        GameObject canvas = Obj("ParkCanvas", (Transform)null);
        // Screen.width / 2 is integer division, so a 721-pixel-wide screen puts the canvas at x =
        // 360.
        canvas.transform.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        GameObject background = Obj("Background", canvas, typeof(Image));
        GameObject park = Obj("Park", canvas, typeof(Image));
        RectTransform[] parks = new RectTransform[4];
        GameObject[] slots = new GameObject[4];
        GameObject[] slotData = new GameObject[4];
        Sprite none = Blank("toy_none");
        for (int i = 0; i < 4; i++)
        {
            parks[i] = Obj("Park" + (i + 1), park, typeof(Image)).GetComponent<RectTransform>();
            // i < 2 picks the column and i % 2 picks the row. Park1 sits at (0, 0), Park2 at (0,
            // Screen.height), Park3 at (Screen.width, 0) and Park4 at (Screen.width,
            // Screen.height).
            parks[i].localPosition = new Vector3(i < 2 ? 0 : Screen.width, i % 2 == 0 ? 0 : Screen.height, 0);
            // Each area gets a slot in the scene and a matching prefab slot in slotData for
            // ParkDataManager; both start with the toy_none sprite.
            slots[i] = Slot(Obj("Toy" + (i + 1), parks[i]), none);
            slotData[i] = Slot(EngineHost.CreatePrefab("Toy" + (i + 1)), none);
        }
        GameObject pool = Obj("Pool", canvas);

        // the park seen whole: the saved slots, scrolled by swipes, resized with the camera
        GameObject preview = Obj("ParkPreview", canvas, typeof(Image), typeof(SwipeScroll), typeof(SwipeButton), typeof(ParkPreviewManager));
        for (int i = 0; i < 4; i++) Obj("PreviewToy" + (i + 1), preview, typeof(Image));
        Set(preview.GetComponent<ParkPreviewManager>(), "parent", preview.transform, "noneImage", none);
        Set(preview.GetComponent<SwipeScroll>(), "rejectDistance", 50f, "easetype", Easing.TYPE.OUT_QUAD, "_duration", 0.5, "button", preview.GetComponent<SwipeButton>());
        // countX and countY of 2 with steps of 720 by 1280 match the two-by-two area layout; 720
        // by 1280 is also the rectSize given to the zoom.
        Set(preview.GetComponent<SwipeButton>(), "swipeScroll", preview.GetComponent<SwipeScroll>(), "countX", 2, "countY", 2, "betweenX", 720f, "betweenY", 1280f);
        Set(Obj("ParkDataManager", (Transform)null, typeof(ParkDataManager)).GetComponent<ParkDataManager>(), "toysInParkData", slotData);
        // zoomSize holds three camera sizes and sizeIndex 1 is the middle one, 10. The zoom is
        // also given the background and preview rects.
        ZoomCameraInPark zoom = Set(cam.AddComponent<ZoomCameraInPark>(), "zoomSize", new[] { 5f, 10f, 15f }, "sizeIndex", 1, "easetype", Easing.TYPE.OUT_QUAD, "duration", 0.5f,
            "rectSize", new Vector2(720, 1280), "transBG", background.GetComponent<RectTransform>(), "transPrev", preview.GetComponent<RectTransform>());

        Set(Obj("MainNekoFactory", (Transform)null, typeof(MainNekoFactory)).GetComponent<MainNekoFactory>(), "nekoPrefab", FriendNeko());
        GameObject touch = Obj("TouchEventHandler", (Transform)null, typeof(TouchEventHandler));
        ParkSceneManager manager = Obj("ParkSceneManager", (Transform)null, typeof(ParkSceneManager)).GetComponent<ParkSceneManager>();

        GameObject signboard = Obj("Signboard", ui, typeof(Image));
        GameObject map = Obj("PlaceMap", ui);
        Image[] places = new Image[4];
        for (int i = 0; i < 4; i++) places[i] = Obj("Place" + (i + 1), map, typeof(Image)).GetComponent<Image>();
        // FishGauge is added to the header here, while StaminaGauge and NyantikeGauge are found
        // under the header by name below. Header must have made those two, or Find returns null.
        GameObject fish = Obj("FishGauge", header);
        Label("Num", fish);
        GameObject optionPanel = OptionPanel();
        // This OptionPanel call builds a prefab of its own, separate from the main screen's.
        Button option = Button("OptionButton", header, () => middle.CreatePanel(optionPanel, Vector2.zero));
        // StartEasing runs only when ZoomIn or ZoomOut returns true.
        Button("ZoomInButton", ui, () => { if (zoom.ZoomIn()) zoom.StartEasing(); });
        Button("ZoomOutButton", ui, () => { if (zoom.ZoomOut()) zoom.StartEasing(); });
        // Recommend has no click handler here; it is only handed to ParkSceneManager and
        // BackButtonManager.
        Button recommend = Button("Recommend", ui);
        Button parkButton = Button("ParkButton", ui, manager.ChangePark);
        // The park button starts hidden, as does the overlook logo below.
        parkButton.gameObject.SetActive(false);
        Button mainButton = Button("MainButton", ui, manager.ChangeMain);
        Button toyButton = Button("ToyButton", ui, manager.ChangeToy);
        Button choseButton = Button("ChoseButton", ui, manager.CreateSelectNekoPanel);
        Button billingButton = Button("BillingButton", ui, manager.ChageBilling);
        Button headerBack = Button("HeaderBackButton", header, manager.BackButtom);
        Button overLook = Button("OverLookButton", ui, manager.DeleteUICanvas);
        // The overlook button's listeners run in the order added: DeleteUICanvas, then
        // ParkDataManager.Init, then the preview's SetUp. Init therefore always runs before the
        // preview is set up.
        overLook.onClick.AddListener(() => ParkDataManager.instance.Init());
        overLook.onClick.AddListener(preview.GetComponent<ParkPreviewManager>().SetUp);
        Button overLookLogo = Button("OverLookingLogo", ui, manager.DeleteUICanvas);
        overLookLogo.gameObject.SetActive(false);
        // The arrow buttons pass a direction number to PushArrow: right 0, left 1, up 2, under 3.
        // nekoSelectPanel and ToySelectPanel are fresh prefabs built inside this call.
        Set(manager, "MiddlePanelMaker", middle, "PanelMaker", front, "park", park.GetComponent<RectTransform>(), "parks", parks,
            "Signboard", signboard, "SignBoardImage", new[] { Blank("signboard_1"), Blank("signboard_2"), Blank("signboard_3"), Blank("signboard_4") },
            "headerBase", header, "Recommend", recommend.gameObject, "OptionButtom", option.gameObject, "Stamina", header.transform.Find("StaminaGauge").gameObject,
            "Fish", fish, "Nyantike", header.transform.Find("NyantikeGauge").gameObject, "touchEventHandler", touch, "fadetime", 0.5f,
            "ParkButtom", parkButton.gameObject, "MainButtom", mainButton.gameObject, "ToyButtom", toyButton.gameObject, "ChoseButtom", choseButton.gameObject,
            "BillingButtom", billingButton.gameObject, "UpButton", Button("UpButton", ui, () => manager.PushArrow(2)).gameObject,
            "UnderButton", Button("UnderButton", ui, () => manager.PushArrow(3)).gameObject, "RightButton", Button("RightButton", ui, () => manager.PushArrow(0)).gameObject,
            "LeftButton", Button("LeftButton", ui, () => manager.PushArrow(1)).gameObject, "HeaderBackButtom", headerBack.gameObject,
            "nekoSelectPanel", NekoDictionaryPanel(), "mainCamera", cam, "toys", slots, "overLookObj", overLook.gameObject, "overLookingLogo", overLookLogo.gameObject,
            "pool", pool, "PlaceImage", places, "place_sprite", new[] { Blank("place_now"), Blank("place_other") }, "ToySelectPanel", ToySelectPanel(none));
        // In the park the header's back button fills backButton and Recommend fills
        // recommendButton.
        Set(Obj("BackButtonManager", (Transform)null, typeof(BackButtonManager)).GetComponent<BackButtonManager>(),
            "recommendButton", recommend.gameObject, "backButton", headerBack.gameObject, "middlePanelMaker", middle, "panelMaker", front);
        if (!tutorial)
        {
            return;
        }

        // The tutorial lists the main, toy, chose, billing, header back and overlook buttons in
        // Offbutton; the park button is not among them.
        TutorialObjActive objActive = Set(Obj("TutorialObjActive", (Transform)null, typeof(TutorialObjActive)).GetComponent<TutorialObjActive>(),
            "OffObj", new GameObject[0], "OnObj", new GameObject[0], "Offbutton", new[] { mainButton, toyButton, choseButton, billingButton, headerBack, overLook });
        GameObject mainArrow = Arrow("MainArrow", ui);
        GameObject gatyaArrow = Obj("GatyaArrow", ui, typeof(Image));
        // TuorialParkManager gets the main button and the billing button, the latter as
        // GatyaButton, with an arrow for each.
        Set(Obj("TuorialParkManager", (Transform)null, typeof(TuorialParkManager)).GetComponent<TuorialParkManager>(),
            "MainButton", mainButton, "GatyaButton", billingButton, "MainArrow", mainArrow, "GatyaArrow", gatyaArrow, "tutorialobjSet", objActive);
    }

    /// <summary>A toy slot: ToyData showing through its child "Image", a "SetMark", a size to tap.</summary>
    static GameObject Slot(GameObject slot, Sprite none)
    {
        // The slot sits 200 below its parent's origin and is sized 120 by 120 through its
        // RectTransform.
        slot.transform.localPosition = new Vector3(0, -200, 0);
        slot.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
        Image image = Obj("Image", slot, typeof(Image)).GetComponent<Image>();
        image.sprite = none;
        Obj("SetMark", slot, typeof(Image));
        // ToyData shows its toy through the Image child, which starts with the none sprite.
        Set(slot.AddComponent<ToyData>(), "_toyimage", image);
        return slot;
    }

    /// <summary>A list button prefab (Image + Button) for the dictionaries.</summary>
    static GameObject ListButton(string name)
    {
        GameObject button = EngineHost.CreatePrefab(name);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        return button;
    }

    /// <summary>A dictionary's "Scroll View": its Content, where the maker puts a button a toy or cat, perPage to a page.</summary>
    static GameObject PagedContent<T>(GameObject panel, string button, int perPage) where T : Component
    {
        GameObject view = Obj("Scroll View", panel, typeof(Image), typeof(PageScrollRect));
        GameObject content = Obj("Content", view, typeof(T));
        // T must have a buttonPrefab member, since Set gives it a fresh list button prefab.
        Set(content.GetComponent<T>(), "buttonPrefab", ListButton(button));
        // Pages are 600 wide and hold perPage buttons: 1 for toys and 2 for cats.
        Set(view.GetComponent<PageScrollRect>(), "content", content.GetComponent<RectTransform>(), "pageWidth", 600f, "pageButtonNum", perPage);
        return content;
    }

    /// <summary>The toy select panel: toy buttons a rarity at a time, page arrows, the detail, change / put away / back.</summary>
    static GameObject ToySelectPanel(Sprite none)
    {
        GameObject panel = EngineHost.CreatePrefab("ToySelectPanel");
        panel.AddComponent<Image>();
        ToyDictionary dictionary = panel.AddComponent<ToyDictionary>();
        GameObject content = PagedContent<ToyButtonMaker>(panel, "ToyButton", 1);

        ToyDictionaryButton pages = Obj("Pages", panel, typeof(ToyDictionaryButton)).GetComponent<ToyDictionaryButton>();
        Set(pages, "NextArrow", Button("NextArrow", pages.gameObject, pages.PushArrowNext).gameObject, "BackArrow", Button("BackArrow", pages.gameObject, pages.PushArrowBuck).gameObject,
            "Content", content, "BottanBG", Obj("ButtonBG", pages.gameObject, typeof(Image)).GetComponent<Image>(),
            "BGImage", new[] { Blank("toy_bg_1"), Blank("toy_bg_2"), Blank("toy_bg_3"), Blank("toy_bg_4"), Blank("toy_bg_5") });
        for (int star = 0; star < 5; star++)
        {
            // The copy is needed because a C# for loop shares one star variable across iterations.
            // Without it, every tab would pass 5, the value star holds when the loop ends.
            int setstar = star;
            // a press reaches the open panel's copy, not this prefab
            Button("RarityTab" + (star + 1), pages.gameObject, () => GameObject.FindObjectOfType<ToyDictionaryButton>().PushPageChange(setstar));
        }

        // The detail has an image part and a text part, and the secret image sits in the image
        // part beside the toy image.
        GameObject detail = Obj("Detail", panel, typeof(ToyDetail));
        GameObject image = Obj("ImageObj", detail);
        GameObject text = Obj("TextObj", detail);
        Set(detail.GetComponent<ToyDetail>(), "toyImage", Obj("ToyImage", image, typeof(Image)).GetComponent<Image>(), "toyName", Label("Name", text),
            "flaver", Label("Flavor", text), "SecretImage", Obj("SecretImage", image, typeof(Image)), "ImageObj", image, "TextObj", text);

        // The change button is created inside this call and wired to PushchangeButton; NoneImage
        // is the same toy_none sprite the slots use.
        Set(dictionary, "toybuttonMaker", content.GetComponent<ToyButtonMaker>(), "ToyDetail", detail.GetComponent<ToyDetail>(),
            "changeButton", Button("ChangeButton", panel, dictionary.PushchangeButton), "NoneImage", none, "panel", panel);
        Button("PutAwayButton", panel, dictionary.PutAwayButton);
        Button("BackButton", panel, dictionary.PushDictionaryBackButton);
        return panel;
    }

    /// <summary>The cat dictionary: a button a cat, page arrows, the detail (two pages of text), change and back.</summary>
    static GameObject NekoDictionaryPanel()
    {
        GameObject panel = EngineHost.CreatePrefab("NekoDictionaryPanel");
        panel.AddComponent<Image>();
        NekoDictionary dictionary = panel.AddComponent<NekoDictionary>();
        GameObject content = PagedContent<NekoButtonMaker>(panel, "NekoButton", 2);

        NekoDictionaryButton pages = Obj("Pages", panel, typeof(NekoDictionaryButton)).GetComponent<NekoDictionaryButton>();
        // The page arrows call handlers on the pages component itself.
        Set(pages, "NextArrow", Button("NextArrow", pages.gameObject, pages.PushArrowNext).gameObject, "BackArrow", Button("BackArrow", pages.gameObject, pages.PushArrowBuck).gameObject);

        GameObject detail = Obj("Detail", panel, typeof(NekoDictionaryDatail));
        NekoDictionaryDatail datail = detail.GetComponent<NekoDictionaryDatail>();
        // The flavour button calls ChangeDetailText on the detail component, which holds both text
        // pages, DetailText1 and DetailText2.
        Button("FlaverChangeButton", detail, datail.ChangeDetailText);
        GameObject text1 = Obj("DetailText1", detail);
        GameObject text2 = Obj("DetailText2", detail);
        // Eight sprites, luck_gauge_0 to luck_gauge_7, shared by the two luck gauges.
        Sprite[] gauges = new Sprite[8];
        for (int i = 0; i < gauges.Length; i++) gauges[i] = Blank("luck_gauge_" + i);
        // Page 1 holds the flavour and the leader skill with its description; page 2 holds speed,
        // stamina, charisma and the NatukiGage with its base.
        Set(datail, "nekoImage", Obj("NekoImage", detail, typeof(Image)).GetComponent<Image>(), "SecretImage", Obj("SecretImage", detail, typeof(Image)),
            "nekoName", Label("Name", detail), "nekoLuckLevel", Label("LuckLevel", detail),
            "nekoLuckGauge1", Obj("LuckGauge1", detail, typeof(Image)), "nekoLuckGauge2", Obj("LuckGauge2", detail, typeof(Image)),
            "nekoLuckGaugeBase1", Obj("LuckGaugeBase1", detail, typeof(Image)).GetComponent<Image>(), "nekoLuckGaugeBase2", Obj("LuckGaugeBase2", detail, typeof(Image)).GetComponent<Image>(),
            "nekoLuckGaugeImage", gauges, "flaver1", Label("Flavor", text1), "leaderSkill", Label("Skill", text1), "leaderSkillDescription", Label("SkillText", text1),
            "speed", Label("Speed", text2), "stamina", Label("Stamina", text2), "charisma", Label("Charisma", text2),
            "NatukiGageBase", Obj("NatukiGageBase", text2, typeof(Image)), "NatukiGage", Obj("NatukiGage", text2, typeof(Image)), "DetailText1", text1, "DetailText2", text2);

        // The change button calls the dictionary's PushchangeButton, and the tutorial arrow is a
        // child of the panel itself.
        Set(dictionary, "nekobuttonMaker", content.GetComponent<NekoButtonMaker>(), "nekoDictionaryDatail", datail,
            "changeButton", Button("ChangeButton", panel, dictionary.PushchangeButton), "tutorialarrow", Arrow("TutorialArrow", panel), "panel", panel);
        Button("BackButton", panel, dictionary.PushDictionaryBackButton);
        return panel;
    }
}
