/*
 * Builds the run, its tutorial variants, the result scene and the main screen's ready panel from
 * code. Game assembles the camera and player, countdown logos, HUD, cut-in, stray-cat pool, fish
 * prefabs, InGameManager and a three-tile map. TutorialGame2 is the same run with TutorialGuide
 * added at the end, while TutorialGame holds only a camera and the guide. Result places three
 * camera targets and an end point, then wires ResultManager, the result cat factory and the next
 * and skip buttons. Hidden and Digits are the helpers that make inactive objects and rows of digit
 * images.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run (Game and the tutorial's game scenes), its result, and the ready panel on the main screen.
/// </summary>
public static partial class Scenes
{
    static partial void RegisterGame()
    {
        EngineHost.AddScene("Game", () => Game(false));
        EngineHost.AddScene("TutorialGame", () => { Camera(); TutorialGuide(); });
        EngineHost.AddScene("TutorialGame2", () => Game(true));
        EngineHost.AddScene("Result", Result);
    }

    /// <summary>The ready panel: the player cat's stats, items bought with fish, the start button.</summary>
    static partial void MainReady(GameObject ui, bool tutorial)
    {
        GameObject panel = Obj("ReadyPanel", ui, typeof(Image), typeof(ReadyPanelDetail));
        Set(panel.GetComponent<ReadyPanelDetail>(), "nekoImage", Obj("NekoImage", panel, typeof(Image)).GetComponent<Image>(),
            "nekoName", Label("Name", panel), "speed", Label("Speed", panel), "stamina", Label("Stamina", panel),
            "charisma", Label("Charisma", panel), "leaderSkill", Label("LeaderSkill", panel), "leaderText", Label("LeaderText", panel));
        Obj("NekoNatukiGauge", panel, typeof(Image));
        GameObject board = Obj("Board", panel, typeof(Image));
        // Fish cost and value per item: speed up costs 100 with value 1, stamina up costs 100 with
        // value 2, and time up costs 300 with value 1.
        Item(panel, board, READYBUTTOM.ITEMID.SPEED_UP, 100, 1f);
        Item(panel, board, READYBUTTOM.ITEMID.STAMINA_UP, 100, 2f);
        Item(panel, board, READYBUTTOM.ITEMID.TIME_UP, 300, 1f);
        Button("StartButton", panel, () => GameManager.instance.ChangeScene("Game"));
        // The panel is built hidden; only the Ready button shows it.
        panel.SetActive(false);

        // The main cat is looked up once, while the screen is built, so an object named
        // MainPlayerNeko must already exist then. If none does, GetComponent throws on null.
        NekoData mainNeko = GameObject.Find("MainPlayerNeko").GetComponent<NekoData>();
        // The panel is activated first and then filled with the main cat's stats through SetUp.
        Button("ReadyButton", ui, () => { panel.SetActive(true); panel.GetComponent<ReadyPanelDetail>().SetUp(mainNeko); });
    }

    static void Item(GameObject panel, GameObject board, READYBUTTOM.ITEMID id, int needFish, float value)
    {
        ReadyButtom item = Obj("Item_" + id, panel, typeof(Image), typeof(Button), typeof(ReadyButtom)).GetComponent<ReadyButtom>();
        // Sprite names come from the enum name, so SPEED_UP gives SPEED_UP_off at index 0 and
        // SPEED_UP_on at index 1. All items share the one board object.
        Set(item, "m_Sprite", new[] { Blank(id + "_off"), Blank(id + "_on") }, "text", Blank(id + "_text"), "boardtext", board,
            "id", id, "needFish", needFish, "value", value);
        item.GetComponent<Button>().onClick.AddListener(item.PushButtom);
    }

    // ---- the run ----

    static void Game(bool tutorial)
    {
        GameObject cam = Camera();
        cam.AddComponent<ZoomCamera2D>();
        // The player is tagged Player and its debugFlag cleared, and CompleteCameraController
        // below is given this object to follow.
        GameObject player = Obj("PlayerNeko", (Transform)null, typeof(NekoData), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(NekoMotion));
        player.tag = "Player";
        player.GetComponent<NekoMotion>().debugFlag = false;
        CatParts(player);
        cam.AddComponent<CompleteCameraController>().Player = player;

        GameObject bg = Obj("BackGroundCanvas");
        Obj("GameBg", bg, typeof(Image));
        GameObject canvas = Obj("Canvas", (Transform)null, typeof(Image));
        StartCountControll count = Obj("StartCount", canvas, typeof(StartCountControll)).GetComponent<StartCountControll>();
        GameObject next = null;
        // Each logo is linked to the one built before it. When the loop ends, next is Count3 and
        // the chain runs Count3, Count2, Count1, CountStart, with CountStart's nextLogo null. All
        // four logos start hidden.
        foreach (string logo in new[] { "CountStart", "Count1", "Count2", "Count3" })
        {
            GameObject obj = Obj(logo, count.gameObject, typeof(Image), typeof(Animator), typeof(CountLogo));
            Set(obj.GetComponent<CountLogo>(), "nextLogo", next, "controll", count.gameObject);
            obj.SetActive(false);
            next = obj;
        }
        // firstLogo gets the last logo built, which is the head of that chain.
        Set(count, "firstLogo", next);

        GameObject fiver = Obj("FiverBar", canvas, typeof(Image), typeof(FiverBarManager));
        // StopTime and FiverBg are hidden children of the canvas, and the two sprites are the
        // plain bar and the lit bar.
        Set(fiver.GetComponent<FiverBarManager>(), "StopTime", Hidden("StopTime", canvas), "FiverBg", Hidden("FiverBg", canvas),
            "m_sprite", new[] { Blank("fiver_bar"), Blank("fiver_bar_on") });
        Obj("NekoStamina", canvas, typeof(Image), typeof(NekoStamina));
        Obj("DashButton", canvas, typeof(Image), typeof(DashButton));
        Obj("NekoCountText", canvas, typeof(Text), typeof(NekoCountText));
        Obj("NekoSpeedText", canvas, typeof(Text), typeof(NekoSpeedText));
        Obj("CameraDistanceText", canvas, typeof(Text), typeof(CameraDistanceText));

        GameObject cutInRoot = Obj("TomoNekoCutIn", canvas, typeof(TomoNekoCutIn));
        GameObject cutIn = Obj("CutIn", cutInRoot, typeof(Image), typeof(Animator), typeof(Cutin));
        // The cut-in root and its CutIn child point at each other: Cutin gets the root's
        // TomoNekoCutIn, which gets the CutIn object and its cat image. CutIn is hidden only after
        // that.
        Set(cutIn.GetComponent<Cutin>(), "ct", cutInRoot.GetComponent<TomoNekoCutIn>());
        Set(cutInRoot.GetComponent<TomoNekoCutIn>(), "cutIn", cutIn, "nekoImage", Obj("NekoImage", cutIn, typeof(Image)).GetComponent<Image>());
        cutIn.SetActive(false);

        GameObject missions = Obj("Missions", canvas);
        // Two hidden mission slots, matching the MissionMax of 2 set on MissionFactory below.
        GameObject[] missionObj = { Hidden("Mission1", missions), Hidden("Mission2", missions) };

        // 野良猫のプール(NekoFactory)は InGameManager より先に始まり、最初のフレームで猫を並べる
        GameObject stray = EngineHost.CreatePrefab("StrayNeko");
        // The stray prefab is tagged Neko and starts as a sleeping stray. It also gets the run
        // cat's parts, a hidden fish animator, a NekoBox-tagged collider, a second collider and a
        // PlungingArea.
        stray.tag = "Neko";
        Set(stray.AddComponent<NekoData>(), "_nekoKind", NekoData.NekoKind.NEKOKIND_STRAY, "_nekoState", NekoData.NekoState.NEKOSTATE_SLEEP);
        stray.AddComponent<Rigidbody2D>();
        stray.AddComponent<NekoMotion>();
        CatParts(stray);
        Obj("fishAnimatorPrefab", stray, typeof(SpriteRenderer), typeof(Animator), typeof(FishAnimator)).SetActive(false);
        Obj("NekoBox", stray, typeof(BoxCollider2D)).tag = "NekoBox";
        Obj("NekoBoxCollider", stray, typeof(BoxCollider2D));
        Obj("PlungingArea", stray, typeof(BoxCollider2D), typeof(NekoPlungingGetaway));
        // 性格ごとの[寝る, うろうろ, 逃げる, 突っ込む]: ふつうの性格の猫がリーダーなら野良猫はうろうろ、ほかは寝る
        int[] circling = { 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0 };
        // Both tables hold 24 entries in six groups of four: circling repeats 0, 1, 0, 0 and
        // sleeping repeats 1, 0, 0, 0. Only naturalTable gets circling; the one sleeping array
        // fills the other five tables.
        int[] sleeping = { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };
        NekoFactory factory = Set(Obj("NekoFactory", (Transform)null, typeof(NekoFactory)).GetComponent<NekoFactory>(),
            "NekoDataObj", stray, "naturalTable", circling, "laidBackTable", sleeping, "chatterTable", sleeping, "hardWorkerTable", sleeping,
            "impatientTable", sleeping, "naughtyTable", sleeping, "tomoneko", cutInRoot.GetComponent<TomoNekoCutIn>());
        factory.MaxNekoFactoryNum = tutorial ? 14 : 6;   // the tutorial run catches 5, then fills the fever gauge from 0.7
        // At most three strays are active at once. Each fish lottery array has a single 1 among
        // four entries: second place for circling, first place for getaway.
        factory.MaxActiveNekoNum = 3;
        factory.fishLotteryCircling = new[] { 0, 1, 0, 0 };
        factory.fishLotteryGetawy = new[] { 1, 0, 0, 0 };

        GameObject[] fish = new GameObject[3];
        for (int i = 0; i < fish.Length; i++)
        {
            fish[i] = EngineHost.CreatePrefab("Fish" + i);
            // The cast gives Fish0 the FishId with value 0, Fish1 value 1 and Fish2 value 2. Set
            // returns the FishData, so its animator controller is set on the same line.
            Set(fish[i].AddComponent<FishData>(), "_fishId", (FishData.FishId)i).animatorControllerEnum = Controller("fish" + i);
        }
        Set(Obj("FishDataManager", (Transform)null, typeof(FishDataManager)).GetComponent<FishDataManager>(),
            "FishDataObj", fish, "fishId", new[] { FishData.FishId.FISH_BLUE, FishData.FishId.FISH_RED, FishData.FishId.FISH_GOLD });

        InGameManager manager = Obj("InGameManager", (Transform)null, typeof(InGameManager)).GetComponent<InGameManager>();
        // Distance and captured count get three digits each, and the popups under the hidden
        // UpDistance, UpNeko and DownNeko objects get two. Digits puts the ones first, so
        // Distance0 is the ones place.
        manager.distanceNumber = Digits(canvas, "Distance", 3);
        manager.animationDistNumber = Digits(Hidden("UpDistance", canvas, typeof(IngameAnimation)), "Num", 2);
        manager.capturedNekoNumber = Digits(canvas, "Captured", 3);
        manager.animationNekoNumber = Digits(Hidden("UpNeko", canvas, typeof(IngameAnimation)), "Num", 2);
        manager.TimeUpAddNekoNum = 5;
        // controll is the countdown object, the same one every logo points back to.
        Set(manager, "NekoDecreaseNumber", Digits(Hidden("DownNeko", canvas, typeof(IngameAnimation)), "Num", 2), "_distance", 60f, "controll", count.gameObject);
        Button("StopButton", canvas, manager.GameStop);
        Button("RestartButton", canvas, manager.GameStart);
        Button("EndButton", canvas, manager.PushEndButtom);

        Set(Obj("DestroyArea", (Transform)null, typeof(BoxCollider2D), typeof(DestroyArea)).GetComponent<DestroyArea>(), "Player", player);
        // 3枚の地面(x = -40, 0, 40): おもちゃ(0,4)、障害物(10,-3)、スタート地点に重なる岩(2,-2)
        GameObject tile = EngineHost.CreatePrefab("MapTile");
        Obj("Toy", tile, typeof(SpriteRenderer)).tag = "Toy";
        Obj("Obstacle", tile, typeof(BoxCollider2D), typeof(Obstacle)).tag = "Obstacle";
        Obj("Rock", tile, typeof(BoxCollider2D), typeof(Obstacle)).tag = "Obstacle";
        // These Find calls rely on the three child names created just above.
        tile.transform.Find("Toy").localPosition = new Vector3(0, 4, 0);
        tile.transform.Find("Obstacle").localPosition = new Vector3(10, -3, 0);
        tile.transform.Find("Rock").localPosition = new Vector3(2, -2, 0);
        MapFactory map = Obj("MapFactory", (Transform)null, typeof(MapFactory)).GetComponent<MapFactory>();
        // The map has a single tile prefab, placed by the origin and counts on the next line.
        map.mapGameObject = new[] { tile };
        map.xPos = -40; map.yPos = 0; map.xCount = 3; map.yCount = 1;
        Obj("ObstacleDestroy", (Transform)null, typeof(ObstacleDestroy));
        Obj("MapActiveArea", (Transform)null, typeof(MapActiveArea));
        Set(Obj("MissionFactory", (Transform)null, typeof(MissionFactory)).GetComponent<MissionFactory>(), "MissionDataObj", missionObj).MissionMax = 2;
        // Only TutorialGame2 reaches this; the guide is added after the whole run exists.
        if (tutorial)
        {
            TutorialGuide();
        }
    }

    /// <summary>The tutorial's guide: its texts (UICanvas/PanelMaker) and a next button shown when they end.</summary>
    static void TutorialGuide()
    {
        GameObject guide = Obj("TutorialGameManager", (Transform)null, typeof(TutorialGameManager));
        GameObject nextButton = Button("TutorialNextButton", Canvas(), guide.GetComponent<TutorialGameManager>().NextButtom).gameObject;
        // The next button starts hidden and is listed as both OffObj and OnObj of
        // TutorialObjActive, whose Offbutton list is empty.
        nextButton.SetActive(false);
        Set(Obj("TutorialObjActive", (Transform)null, typeof(TutorialObjActive)).GetComponent<TutorialObjActive>(),
            "OffObj", new[] { nextButton }, "OnObj", new[] { nextButton }, "Offbutton", new Button[0]);
    }

    /// <summary>The parts every run cat has: its look and its effect.</summary>
    static void CatParts(GameObject neko)
    {
        // Called for the player and for the stray prefab, so both get a NekoAnimator child and a
        // NekoEffect child.
        Obj("NekoAnimator", neko, typeof(SpriteRenderer), typeof(Animator), typeof(NekoAnimator));
        Obj("NekoEffect", neko, typeof(Animator), typeof(NekoEffect));
    }

    static GameObject Hidden(string name, GameObject parent, params System.Type[] types)
    {
        GameObject obj = Obj(name, parent, types);
        // The components are added while the object is still active; it is deactivated afterwards
        // and returned.
        obj.SetActive(false);
        return obj;
    }

    /// <summary>Digit images, ones first.</summary>
    static GameObject[] Digits(GameObject parent, string name, int count)
    {
        GameObject[] digits = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Each digit is named after its index, so Digits(canvas, "Captured", 3) gives
            // Captured0 (the ones), Captured1 and Captured2. Each digit's NumberImage gets the
            // sprites from Digits().
            digits[i] = Obj(name + i, parent, typeof(Image), typeof(NumberImage));
            Set(digits[i].GetComponent<NumberImage>(), "m_sprite", Digits());
        }
        return digits;
    }

    // ---- the result ----

    static void Result()
    {
        GameObject cam = Camera();
        Transform[] targets = new Transform[3];
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i] = Obj("Target" + (i + 1)).transform;
            // x is -8 + 8i, so the targets sit at x = -8, 0 and 8, all at y = 2.5; EndPos at x = 7
            // lies between the second and third.
            targets[i].position = new Vector3(-8 + 8 * i, 2.5f, 0);
        }
        Set(cam.AddComponent<ResultCamera>(), "target1", targets[0], "target2", targets[1], "target3", targets[2]);
        Obj("EndPos").transform.position = new Vector3(7, 2.5f, 0);

        GameObject ui = Canvas();
        GameObject newRecord = Obj("NewRecord", ui, typeof(Image));
        // ResultManager gets labels for the cat count, score, fish and high score, the NewRecord
        // image and a movie panel.
        Set(Obj("ResultManager", (Transform)null, typeof(ResultManager)).GetComponent<ResultManager>(), "nekoNumText", Label("NekoNum", ui),
            "scoreText", Label("Score", ui), "fishText", Label("Fish", ui), "highScoreText", Label("HighScore", ui),
            "newRecord", newRecord, "moviePanel", Panel("MoviePanel"));

        GameObject neko = EngineHost.CreatePrefab("ResultNeko");
        neko.AddComponent<SpriteRenderer>();
        neko.AddComponent<Animator>();
        neko.AddComponent<ResultNekoMotion>();
        // The result cat is a prefab with a SpriteRenderer, an Animator and ResultNekoMotion, and
        // the factory also receives a Pool object.
        Set(Obj("ResultNekoFactory", (Transform)null, typeof(ResultNekoFactory)).GetComponent<ResultNekoFactory>(), "NekoDataObj", neko, "pool", Obj("Pool"));

        NextButton nextButton = Obj("NextButton", ui, typeof(Image), typeof(Button), typeof(NextButton)).GetComponent<NextButton>();
        // The next and skip buttons each call the PushButton of their own component.
        nextButton.GetComponent<Button>().onClick.AddListener(nextButton.PushButton);
        SkipButton skip = Obj("SkipButton", ui, typeof(Image), typeof(Button), typeof(SkipButton)).GetComponent<SkipButton>();
        skip.GetComponent<Button>().onClick.AddListener(skip.PushButton);
    }
}
