/*
 * Builds the capsule machine scenes and the capsule opening scene from code. The normal and
 * tutorial machines share CapsuleMachine and differ only in the tutorial objects added at its end.
 * The machine makes one CapsuleData per entry of CapsuleKeys, each given the matching row of
 * CapsuleWeights and the same two rarity tables. It then hands prices, panels and buttons to
 * CapsuleButton, CapsuleManager and BackButtonManager. CapsuleOpen wires the lever, animation and
 * reveal objects and hides three of them after every component has its references.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The toy capsule machine (PlaythingCapsule, its tutorial copy) and opening a capsule (CapsuleOpen).
/// </summary>
public static partial class Scenes
{
    /// <summary>The normal capsule's price in fish and the rare one's in tickets.</summary>
    public const int NormalPrice = 100, RarePrice = 5;
    /// <summary>Rarity weights (table 0: one-star toys, table 1: the two-star toy) of the normal, rare and SRARE capsules.</summary>
    public static readonly float[][] CapsuleWeights = { new float[] { 3, 1 }, new float[] { 1, 3 }, new float[] { 0, 1 } };
    /// <summary>
    /// CapsuleWeights[i], CapsuleKeys[i] and kinds[i] all describe one capsule kind, so the two
    /// arrays must keep the same order. kinds is sized from this array, so a key without a weight
    /// row makes CapsuleWeights[i] throw. For the normal row {3, 1}, the one-star table has three
    /// times the two-star table's weight, and the SRARE row gives the one-star table weight 0.
    /// </summary>
    public static readonly string[] CapsuleKeys = { "NormalCapsuleTable", "RareCapsuleTable", "SRareCapsuleTable" };

    static partial void RegisterCapsule()
    {
        EngineHost.AddScene("PlaythingCapsule", () => CapsuleMachine(false));
        EngineHost.AddScene("TutorialPlaythingCapsule", () => CapsuleMachine(true));
        EngineHost.AddScene("CapsuleOpen", CapsuleOpen);
    }

    static void CapsuleMachine(bool tutorial)
    {
        Camera();
        GameObject ui = Canvas();
        Header(ui);
        // Both Find calls need children with exactly these names under the canvas; if one is
        // absent, Find returns null and GetComponent throws.
        MiddlePanelMaker middle = ui.transform.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>();
        PanelMaker front = ui.transform.Find("PanelMaker").GetComponent<PanelMaker>();

        // the capsule kinds, in Capsule.CAPSULE_RARITY order, share one table per rarity
        GameObject manager = Obj("CapsuleManager");
        // Toys[1] and Toys[2] form table 0 and Toys[3] forms table 1, the two positions each
        // weight row refers to.
        CapsuleDataTable[] tables =
        {
            CapsuleTable(manager, NPlaything.RARITY.RARITY_ONE, Toys[1], Toys[2]),
            CapsuleTable(manager, NPlaything.RARITY.RARITY_TWO, Toys[3]),
        };
        CapsuleData[] kinds = new CapsuleData[CapsuleKeys.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            // Every kind gets the same tables array and an empty _resetFlagIndex; only its weights
            // and key differ. Set returns the component it fills, so the result is stored straight
            // into kinds.
            kinds[i] = Set(Obj(CapsuleKeys[i], manager, typeof(CapsuleData)).GetComponent<CapsuleData>(),
                "rareProbability", CapsuleWeights[i], "_resetFlagIndex", new int[0], "capsuleDataTable", tables, "personalTableKey", CapsuleKeys[i]);
        }

        CapsuleButton capsule = Obj("CapsuleButton", ui, typeof(CapsuleButton)).GetComponent<CapsuleButton>();
        Button normal = Button("NormalButton", ui, capsule.OpenNormalGatyaPanel);
        Button rare = Button("RareButton", ui, capsule.OpenRareGatyaPanel);
        Button banner = Button("CapsuleBanner", ui, capsule.OpenPickUpBannerPanel);
        Button("NormalListButton", ui, capsule.OpenNomalListTextPanel);
        Button("RareListButton", ui, capsule.OpenRareListTextPanel);
        // Index 0 is the normal price in fish and index 1 the rare price in tickets; this one
        // prices array is passed to both CapsuleButton and CapsuleManager.
        int[] prices = { NormalPrice, RarePrice };
        Set(capsule, "NormalButton", normal.gameObject, "RareButton", rare.gameObject, "capsuleBanner", banner.gameObject,
            "middlePnelMaker", middle, "PnelMaker", front, "CapsulePlaythingPrice", prices,
            "normalGatyaPanel", GatyaPanel("NormalGatyaPanel", Capsule.CAPSULE_RARITY.NOMAL),
            "rareGatyaPanel", GatyaPanel("RareGatyaPanel", Capsule.CAPSULE_RARITY.RARE),
            "normalListTextPanel", Panel("NormalListTextPanel"), "rareListTextPanel", Panel("RareListTextPanel"),
            "pickUpBannerPanel", Panel("PickUpBannerPanel"));
        // Two shortage panels, each with a Price label, are stored on CapsuleButton: one for fish
        // and one for nyantike.
        capsule.fishEmptyPlatePrefab = ShortagePanel("FishEmptyPanel");
        capsule.nyantikeEmptyPanelPrefab = ShortagePanel("NyantikeEmptyPanel");
        // CapsuleManager sits on the object that parents the tables and kinds, and its price texts
        // are the Price labels made under the normal and rare buttons.
        Set(manager.AddComponent<CapsuleManager>(), "capsuleData", kinds, "CapsulePlaythingPrice", prices,
            "normalCapsuleToyText", new[] { Label("Price", normal.gameObject) }, "rareCapsuleToyText", new[] { Label("Price", rare.gameObject) });

        // back: closes the open panel; park: leaves for the park and drops the kept CapsuleManager
        BackButtonManager back = Obj("BackButtonManager", (Transform)null, typeof(BackButtonManager)).GetComponent<BackButtonManager>();
        Button close = Button("BackButton", ui, back.PushBackButton);
        CapsulePlaythingButton leave = Obj("ParkButton", ui, typeof(Image), typeof(Button), typeof(CapsulePlaythingButton)).GetComponent<CapsulePlaythingButton>();
        Button park = leave.GetComponent<Button>();
        // The listeners run in the order they are added, so CapsuleManagerDestroy runs before
        // PushSeaneBackButton leaves the scene.
        park.onClick.AddListener(leave.CapsuleManagerDestroy);
        park.onClick.AddListener(back.PushSeaneBackButton);
        // In this scene the park button fills recommendButton and the BackButton fills backButton.
        Set(back, "recommendButton", park.gameObject, "backButton", close.gameObject, "middlePanelMaker", middle, "panelMaker", front);
        if (!tutorial)
        {
            return;
        }

        // The tutorial lists the normal, rare, banner, back and park buttons in Offbutton.
        // TutorialCapsuleManager gets the park and normal buttons with an arrow for each, plus a
        // third tutorial panel.
        TutorialObjActive objActive = Set(Obj("TutorialObjActive", (Transform)null, typeof(TutorialObjActive)).GetComponent<TutorialObjActive>(),
            "OffObj", new GameObject[0], "OnObj", new GameObject[0], "Offbutton", new[] { normal, rare, banner, close, park });
        Set(Obj("TutorialCapsuleManager", (Transform)null, typeof(TutorialCapsuleManager)).GetComponent<TutorialCapsuleManager>(),
            "ParkButton", park, "GatyaButton", normal, "ParkArrow", Arrow("ParkArrow", ui), "GatyaArrow", Obj("GatyaArrow", ui, typeof(Image)),
            "Panel3", Panel("TutorialPanel3"), "tutorialobjSet", objActive);
    }

    /// <summary>
    /// Reads the ToyData of each toy object into one rarity table and names the table after the
    /// enum value; RARITY_ONE, for example, gives Table_RARITY_ONE. With no toys, playthings is an
    /// empty array.
    /// </summary>
    static CapsuleDataTable CapsuleTable(GameObject manager, NPlaything.RARITY rarity, params GameObject[] toys)
    {
        ToyData[] playthings = new ToyData[toys.Length];
        for (int i = 0; i < toys.Length; i++) playthings[i] = toys[i].GetComponent<ToyData>();
        return Set(Obj("Table_" + rarity, manager, typeof(CapsuleDataTable)).GetComponent<CapsuleDataTable>(), "rarity", rarity, "playthings", playthings);
    }

    /// <summary>The yes/no panel of one capsule kind.</summary>
    static GameObject GatyaPanel(string name, Capsule.CAPSULE_RARITY rarity)
    {
        // The panel is a prefab rather than a scene object. Its CapsulePlaythingButton is told the
        // capsule rarity and points back at the panel itself, and the Yes and No buttons call that
        // component's handlers.
        GameObject panel = EngineHost.CreatePrefab(name);
        panel.AddComponent<Image>();
        panel.AddComponent<Animator>();
        CapsulePlaythingButton button = Set(panel.AddComponent<CapsulePlaythingButton>(), "_rarity", rarity, "panel", panel);
        Button("YesButton", panel, button.YesButton);
        Button("NoButton", panel, button.BackButton);
        return panel;
    }

    static GameObject ShortagePanel(string name)
    {
        // Panel is asked for an EnoughChargesItemPanel, which is then fetched so its priceText can
        // point at a Price label on the same panel.
        GameObject panel = Panel(name, typeof(EnoughChargesItemPanel));
        Set(panel.GetComponent<EnoughChargesItemPanel>(), "priceText", Label("Price", panel));
        return panel;
    }

    /// <summary>The capsule coming out: the lever, the capsule animation and the reveal of the drawn toy.</summary>
    static void CapsuleOpen()
    {
        // This canvas is a plain object with an Image rather than Canvas(), so the scene has no
        // header or panel makers.
        Camera();
        GameObject ui = Obj("UICanvas", (Transform)null, typeof(Image));
        Image bg = Obj("Bg", ui, typeof(Image)).GetComponent<Image>();
        GameObject machine = Obj("Capsule", ui, typeof(Image), typeof(Animator), typeof(CapsuleAnimater));
        GameObject lever = Obj("SetCanvas", ui);
        Image leverArrow = Obj("LeverArrow", lever, typeof(Image)).GetComponent<Image>();
        GameObject resultEffect = Obj("ResultEffect", ui, typeof(Image));
        GameObject bgFlare = Obj("Bg_Flare", ui, typeof(Image));

        GameObject result = Obj("ResultPlaything", ui);
        GameObject flare = Obj("Flare", result, typeof(Image));
        GameObject getText = Obj("GetText", result, typeof(Image));
        Image toyImage = Obj("PlaythingImage", result, typeof(Image)).GetComponent<Image>();
        Image stars = Obj("RarityStar", result, typeof(Image)).GetComponent<Image>();
        GameObject nameBG = Obj("PlaythingNameBG", result, typeof(Image));
        GameObject neko = Obj("NekoFrame", result, typeof(Image));
        GameObject details = Obj("NekoDetails", neko);
        GameObject luck = Obj("LuckText", neko, typeof(Image));

        // CapsuleOpenManeger gets the slots the reveal fills: five star sprites, two luck sprites,
        // the capsule's Animator and the lever objects.
        Set(Obj("CapsuleOpenManeger", (Transform)null, typeof(CapsuleOpenManeger)).GetComponent<CapsuleOpenManeger>(),
            "PlaythingResultName", Label("PlaythingName", nameBG), "PlaythingNameBG", nameBG, "PlaythingResultImage", toyImage,
            "RarityStarResultImage", stars, "RarityStar", new[] { Blank("star1"), Blank("star2"), Blank("star3"), Blank("star4"), Blank("star5") },
            "NekoDetails", neko, "NekoResulImage", Obj("NekoImage", details, typeof(Image)).GetComponent<Image>(),
            "NekoResultName", Label("NekoName", details), "Speedtext", Label("Speed", details), "Staminatext", Label("Stamina", details),
            "Charismatext", Label("Charisma", details), "LeaderSkill", Label("LeaderSkill", details), "LeaderText", Label("LeaderText", details),
            "LuckText", luck, "Luckimage", new[] { Blank("luckup"), Blank("new") },
            "CapseleAnime", machine.GetComponent<Animator>(), "SetCanvas", lever, "LeverArrow", leverArrow);
        // CapsuleAnimater, on the capsule object, holds the effect, reveal and flare objects along
        // with the background and its change sprite; CapsuleEffect, on ResultPlaything, holds the
        // reveal's parts.
        Set(machine.GetComponent<CapsuleAnimater>(), "ResultEffect", resultEffect, "ResultPlaything", result, "BgImage", bg,
            "BgChange", Blank("bg_change"), "Bg_Flare", bgFlare);
        Set(result.AddComponent<CapsuleEffect>(), "GetText", getText, "PlaythingImage", toyImage.gameObject, "RarityImage", stars.gameObject,
            "PlaythingName", nameBG, "NekoActive", neko, "NekoDetails", details, "Flare", flare, "LuckText", luck);
        // The scene opens with the effect, the flare and the whole reveal hidden; each has already
        // been handed to the components above.
        resultEffect.SetActive(false);
        bgFlare.SetActive(false);
        result.SetActive(false);
    }
}
