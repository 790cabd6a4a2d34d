/*
 * Builds in code the scenes that Unity scene files would otherwise hold. Register maps scene names
 * to builder methods, and EngineHost calls a builder when its scene loads. First creates the
 * managers and the cat, toy and obstacle catalogues. Title adds a title screen, and MainScreen
 * builds the main menu, hands the canvas to partial hooks from the other parts, and in tutorial
 * mode rewires the guided buttons. The small helpers create GameObjects, set serialized fields by
 * name, and make buttons and panels. Cats must be filled before the toy catalogue, whose entries
 * read Cats[1] and Cats[2].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: what Unity's scene files would hold, built as objects with small
/// made-up data (a few cats and toys as prefabs, blank sprites, clips named as the code plays them).
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The scene Launch loads and Register binds to First.
    /// </summary>
    public const string FIRST = "First";

    /// <summary>
    /// Each name becomes an AudioSource under AudioManager/BGM in First, and PlayingBGM asks
    /// AudioManager about these names only, in this order.
    /// </summary>
    static readonly string[] bgmNames = { "01_home", "02_gacha_wait", "03_gacha_result", "04_ingame", "06_ingame_result", "07_ingame_fever", "08_gacha_start" };
    /// <summary>
    /// Each name becomes an AudioSource with a one-sample clip under AudioManager/SE.
    /// </summary>
    static readonly string[] seNames = { "01_decide_1", "01_decision", "03_cancell", "06_countdown_gamestart", "07_countdown", "eye-shine1", "gachalever", "gachalotteryone", "gachalotterythree", "gachalotterytwo", "gachastandby", "page09" };

    /// <summary>The cat catalogue (NekoDataManager.NekoDataObj), made with the first scene.</summary>
    public static GameObject[] Cats;
    /// <summary>The toy catalogue (ToyDataManager's list), index = ToyID.</summary>
    public static GameObject[] Toys;

    /// <summary>
    /// Must run before Launch, or LoadScene(FIRST) has no builder. "Main" and "TutorialMain" share
    /// MainScreen and differ only by its flag.
    /// </summary>
    public static void Register()
    {
        EngineHost.AddScene(FIRST, First);
        EngineHost.AddScene("Title", Title);
        EngineHost.AddScene("Main", () => MainScreen(false));
        EngineHost.AddScene("TutorialMain", () => MainScreen(true));
        RegisterGame();
        RegisterCapsule();
        RegisterPark();
    }

    /// <summary>
    /// Partial hooks: a partial method with no implementing part is dropped by the compiler, along
    /// with every call to it.
    /// </summary>
    static partial void RegisterGame();
    static partial void RegisterCapsule();
    static partial void RegisterPark();
    // what each part of the game adds to the main screen
    static partial void MainOptions(GameObject ui, bool tutorial);
    static partial void MainReady(GameObject ui, bool tutorial);
    static partial void MainDictionary(GameObject ui, bool tutorial);
    static partial void MainPresents(GameObject ui, bool tutorial);

    /// <summary>Loads the first scene and runs the splash until the title is shown.</summary>
    public static void Launch()
    {
        // Loads the first scene, then steps at most 600 frames until the scene name is "Title". It
        // returns after that limit even if the title never appears.
        UnityEngine.SceneManagement.SceneManager.LoadScene(FIRST);
        EngineHost.Frame();
        for (int i = 0; i < 600 && EngineHost.SceneName != "Title"; i++) EngineHost.Frame();
        EngineHost.Frames(2);
    }

    /// <summary>A tap on the title.</summary>
    public static void TapTitle()
    {
        // FindObjectOfType returns null and this throws if no FirstButton exists. PushButton is
        // called directly, so it runs even though Title disables the component.
        GameObject.FindObjectOfType<FirstButton>().PushButton();
        EngineHost.Frames(3);
    }

    /// <summary>The BGM now playing, or "none".</summary>
    public static string PlayingBGM()
    {
        // Returns the first playing name in bgmNames order, so if two play, the earlier entry
        // wins.
        foreach (string name in bgmNames)
        {
            if (AudioManager.instance.IsPlayingBGM(name)) return name;
        }
        return "none";
    }

    // ---- building blocks ----

    /// <summary>A GameObject under parent (a prefab's part stays an asset) with the given components.</summary>
    public static GameObject Obj(string name, Transform parent = null, params Type[] types)
    {
        // With a null parent the object stays at the scene root.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Reads parent.transform, so callers that want no parent pass (Transform)null to reach the
    /// overload above.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        return Obj(name, parent.transform, types);
    }

    /// <summary>Sets serialized fields: Set(obj, "field", value, "field2", value2...).</summary>
    public static T Set<T>(T target, params object[] fields)
    {
        // Walks the arguments in name/value pairs. An odd count throws on fields[i + 1], and a
        // non-string name throws on the cast. Returning target lets callers keep the component in
        // one expression.
        for (int i = 0; i < fields.Length; i += 2) EngineHost.SetField(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    public static Sprite Blank(string name)
    {
        // A 1×1 texture with the pivot at the sprite's bottom-left corner.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    public static RuntimeAnimatorController Controller(string name)
    {
        return new RuntimeAnimatorController { name = name };
    }

    public static Button Button(string name, GameObject parent, UnityEngine.Events.UnityAction onClick = null)
    {
        // Every button gets an Image as well. A listener is added only when one is given, so
        // Found's fallback buttons start with none.
        Button button = Obj(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent, typeof(Text)).GetComponent<Text>();
    }

    /// <summary>A panel prefab closed by its BackButton.</summary>
    public static GameObject Panel(string name, params Type[] types)
    {
        // The BackButton child gets this panel as its panel field. GiftPanel finds that child by
        // the name "BackButton".
        GameObject panel = EngineHost.CreatePrefab(name);
        panel.AddComponent<Image>();
        foreach (Type t in types) panel.AddComponent(t);
        Set(Obj("BackButton", panel, typeof(Image), typeof(BackButton)).GetComponent<BackButton>(), "panel", panel);
        return panel;
    }

    public static GameObject Camera()
    {
        // The Transform cast selects the first Obj overload. Unity's Camera.main looks for this
        // tag.
        GameObject cam = Obj("Main Camera", (Transform)null, typeof(Camera));
        cam.tag = "MainCamera";
        return cam;
    }

    /// <summary>UICanvas with the panel makers every menu scene has.</summary>
    public static GameObject Canvas()
    {
        // Header, MainScreen and MainPresents find these makers by name with transform.Find, so
        // the names must stay as they are.
        GameObject ui = Obj("UICanvas", (Transform)null, typeof(Image));
        Obj("MiddlePanelMaker", ui, typeof(Image), typeof(MiddlePanelMaker));
        Obj("PanelMaker", ui, typeof(Image), typeof(PanelMaker));
        return ui;
    }

    // ---- the first scene: the persistent managers, the catalogues, the splash ----

    static void First()
    {
        Camera();

        GameObject tutorialText = EngineHost.CreatePrefab("TutorialTextManager");
        // 11: the load of stage 2 steps past the first text (TutorialManager.ChangeScene), the fever's Text11 shows the 11th
        GameObject[] texts = new GameObject[11];
        for (int i = 0; i < texts.Length; i++)
        {
            // The prefabs are named TutorialText1 to TutorialText11. Each has a hidden ClearImage,
            // which its TutorialText receives, and a Num1 image holding the ten digit sprites.
            texts[i] = EngineHost.CreatePrefab("TutorialText" + (i + 1));
            texts[i].AddComponent<Image>();
            GameObject clear = Obj("ClearImage", texts[i], typeof(Image));
            clear.SetActive(false);
            Set(texts[i].AddComponent<TutorialText>(), "clearImage", clear);
            Set(Obj("Num1", texts[i], typeof(Image), typeof(NumberImage)).GetComponent<NumberImage>(), "m_sprite", Digits());
        }
        Set(tutorialText.AddComponent<TutorialTextManager>(), "textObj", texts);

        // GameManager receives the text manager prefab built just above.
        Set(Obj("GameManager", (Transform)null, typeof(GameManager)).GetComponent<GameManager>(), "tutorialTextManager", tutorialText);

        GameObject audio = Obj("AudioManager", (Transform)null, typeof(AudioManager));
        GameObject bgm = Obj("BGM", audio);
        // Each child is named after its clip. The clip is one sample, one channel, 44100 Hz, not
        // streamed.
        foreach (string clip in bgmNames) Obj(clip, bgm, typeof(AudioSource)).GetComponent<AudioSource>().clip = AudioClip.Create(clip, 1, 1, 44100, false);
        GameObject se = Obj("SE", audio);
        foreach (string clip in seNames) Obj(clip, se, typeof(AudioSource)).GetComponent<AudioSource>().clip = AudioClip.Create(clip, 1, 1, 44100, false);

        Obj("FadeManager", (Transform)null, typeof(Image), typeof(FadeManager));
        // Filled here, before ToyCatalogue runs, because two toys link to Cats[1] and Cats[2].
        Cats = CatCatalogue();
        Set(Obj("NekoDataManager", (Transform)null, typeof(NekoDataManager)).GetComponent<NekoDataManager>(), "NekoDataObj", Cats);
        Toys = ToyCatalogue();
        ToyDataManager toyDataManager = Set(Obj("ToyDataManager", (Transform)null, typeof(ToyDataManager)).GetComponent<ToyDataManager>(), "nameList", Toys);
        // Set directly as a property after Set has filled nameList.
        toyDataManager.ParkInToyMax = 4;
        Set(Obj("ObstacleManager", (Transform)null, typeof(ObstacleManager)).GetComponent<ObstacleManager>(), "obstacleList", ObstacleCatalogue());
        Obj("CollectNekoNumManager", (Transform)null, typeof(CollectNekoNumManager));
        Obj("PresentStock", (Transform)null, typeof(PresentStock));
        Obj("DailyMissonManager", (Transform)null, typeof(DailyMissonManager));
        Obj("WeeklyMissionManager", (Transform)null, typeof(WeeklyMissionManager));
        Obj("TouchManager", (Transform)null, typeof(TouchManager));
        Set(Obj("AspectCamera", (Transform)null, typeof(AspectCamera)).GetComponent<AspectCamera>(), "portrate", true);
        Set(Obj("EscapeManager", (Transform)null, typeof(EscapeManager)).GetComponent<EscapeManager>(), "EscapePanel", Panel("EscapePanel"));

        // The four ad components sit on one object, and the manager's three fields point at its
        // sibling components.
        GameObject ad = Obj("AdfurikunManager", (Transform)null, typeof(AdfurikunUtility), typeof(AdfurikunMovieInterstitialUtility), typeof(AdfurikunMovieRewardUtility), typeof(AdfurikunManager));
        Set(ad.GetComponent<AdfurikunManager>(),
            "adfurikun", ad.GetComponent<AdfurikunUtility>(),
            "adfurikunMovieInterstitial", ad.GetComponent<AdfurikunMovieInterstitialUtility>(),
            "adfurikunMovieReward", ad.GetComponent<AdfurikunMovieRewardUtility>());

        Obj("FirstSceneManager", (Transform)null, typeof(FirstSceneManager));
        Obj("FirstButton", (Transform)null, typeof(Image), typeof(FirstButton));
    }

    public static Sprite[] Digits()
    {
        // Index i holds the sprite named "number_" + i, for i from 0 to 9.
        Sprite[] digits = new Sprite[10];
        for (int i = 0; i < digits.Length; i++) digits[i] = Blank("number_" + i);
        return digits;
    }

    static GameObject[] CatCatalogue()
    {
        // Two one-star cats and one three-star cat, so only Hoshi counts as rare in Cat.
        return new[]
        {
            Cat(NekoData.NekoId.ID_NEKO_001, "Tama", NPlaything.RARITY.RARITY_ONE, NekoData.NekoPersonality.NEKOPERSONALITY_Natural, 3, 5, 1,
                NEKOSKILL.NEKO_MAIN_SKILL.SKILL_SCORE_UP, 0.1f, NEKOSKILL.NEKO_SUB_SKILL.SUBSKILL_SPEED_UP, 1f),
            Cat(NekoData.NekoId.ID_NEKO_002, "Kuro", NPlaything.RARITY.RARITY_ONE, NekoData.NekoPersonality.NEKOPERSONALITY_LaidBack, 2, 6, 2,
                NEKOSKILL.NEKO_MAIN_SKILL.SKILL_TIME_ADD, 5f, NEKOSKILL.NEKO_SUB_SKILL.SUBSKILL_SUTAMINA_UP, 1f),
            Cat(NekoData.NekoId.ID_NEKO_038, "Hoshi", NPlaything.RARITY.RARITY_THREE, NekoData.NekoPersonality.NEKOPERSONALITY_Naughty, 4, 4, 3,
                NEKOSKILL.NEKO_MAIN_SKILL.SKILL_DASH_SPEED_UP, 0.2f, NEKOSKILL.NEKO_SUB_SKILL.SUBSKILL_CHARISMA_UP, 1f),
        };
    }

    static GameObject Cat(NekoData.NekoId id, string name, NPlaything.RARITY stars, NekoData.NekoPersonality personality, int speed, int stamina, int charisma,
        NEKOSKILL.NEKO_MAIN_SKILL main, float mainValue, NEKOSKILL.NEKO_SUB_SKILL sub, float subValue)
    {
        GameObject cat = EngineHost.CreatePrefab("Neko_" + name);
        // The skill component is made first so that NekoData's _nekoSkillData can point at it.
        NekoSkill skill = Set(cat.AddComponent<NekoSkill>(), "_skillName", name + " skill", "_skillIndex", "A skill of " + name,
            "_mainSkill", main, "_mainSkillValue", mainValue, "_subSkill", sub, "_subSkillValue", subValue);
        // Any rarity other than RARITY_ONE counts as rare. For example, Hoshi's RARITY_THREE gives
        // NEKO_RERA and also a RareNekoData.
        bool rare = stars != NPlaything.RARITY.RARITY_ONE;
        Set(cat.AddComponent<NekoData>(), "_nekoId", id, "_nekoName", name, "_nekoPersonality", personality,
            "_nekoRarity", rare ? NekoData.NekoRarity.NEKO_RERA : NekoData.NekoRarity.NEKO_NORMAL, "_rarityStarNum", stars,
            "_nekoAppearance", Neko_enum.APPEARANCE.APPEARANCE_INGAME, "_nekoColor", new[] { NekoData.NekoColor.NEKOCOLOR_WHITE },
            "_speed", speed, "_stamina", stamina, "_charisma", charisma, "_growthSpeed", 1, "_growthStamina", 1, "_growthCharisma", 1,
            "_natsukiLevel", 10f, "_luckLavelUp", 3f, "_image", Blank(name), "_gatyaImage", Blank(name + "_gatya"),
            "_flavorText", new[] { new TextAsset(name + " likes naps."), new TextAsset(name + " runs fast.") }, "_nekoSkillData", skill);
        NekoAnimatorData anime = cat.AddComponent<NekoAnimatorData>();
        anime.spriteEnum = Blank(name + "_anime");
        anime.animatorControllerEnum = Controller(name + "_controller");
        if (rare)
        {
            // Rare cats get a probability-based emergence of 100 and a minimum connection of 1,
            // with the same personality as the NekoData.
            Set(cat.AddComponent<RareNekoData>(), "_rareNekoEmergenceStart", new[] { RareNekoData.RareNekoEmergenceStart.PROBABILITY },
                "_nekoPersonality", personality, "_emergenceProbability", 100f,
                "_rareNekoEmergence", new[] { RareNekoData.RareNekoEmergence.CONNECT_MIN }, "_connectedMinNum", 1f);
        }
        return cat;
    }

    static GameObject[] ToyCatalogue()
    {
        return new[]
        {
            Toy(ToyData.ToyID.TOY_NONE, "", NPlaything.RARITY.RARITY_ONE, ToyData.Size.SIZE_S, null),
            Toy(ToyData.ToyID.TOY_001, "Ball", NPlaything.RARITY.RARITY_ONE, ToyData.Size.SIZE_S, null),
            Toy(ToyData.ToyID.TOY_002, "Cushion", NPlaything.RARITY.RARITY_ONE, ToyData.Size.SIZE_M, Cats[1]),
            Toy(ToyData.ToyID.TOY_003, "Tower", NPlaything.RARITY.RARITY_TWO, ToyData.Size.SIZE_L, Cats[2]),
        };
    }

    static GameObject Toy(ToyData.ToyID id, string name, NPlaything.RARITY rarity, ToyData.Size size, GameObject cat)
    {
        // The enum's name goes into the prefab name, for example "Toy_TOY_001". The sprite is
        // named from the display name, so TOY_NONE's sprite is just "toy_".
        GameObject toy = EngineHost.CreatePrefab("Toy_" + id);
        Image image = toy.AddComponent<Image>();
        image.sprite = Blank("toy_" + name);
        // With no cat, _nekoDatacs stays null. The ToyData's image field is the Image on the same
        // prefab.
        Set(toy.AddComponent<ToyData>(), "_toyID", id, "_toyName", name, "_toyPoint", 10, "_toySize", size, "_rarity", rarity,
            "_nekoDatacs", cat == null ? null : cat.GetComponent<NekoData>(), "_toyimage", image, "_flaver1", new TextAsset("A " + name + " for cats."));
        return toy;
    }

    static GameObject[] ObstacleCatalogue()
    {
        // The obstacle list holds this single box.
        GameObject obstacle = EngineHost.CreatePrefab("Obstacle_Box");
        Set(obstacle.AddComponent<ObstacleData>(), "_obstacleName", "Box", "_spriteImage", Blank("box"));
        return new[] { obstacle };
    }

    // ---- title and main ----

    static void Title()
    {
        Camera();
        // isSetUp is set to true on a fresh FirstSceneManager here.
        Set(Obj("FirstSceneManager", (Transform)null, typeof(FirstSceneManager)).GetComponent<FirstSceneManager>(), "isSetUp", true);
        // Disabled, so Unity skips its per-frame callbacks. TapTitle still calls PushButton
        // directly.
        Obj("FirstButton", (Transform)null, typeof(Image), typeof(FirstButton)).GetComponent<FirstButton>().enabled = false;
    }

    /// <summary>The main screen; the tutorial's main screen adds its guide.</summary>
    static void MainScreen(bool tutorial)
    {
        // The canvas comes first: Header and the part hooks look up its PanelMaker and
        // MiddlePanelMaker.
        Camera();
        GameObject ui = Canvas();
        Header(ui);

        GameObject mainNeko = Obj("MainPlayerNeko", (Transform)null, typeof(NekoData), typeof(Rigidbody2D), typeof(MainNekoMotion));
        Obj("NekoAnimator", mainNeko, typeof(SpriteRenderer), typeof(Animator), typeof(FriendNekoAnimator));
        // The factory gets a FriendNeko prefab with the same components as MainPlayerNeko.
        Set(Obj("MainNekoFactory", (Transform)null, typeof(MainNekoFactory)).GetComponent<MainNekoFactory>(), "nekoPrefab", FriendNeko());

        Button game = Button("GameButton", ui, () => GameManager.instance.ChangeScene("Game"));
        Button park = Button("ParkButton", ui, () => GameManager.instance.ChangeScene("TestPark"));
        Button capsule = Button("CapsuleButton", ui, () => GameManager.instance.ChangeScene("PlaythingCapsule"));
        // The hooks run before the tutorial wiring, because Found looks for the buttons they
        // create under ui.
        MainOptions(ui, tutorial);
        MainReady(ui, tutorial);
        MainDictionary(ui, tutorial);
        MainPresents(ui, tutorial);
        if (!tutorial)
        {
            return;
        }

        // Removes the plain ChangeScene listeners so only the tutorial versions below run. The
        // capsule button keeps its own.
        game.onClick.RemoveAllListeners();
        park.onClick.RemoveAllListeners();
        // If no part created one of these buttons, Found makes an empty one so the tutorial always
        // has all of them.
        Button present = Found("PresentButton", ui);
        Button dictionary = Found("DictionaryButton", ui);
        Button panelBack = Found("PanelBackButton", ui);
        // the steps with no handler of their own: the stage moves on and the scene loads
        park.onClick.AddListener(() => { TutorialManager.instance.NextTutorialStage(); GameManager.instance.ChangeScene("TutorialTestPark"); });
        game.onClick.AddListener(() => { TutorialManager.instance.NextTutorialStage(); GameManager.instance.ChangeScene("Game"); });
        // Gets both panel makers from the canvas; the panel back button routes to its
        // PushBackButton.
        BackButtonManager back = Set(Obj("BackButtonManager", (Transform)null, typeof(BackButtonManager)).GetComponent<BackButtonManager>(),
            "middlePanelMaker", ui.transform.Find("MiddlePanelMaker").GetComponent<MiddlePanelMaker>(), "panelMaker", ui.transform.Find("PanelMaker").GetComponent<PanelMaker>());
        panelBack.onClick.AddListener(back.PushBackButton);
        GameObject guide = Obj("TutorialMainManager", (Transform)null, typeof(TutorialMainManager));
        // the guided buttons start locked; the tutorial unlocks each at its stage
        Button[] guided = { game, park, capsule, present, dictionary, panelBack };
        foreach (Button button in guided) button.interactable = false;
        // No objects to switch on or off. The six guided buttons are passed as Offbutton.
        TutorialObjActive objActive = Set(Obj("TutorialObjActive", (Transform)null, typeof(TutorialObjActive)).GetComponent<TutorialObjActive>(),
            "OffObj", new GameObject[0], "OnObj", new GameObject[0], "Offbutton", guided);
        TutorialMainManager manager = guide.GetComponent<TutorialMainManager>();
        // The start button advances the tutorial through the manager created just above.
        Button start = Button("TutorialButton", ui, manager.TutorialNextButtom);
        // Set matches these strings exactly against TutorialMainManager's field names, so each
        // must keep its spelling.
        Set(manager, "PresentButton", present, "DictinaryButton", dictionary, "GameButton", game, "ParkButton", park, "panelBackButton", panelBack,
            "Dictinaryrrow", Arrow("DictionaryArrow", ui), "GameArrow", Arrow("GameArrow", ui), "PresentArrow", Arrow("PresentArrow", ui),
            "panelBackArrow", Arrow("PanelBackArrow", ui), "parkArrow", Arrow("ParkArrow", ui), "TutorialButton", start.gameObject,
            "tutorialobjSet", objActive, "TutorialPanel1", GiftPanel("TutorialPanel1"), "TutorialPanel2", Panel("TutorialPanel2"), "TutorialPanel4", GiftPanel("TutorialPanel4"));
    }

    /// <summary>The button of that name the main screen's parts made, else a new one.</summary>
    static Button Found(string name, GameObject ui)
    {
        // Looks only at the canvas's direct children by that name.
        Transform found = ui.transform.Find(name);
        return found != null ? found.GetComponent<Button>() : Button(name, ui);
    }

    /// <summary>A tutorial panel whose button hands over a present and closes it.</summary>
    static GameObject GiftPanel(string name)
    {
        GameObject panel = Panel(name, typeof(TutoriaPanel), typeof(PresentData));
        Set(panel.GetComponent<PresentData>(), "_reward", Mission.REWARD_CATEGORY.REWARD_FISH, "_rewardNum", 300);
        // UnityEvent listeners run in the order added, so Present hands over the 300 fish before
        // the BackButton closes the panel.
        Button ok = Button("PresentButton", panel, panel.GetComponent<TutoriaPanel>().Present);
        ok.onClick.AddListener(panel.transform.Find("BackButton").GetComponent<BackButton>().PushButton);
        return panel;
    }

    static GameObject Arrow(string name, GameObject parent)
    {
        GameObject arrow = Obj(name, parent, typeof(Image));
        // Arrows start hidden.
        arrow.SetActive(false);
        return arrow;
    }

    /// <summary>The header: stamina pips and time, tickets, the shortage panel.</summary>
    public static GameObject Header(GameObject ui)
    {
        GameObject header = Obj("Header", ui, typeof(Image), typeof(HeaderManager));
        GameObject stamina = Obj("StaminaGauge", header);
        // Creates one pip per MAX_STAMINA_COUNT, named Stamina0 upward, plus the Time label.
        // StaminaGauge is added after them, so its Awake already finds its children.
        for (int i = 0; i < StaminaManager.MAX_STAMINA_COUNT; i++) Obj("Stamina" + i, stamina, typeof(Image));
        Label("Time", stamina);
        stamina.AddComponent<StaminaGauge>();
        GameObject ticket = Obj("NyantikeGauge", header, typeof(NyantikeGauge));
        Label("Num", ticket);
        GameObject shortage = Panel("ErrorNyantikeTradePanel", typeof(EnoughChargesItemPanel));
        Set(shortage.GetComponent<EnoughChargesItemPanel>(), "priceText", Label("Price", shortage));
        // The canvas's PanelMaker and the shortage panel go to HeaderManager.
        Set(header.GetComponent<HeaderManager>(), "panelMaker", ui.transform.Find("PanelMaker").GetComponent<PanelMaker>(), "errorNyantikeTradePanel", shortage);
        return header;
    }

    /// <summary>A cat walking on the main screen or in the park.</summary>
    public static GameObject FriendNeko()
    {
        // A prefab with the same components as MainPlayerNeko, used as MainNekoFactory's
        // nekoPrefab.
        GameObject neko = EngineHost.CreatePrefab("FriendNeko");
        neko.AddComponent<NekoData>();
        neko.AddComponent<Rigidbody2D>();
        neko.AddComponent<MainNekoMotion>();
        Obj("NekoAnimator", neko, typeof(SpriteRenderer), typeof(Animator), typeof(FriendNekoAnimator));
        return neko;
    }
}
