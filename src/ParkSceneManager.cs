/*
 * Runs the park screen: four parks in one container RectTransform that slides between target
 * positions, the toys placed on them, and the header and panel UI around them. Start records each
 * park's position, restores saved toys and starts Loop, a per-frame coroutine that animates slides
 * and, when no panel is open, turns a touched toy into a toy selection panel. A slide is requested
 * either by PushArrow from the on-screen arrows or by OnDrag from the touch handler in overview
 * mode. Both pick a direction, check it against the current park, and set parkNum, IsMove and
 * startPos for Loop to consume. nowParkState, IsOverLooking and IsMove decide which input is
 * accepted, and the other public methods switch scenes, open panels and show or hide the UI for
 * each mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ParkSceneManager : MonoBehaviour {

    //シングルトン化
    private static ParkSceneManager _instance = null;
    /// <summary>
    /// Set by the first instance whose Start runs; reads made before that return null.
    /// </summary>
    public static ParkSceneManager instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// True while a slide between parks is running; it blocks new drags and arrow presses, and it
    /// stops toy touches in Loop.
    /// </summary>
    public bool IsMove
    {
        get;
        private set;
    }

    /// <summary>
    /// Set true on entering overview and on press release and false when a move starts, so one drag
    /// gesture can trigger at most one move.
    /// </summary>
    public bool CanDrag
    {
        get;
        private set;
    }

    //方向の列挙型
    private enum MOVEDIRECTION {RIGHT,LEFT,TOP,BUTTOM,NONE };

    //遊び場の番号
    public enum PARKNUM { PARK_1, PARK_2, PARK_3,PARK_4};
    /// <summary>
    /// Current park, used as the index into SignBoardImage and to decide which directions are
    /// allowed: PARK_1 up to 2 or right to 3, PARK_2 down to 1 or right to 4, PARK_3 up to 4 or
    /// left to 1, PARK_4 down to 3 or left to 2.
    /// </summary>
    private PARKNUM parkNum = PARKNUM.PARK_1;

    //遊び場の状態
    public enum PARKSTATE { PARK, TOY};
    /// <summary>
    /// Loop animates slides and handles toy touches only in PARK; TOY is set while the cat
    /// dictionary or the toy change screen is in use.
    /// </summary>
    public PARKSTATE nowParkState { get; private set; }
    /// <summary>
    /// Loop and BackButtom ask these whether a panel is open; PanelMaker builds the cat dictionary
    /// and MiddlePanelMaker builds the toy selection panel.
    /// </summary>
    [SerializeField] MiddlePanelMaker MiddlePanelMaker = default;
    [SerializeField] PanelMaker PanelMaker = default;


    //自分
    [SerializeField]
    private RectTransform park = default;

    //全ての遊び場
    [SerializeField]
    private RectTransform[] parks = default;

    //動く方向
    private MOVEDIRECTION direc = MOVEDIRECTION.NONE;

    //動く位置
    private Vector3[] movePos = new Vector3[4];

    //遊び場の最初の位置
    private Vector3 startPos;

    //動く早さ
    private float speed = 0.025f;
    /// <summary>
    /// Progress of the current slide from 0 to 1, raised by speed each frame; with speed 0.025 a
    /// slide takes 40 frames.
    /// </summary>
    private float moveNowtime;

    //看板
    [SerializeField]
    private GameObject Signboard = default;

    //看板の画像
    [SerializeField]
    private Sprite[] SignBoardImage = default;

    [SerializeField]
    private GameObject headerBase = default;

    [SerializeField]
    private GameObject Recommend = default;

    [SerializeField]
    private GameObject OptionButtom = default;
      
    [SerializeField]
    private GameObject Stamina = default;

    [SerializeField]
    private GameObject Fish = default;

    [SerializeField]
    private GameObject Nyantike = default;

    [SerializeField]
    private GameObject touchEventHandler = default;

    //遊び場切り替えフェードの時間
    public float fadetime;

    //各遊び場に移動するボタン
    [SerializeField]
    private GameObject ParkButtom = default;

    [SerializeField]
    private GameObject MainButtom = default;

    [SerializeField]
    private GameObject ToyButtom = default;

    [SerializeField]
    private GameObject ChoseButtom = default;

    [SerializeField]
    private GameObject BillingButtom = default;

    [SerializeField]
    private GameObject UpButton = default;

    [SerializeField]
    private GameObject UnderButton = default;

    [SerializeField]
    private GameObject RightButton = default;

    [SerializeField]
    private GameObject LeftButton = default;

    //ヘッダーの戻るボタン
    [SerializeField]
    private GameObject HeaderBackButtom = default;

    //ねこ図鑑のUI
    [SerializeField]
    private GameObject nekoSelectPanel = default;

    //カメラ
    [SerializeField]
    private GameObject mainCamera = default;

    //遊び場にあるおもちゃの配列
    [SerializeField]
    private GameObject[] toys = default; 

    /// <summary>
    /// Key prefix for the saved toy of each slot; the full key is this plus the toy object's name.
    /// </summary>
    public const string PARK_TOYS = "ParkToys";

    //IsOverLookingがオンの時のオブジェクト
    [SerializeField]
    private GameObject overLookObj = default;

    [SerializeField]
    private GameObject overLookingLogo = default;

    [SerializeField]
    private GameObject pool = default;

    //現在場所の画像
    [SerializeField]
    private Image[] PlaceImage;
    [SerializeField]
    private Sprite[] place_sprite;

    //遊びものを選ぶ画面
    [SerializeField]
    private GameObject ToySelectPanel = default;

    //遊びもの選択画面にあった遊びものオブジェ
    [HideInInspector] public GameObject SelectToyObj = default;

    //遊びものの最大数
    [HideInInspector] public int ToyMax = 16;
    /// <summary>
    /// True in overview mode, where the header is hidden, cats are spawned and drags move between
    /// parks.
    /// </summary>
    private bool IsOverLooking;

    /// <summary>
    /// Holds the running Loop coroutine.
    /// </summary>
    private IEnumerator loop;


    /// <summary>
    /// Entries of movePos are filled from parks here, so parks must be assigned and hold no more
    /// than four entries for the slide targets to exist.
    /// </summary>
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        //移動させなくてはいけない位置を最初に入れておく
        for (int i = 0; i < parks.Length; i++)
        {
            movePos[i] = parks[i].localPosition;
        }

        //ステージはParkに
        nowParkState = PARKSTATE.PARK;
        IsMove = false;
        // Loop runs for the object's whole life; it never exits on its own.
        loop = Loop();
        StartCoroutine(loop);

        //各ボタンを表示
        headerBase.GetComponent<Image>().enabled = true;
        OptionButtom.SetActive(true);
        Stamina.SetActive(true);
        Fish.SetActive(true);
        Nyantike.SetActive(true);

        //上下左右移動ボタンは動く方向に応じて出す
        UpButton.SetActive(true);
        // The opening arrows match PARK_1, which is the initial parkNum: up and right only.
        UnderButton.SetActive(false);
        RightButton.SetActive(true);
        LeftButton.SetActive(false);

        // A saved value of 0 means the slot is empty; any other value is cast to ToyData.ToyID and
        // copied onto the slot.
        foreach(GameObject obj in toys)
        {
            int type = SaveData.instance.LoadInt(PARK_TOYS + obj.name);

            if(type != 0) {
                // SelectToyObj is assigned before ChangeSelectObjSize because that method resizes
                // and fills whatever SelectToyObj points at.
                SelectToyObj = obj;
                ToyData toydata = ToyDataManager.instance.GetToyData((ToyData.ToyID)type);
                obj.GetComponent<ToyData>().Copy(toydata);
                ChangeSelectObjSize(toydata);

            }
        }

        // Touch events are wired once here; the handler object is then deactivated and only
        // reactivated when DeleteUICanvas enters overview mode.
        SingletonMonoBehaviour<TouchEventHandler>.Instance.onBeginPress += OnBeginPress;
        SingletonMonoBehaviour<TouchEventHandler>.Instance.onEndPress += OnEndPress;
        SingletonMonoBehaviour<TouchEventHandler>.Instance.onDrag += OnDrag;
        touchEventHandler.SetActive(false);
    }
    /// <summary>
    /// Per-frame driver: it eases an active slide, then, if no panel is open and nothing is moving
    /// or fading, checks whether a toy was touched.
    /// </summary>
    IEnumerator Loop()
    {
        while (true)
        {
            // Yielding first means each pass runs one frame after the previous one, and the first
            // pass runs one frame after Start.
            yield return null;

            switch (nowParkState)
            {
                case PARKSTATE.PARK:
                    // The four direction blocks differ only in their target; each lerps from
                    // startPos, the position captured when the slide was requested.
                    if (IsMove)
                    {
                        if (direc == MOVEDIRECTION.TOP)
                        {
                            Debug.Log("上移動ナウ");
                            // moveNowtime is clamped to 1 so the final frame lands exactly on the
                            // target.
                            moveNowtime += speed;
                            if (moveNowtime >= 1)
                            {
                                moveNowtime = 1;
                            }

                            // Up target keeps x and z and sets y to the negated y of parks[1]; for
                            // example, if parks[1] was recorded at y 1000, the container ends at y
                            // -1000.
                            Vector3 MovePos = new Vector3(park.localPosition.x, -movePos[1].y, park.localPosition.z);
                            park.localPosition = Vector3.Lerp(startPos, MovePos, moveNowtime);

                            // On arrival the slide state resets; arrows are shown again only
                            // outside overview mode, where they stay hidden.
                            if (moveNowtime >= 1)
                            {
                                IsMove = false;
                                moveNowtime = 0;

                                if (!IsOverLooking)
                                {
                                    CheckArrow();
                                }
                            }
                        }
                        if (direc == MOVEDIRECTION.BUTTOM)
                        {
                            Debug.Log("下移動ナウ");
                            moveNowtime += speed;
                            if (moveNowtime >= 1)
                            {
                                moveNowtime = 1;
                            }

                            // Down target returns y to parks[0]'s recorded y.
                            Vector3 MovePos = new Vector3(park.localPosition.x, movePos[0].y, park.localPosition.z);
                            park.localPosition = Vector3.Lerp(startPos, MovePos, moveNowtime);

                            if (moveNowtime >= 1)
                            {
                                IsMove = false;
                                moveNowtime = 0;

                                if (!IsOverLooking)
                                {
                                    CheckArrow();
                                }
                            }
                        }
                        if (direc == MOVEDIRECTION.RIGHT)
                        {
                            Debug.Log("右移動ナウ");
                            moveNowtime += speed;
                            if (moveNowtime >= 1)
                            {
                                moveNowtime = 1;
                            }

                            // Right target sets x to the negated x of parks[2]; for example, if
                            // parks[2] sits at x 800, the container ends at x -800.
                            Vector3 MovePos = new Vector3(-movePos[2].x, park.localPosition.y, park.localPosition.z);
                            park.localPosition = Vector3.Lerp(startPos, MovePos, moveNowtime);

                            if (moveNowtime >= 1)
                            {
                                IsMove = false;
                                moveNowtime = 0;

                                if (!IsOverLooking)
                                {
                                    CheckArrow();
                                }
                            }
                        }
                        if (direc == MOVEDIRECTION.LEFT)
                        {
                            Debug.Log("左移動ナウ");
                            moveNowtime += speed;
                            if (moveNowtime >= 1)
                            {
                                moveNowtime = 1;
                            }
                            // Left target returns x to parks[0]'s recorded x.
                            Vector3 MovePos = new Vector3(movePos[0].x, park.localPosition.y, park.localPosition.z);
                            park.localPosition = Vector3.Lerp(startPos, MovePos, moveNowtime);


                            if (moveNowtime >= 1)
                            {
                                IsMove = false;
                                moveNowtime = 0;

                                if (!IsOverLooking)
                                {
                                    CheckArrow();
                                }
                            }
                        }
                    }

                    //プレハブ生成中はタッチできないように
                    if (MiddlePanelMaker.CheckPanel())
                    {
                        // This break leaves the switch, not the coroutine, so toy touches are
                        // skipped this frame while a panel exists, but the pool reset below still
                        // runs.
                        break;
                    }
                    if (PanelMaker.CheckPanel())
                    {
                        break;
                    }

                    // The check inside the loop stops the scan as soon as a move, overview mode or
                    // a fade is active.
                    foreach(GameObject toy in toys)
                    {
                        if (IsMove || IsOverLooking || FadeManager.instance.IsFade)
                        {
                            break;
                        }

                        // A touched toy becomes SelectToyObj and opens the selection panel; arrows
                        // and place images are hidden until BackButtom restores them.
                        if (TouchManager.IsTouchObject(toy))
                        {
                            SelectToyObj = toy;
                            CreateToySelectPanel();
                            UpButton.SetActive(false);
                            UnderButton.SetActive(false);
                            RightButton.SetActive(false);
                            LeftButton.SetActive(false);
                            SetPlaceImage(false);
                        }
                    }
                    break;
                case PARKSTATE.TOY:
                    break;
            }

            // The pool object is pinned to its parent's origin every frame, in both states.
            pool.transform.localPosition = new Vector3(0,0,0);

        }

    }

    //遊び場の動くボタンを動く方向に応じて変更
    public void CheckArrow()
    {

        // Shows exactly the two arrows allowed from the current park and hides the other two;
        // SetArrowButton, by contrast, only turns arrows on.
        switch (parkNum)
        {
            case PARKNUM.PARK_1:
                UpButton.SetActive(true);
                UnderButton.SetActive(false);
                RightButton.SetActive(true);
                LeftButton.SetActive(false);
                break;
            case PARKNUM.PARK_2:
                UpButton.SetActive(false);
                UnderButton.SetActive(true);
                RightButton.SetActive(true);
                LeftButton.SetActive(false);
                break;
            case PARKNUM.PARK_3:
                UpButton.SetActive(true);
                UnderButton.SetActive(false);
                RightButton.SetActive(false);
                LeftButton.SetActive(true);
                break;
            case PARKNUM.PARK_4:
                UpButton.SetActive(false);
                UnderButton.SetActive(true);
                RightButton.SetActive(false);
                LeftButton.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Clears any leftover direction at the start of a press, unless a slide is running.
    /// </summary>
    public void OnBeginPress()
    {
        if (IsMove)
        {
            return;
        }
        direc = MOVEDIRECTION.NONE;
    }
    /// <summary>
    /// Releasing the press re-arms dragging, so one press can start at most one slide.
    /// </summary>
    public void OnEndPress()
    {
        CanDrag = true;
    }

    //遊び場のドラッグを行った際に移動処理を行う
    public void OnDrag(Vector2 delta)
    {

        // Ignores drags during a slide and after a slide has already started in this press.
        if (IsMove || !CanDrag)
        {
            return;
        }

        //ドラッグした際のベクトル方向で進む方向を指定
        if (Mathf.Abs(delta.x) <= Mathf.Abs(delta.y))
        {
            // The dominant axis picks the direction: a positive y delta selects BUTTOM and a
            // negative one selects TOP.
            if (delta.y > 0)
            {
                direc = MOVEDIRECTION.BUTTOM;
            }
            else
            {
                direc = MOVEDIRECTION.TOP;
            }
        }

        // This also runs when both axes are equal, so a tie ends as horizontal; for example, delta
        // (3, -3) is first set to TOP, then overwritten to RIGHT.
        if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
        {
            if (delta.x > 0)
            {
                direc = MOVEDIRECTION.LEFT;
            }
            else
            {
                direc = MOVEDIRECTION.RIGHT;
            }
        }

        // The move is armed before validation; the switch below cancels it if the direction is not
        // allowed from the current park.
        if (direc != MOVEDIRECTION.NONE)
        {
            IsMove = true;
            CanDrag = false;
            startPos = park.localPosition;
        }

        // Valid directions update parkNum immediately, so the signboard changes at the start of
        // the slide rather than the end.
        switch (parkNum)
        {

            case PARKNUM.PARK_1:
                if (direc == MOVEDIRECTION.TOP)
                {
                    parkNum = PARKNUM.PARK_2;
                }
                else if (direc == MOVEDIRECTION.RIGHT)
                {
                    parkNum = PARKNUM.PARK_3;
                }
                else
                {
                    // A disallowed direction cancels the move, but CanDrag stays false until the
                    // press is released.
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;
            case PARKNUM.PARK_2:
                if (direc == MOVEDIRECTION.BUTTOM)
                {
                    parkNum = PARKNUM.PARK_1;
                }
                else if (direc == MOVEDIRECTION.RIGHT)
                {
                    parkNum = PARKNUM.PARK_4;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;
            case PARKNUM.PARK_3:
                if (direc == MOVEDIRECTION.TOP)
                {
                    parkNum = PARKNUM.PARK_4;
                }
                else if (direc == MOVEDIRECTION.LEFT)
                {
                    parkNum = PARKNUM.PARK_1;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;
            case PARKNUM.PARK_4:
                if (direc == MOVEDIRECTION.BUTTOM)
                {
                    parkNum = PARKNUM.PARK_3;
                }
                else if (direc == MOVEDIRECTION.LEFT)
                {
                    parkNum = PARKNUM.PARK_2;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;

        }

        //看板画像変更
        Signboard.GetComponent<Image>().sprite = SignBoardImage[(int)parkNum];
    }

    /// <summary>
    /// Arrow button entry point: the int from the button is cast straight to MOVEDIRECTION, so 0 is
    /// RIGHT, 1 LEFT, 2 TOP, 3 BUTTOM and 4 NONE.
    /// </summary>
    public void PushArrow(int delta)
    {

        if (IsMove)
        {
            return;
        }
        // IsMove is checked first, so presses during a slide are dropped.
        direc = (MOVEDIRECTION)delta;


        // startPos is captured here; Loop lerps from it.
        if (direc != MOVEDIRECTION.NONE)
        {
            IsMove = true;
            CanDrag = false;
            startPos = park.localPosition;
        }

        //UI非表示
        UpButton.SetActive(false);
        // All arrows are hidden for the slide; Loop calls CheckArrow when it finishes. If the
        // direction is refused below, they stay hidden.
        UnderButton.SetActive(false);
        RightButton.SetActive(false);
        LeftButton.SetActive(false);

        // Same transition table as OnDrag.
        switch (parkNum)
        {

            case PARKNUM.PARK_1:
                if (direc == MOVEDIRECTION.TOP)
                {
                    parkNum = PARKNUM.PARK_2;
                }
                else if (direc == MOVEDIRECTION.RIGHT)
                {
                    parkNum = PARKNUM.PARK_3;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;
            case PARKNUM.PARK_2:
                if (direc == MOVEDIRECTION.BUTTOM)
                {
                    parkNum = PARKNUM.PARK_1;
                }
                else if (direc == MOVEDIRECTION.RIGHT)
                {
                    parkNum = PARKNUM.PARK_4;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;
            case PARKNUM.PARK_3:
                if (direc == MOVEDIRECTION.TOP)
                {
                    parkNum = PARKNUM.PARK_4;
                }
                else if (direc == MOVEDIRECTION.LEFT)
                {
                    parkNum = PARKNUM.PARK_1;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;
            case PARKNUM.PARK_4:
                if (direc == MOVEDIRECTION.BUTTOM)
                {
                    parkNum = PARKNUM.PARK_3;
                }
                else if (direc == MOVEDIRECTION.LEFT)
                {
                    parkNum = PARKNUM.PARK_2;
                }
                else
                {
                    direc = MOVEDIRECTION.NONE;
                    IsMove = false;
                }
                break;

        }

        //看板画像変更
        Signboard.GetComponent<Image>().sprite = SignBoardImage[(int)parkNum];

    }

    //ねこ図鑑を表示
    public void CreateSelectNekoPanel()
    {
        // Refused while a fade is running.
        if (FadeManager.instance.IsFade)
        {
            return;
        }
        // Switching to TOY stops Loop from handling slides and toy touches while the dictionary is
        // open.
        nowParkState = PARKSTATE.TOY;
        GameObject panel = PanelMaker.CreatePanel(nekoSelectPanel, Vector2.zero);
        panel.GetComponent<NekoDictionary>().SetUp();

        UpButton.SetActive(false);
        UnderButton.SetActive(false);
        LeftButton.SetActive(false);
        RightButton.SetActive(false);

        AudioManager.instance.PlaySE("01_decision");
    }

    //遊びもの選択画面で変更するか押したら
    public void ChangeToy()
    {
        // Starts a fade and shows the toy-change layout: the header is visible, the Main and Toy
        // buttons are hidden, and the Park and Chose buttons are shown.
        FadeManager.instance.BlackFadeStart(fadetime, Fade.FADE_TYPE.FADE_IN);


        nowParkState = PARKSTATE.TOY;
        Signboard.GetComponent<Image>().sprite = SignBoardImage[(int)parkNum];

        headerBase.GetComponent<Image>().enabled = true;
        OptionButtom.SetActive(true);
        Stamina.SetActive(true);
        Fish.SetActive(true);
        Nyantike.SetActive(true);

        MainButtom.SetActive(false);
        ToyButtom.SetActive(false);
        ParkButtom.SetActive(true);
        ChoseButtom.SetActive(true);
    }

    //遊び場の画像変更
    public void PlaceNowImage(PARKNUM num)
    {
        // Marks the current park in PlaceImage: the entry whose index matches the park gets
        // place_sprite[0] and all others get place_sprite[1]; for example, PARK_3 gives index 2
        // sprite 0.
        switch (num)
        {
            case PARKNUM.PARK_1:
                for (int i = 0; i < PlaceImage.Length; i++)
                {
                    if (i == 0)
                    {
                        PlaceImage[i].sprite = place_sprite[0];

                    }else
                    {
                        PlaceImage[i].sprite = place_sprite[1];

                    }
                }
                break;
            case PARKNUM.PARK_2:

                for (int i = 0; i < PlaceImage.Length; i++)
                {
                    if (i == 1)
                    {
                        PlaceImage[i].sprite = place_sprite[0];

                    }
                    else
                    {
                        PlaceImage[i].sprite = place_sprite[1];

                    }
                }

                break;
            case PARKNUM.PARK_3:
                for (int i = 0; i < PlaceImage.Length; i++)
                {
                    if (i == 2)
                    {
                        PlaceImage[i].sprite = place_sprite[0];

                    }
                    else
                    {
                        PlaceImage[i].sprite = place_sprite[1];

                    }
                }


                break;
            case PARKNUM.PARK_4:
                for (int i = 0; i < PlaceImage.Length; i++)
                {
                    if (i == 3)
                    {
                        PlaceImage[i].sprite = place_sprite[0];

                    }
                    else
                    {
                        PlaceImage[i].sprite = place_sprite[1];

                    }
                }

                break;
        }
    }

    //メインに移動するか押したら
    public void ChangeMain()
    {
        // At tutorial step 13 it advances to 14 and loads the tutorial main scene; otherwise it
        // sets the main game state and loads Main.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_13)
        {
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_14;
            GameManager.instance.ChangeScene("TutorialMain");
        }else
        {
            GameManager.instance.gameScene = GameManager.GameScene.GAMESTATE_MAIN;
            GameManager.instance.ChangeScene("Main");
        }
        AudioManager.instance.PlaySE("01_decision");
    }

    //カプセル売り場に移動するか押したら
    public void ChageBilling()
    {
        // At tutorial step 10 it advances to 11 and loads the tutorial capsule scene; otherwise it
        // loads the normal capsule scene.
        if (TutorialManager.instance.nowTutorialStage == TutorialManager.TUTORIARUSTAGE.TUTORIAL_10)
        {
            TutorialManager.instance.nowTutorialStage = TutorialManager.TUTORIARUSTAGE.TUTORIAL_11;
            GameManager.instance.ChangeScene("TutorialPlaythingCapsule");
        }else
        {
            GameManager.instance.ChangeScene("PlaythingCapsule");

        }
        AudioManager.instance.PlaySE("01_decision");

    }

    //遊び場に移動するか押したら
    public void ChangePark()
    {
        // Returns to park mode: fades, refreshes the signboard, restores the arrows for the
        // current park and shows all place images.
        FadeManager.instance.BlackFadeStart(fadetime, Fade.FADE_TYPE.FADE_IN);
        Signboard.GetComponent<Image>().sprite = SignBoardImage[(int)parkNum];
        CheckArrow();
        nowParkState = PARKSTATE.PARK;

        foreach (Image image in PlaceImage)
        {
            image.enabled = true;
        }
    }

    /// <summary>
    /// Back handling closes the innermost panel first: a PanelMaker panel, then a MiddlePanelMaker
    /// panel, and only when neither exists does it fall back.
    /// </summary>
    public void BackButtom()
    {
        AudioManager.instance.PlaySE("03_cancell");

        //遊び場にいる時
        if (nowParkState == PARKSTATE.PARK)
        {
            // The dictionary panel is closed without restoring arrows or place images.
            if (PanelMaker.CheckPanel())
            {
                PanelMaker.PushBackButton();
            }
            else if (MiddlePanelMaker.CheckPanel())
            {
                // Closing the toy selection panel restores what the toy touch in Loop hid and
                // hides the banner ad if it is showing.
                MiddlePanelMaker.PushBackButton();
                SetPlaceImage(true);
                SetArrowButton();

                if(AdfurikunManager.instance.isShowBanner)
                {
                    AdfurikunManager.instance.ShowBannerAd(false);
                }

                // FadeSet is turned on by CreateToySelectPanel, so this fade follows a toy panel
                // that was opened that way.
                if (FadeManager.instance.FadeSet)
                {
                    FadeManager.instance.BlackFadeStart(1.0f, Fade.FADE_TYPE.FADE_IN);
                }
            }
            else
            {
                // With no panel open in the park, back leaves for the Main scene.
                GameManager.instance.gameScene = GameManager.GameScene.GAMESTATE_MAIN;
                GameManager.instance.ChangeScene("Main");
            }
        }
        else if (nowParkState == PARKSTATE.TOY)
        {
            // In TOY state it closes panels the same way, but with none open it does nothing,
            // because the header back button handles that screen.
            if (PanelMaker.CheckPanel())
            {
                PanelMaker.PushBackButton();
            }
            else if (MiddlePanelMaker.CheckPanel())
            {
                MiddlePanelMaker.PushBackButton();
                SetPlaceImage(true);
                SetArrowButton();
                if (AdfurikunManager.instance.isShowBanner)
                {
                    AdfurikunManager.instance.ShowBannerAd(false);
                }
            }
            else
            {
                //遊びもの画面ではヘッダの戻るで実装しているので
                return;
            }

        }
    }

    //現在遊んでいる場所のの画像を表示する
    public void SetPlaceImage(bool flag)
    {
        // Enables or disables every place image together.
        foreach(Image image in PlaceImage)
        {
            image.enabled = flag;
        }
    }

    /// <summary>
    /// Turns on only the two arrows allowed from the current park and leaves the others as they
    /// are, so it shows the correct set only when all four were hidden beforehand.
    /// </summary>
    public void SetArrowButton()
    {
        switch (parkNum)
        {
            case PARKNUM.PARK_1:
                UpButton.SetActive(true);
                RightButton.SetActive(true);
                break;
            case PARKNUM.PARK_2:
                UnderButton.SetActive(true);
                RightButton.SetActive(true);
                break;
            case PARKNUM.PARK_3:
                UpButton.SetActive(true);
                LeftButton.SetActive(true);
                break;
            case PARKNUM.PARK_4:
                UnderButton.SetActive(true);
                LeftButton.SetActive(true);
                break;
        }
    }

    //移動ボタンと場所の画像を非表示
    public void DeleteArrowButton()
    {
        // Hides all four arrows and every place image.
        UpButton.SetActive(false);
        UnderButton.SetActive(false);
        RightButton.SetActive(false);
        LeftButton.SetActive(false);

        SetPlaceImage(false);
    }

    //遊びもの選択画面を表示
    public void CreateToySelectPanel()
    {
        // Opens the toy selection panel, sets it up, and sets FadeSet so BackButtom fades when
        // this panel is closed.
        GameObject panel = MiddlePanelMaker.CreatePanel(ToySelectPanel, Vector2.zero);
        panel.GetComponent<ToyDictionary>().SetUp();
        AudioManager.instance.PlaySE("01_decision");
        FadeManager.instance.FadeSet = true;
    }

    /// <summary>
    /// 遊びもの選択オブジェクトをセット
    /// </summary>
    /// <param name="data"></param>
    public void ChangeSelectObjSize(ToyData data)
    {
        // Resizes the slot's child named Image by toy size: S is 40 by 40, M is 80 by 80 and L is
        // 200 by 200. Any other size keeps the current size but still copies the data.
        switch (data.toySize)
        {
            case ToyData.Size.SIZE_S:
                SelectToyObj.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector3(40.0f, 40.0f, 0.0f);
                break;
            case ToyData.Size.SIZE_M:
                SelectToyObj.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector3(80.0f, 80.0f, 0.0f);
                break;
            case ToyData.Size.SIZE_L:
                SelectToyObj.transform.Find("Image").GetComponent<RectTransform>().sizeDelta = new Vector3(200.0f, 200.0f, 0.0f);
                break;
        }
        // The data is copied after resizing, so SelectToyObj must already point at the target
        // slot.
        SelectToyObj.GetComponent<ToyData>().Copy(data);
    }

    public void SelectObjPutAway(Sprite NoneImage)
    {
        // Empties the selected slot by resetting its ToyID and showing the given empty sprite.
        SelectToyObj.GetComponent<ToyData>().toyID = ToyData.ToyID.TOY_NONE;
        SelectToyObj.GetComponent<ToyData>().toyimage.sprite = NoneImage;
    }

    public void DeleteUICanvas()
    {
        // Toggles overview mode; each call flips IsOverLooking and swaps the whole UI between the
        // two layouts.
        if (!IsOverLooking)
        {
            // Entering overview reloads the park's cat list and spawns the cats; leaving destroys
            // them.
            GameObject obj = GameObject.Find("MainNekoFactory").gameObject;
            MainNekoFactory main = obj.GetComponent<MainNekoFactory>();
            main.LoadParkNekoList();
            main.CreateNeko();

            headerBase.GetComponent<Image>().enabled = false;
            OptionButtom.SetActive(false);
            Stamina.SetActive(false);
            Fish.SetActive(false);
            Nyantike.SetActive(false);
            ParkButtom.SetActive(false);
            ChoseButtom.SetActive(false);
            MainButtom.SetActive(false);
            BillingButtom.SetActive(false);
            HeaderBackButtom.SetActive(false);

            // Arrows and the signboard are hidden in overview, and CheckArrow is skipped at the
            // end of slides while this flag is set.
            IsOverLooking = true;
            UpButton.SetActive(false);
            UnderButton.SetActive(false);
            LeftButton.SetActive(false);
            RightButton.SetActive(false);
            Signboard.SetActive(false);
            
            // Activating the handler lets drags reach OnDrag; CanDrag is armed so the first drag
            // can move without a prior release.
            touchEventHandler.SetActive(true);
            CanDrag = true;
            overLookObj.SetActive(false);
            overLookingLogo.SetActive(true);
            // Each toy slot must have a child named SetMark with an Image; the marks are hidden in
            // overview and shown again when leaving it.
            foreach (GameObject obj2 in toys)
            {
                Image setMark = obj2.transform.Find("SetMark").GetComponent<Image>();
                setMark.enabled = false;
            }
            FadeManager.instance.BlackFadeStart(1.0f, Fade.FADE_TYPE.FADE_IN);
            AudioManager.instance.PlaySE("01_decision");
        }
        else
        {
            GameObject obj = GameObject.Find("MainNekoFactory").gameObject;
            MainNekoFactory main = obj.GetComponent<MainNekoFactory>();
            main.DestroyNeko();

            headerBase.GetComponent<Image>().enabled = true;
            OptionButtom.SetActive(true);
            Stamina.SetActive(true);
            Fish.SetActive(true);
            Nyantike.SetActive(true);
            // On leaving, the Park button stays hidden while Main, Billing, Chose and the header
            // back button return.
            ParkButtom.SetActive(false);
            ChoseButtom.SetActive(true);
            MainButtom.SetActive(true);
            BillingButtom.SetActive(true);
            HeaderBackButtom.SetActive(true);

            Signboard.SetActive(true);
            IsOverLooking = false;
            touchEventHandler.SetActive(false);

            overLookObj.SetActive(true);
            overLookingLogo.SetActive(false);

            // Restores the arrows for whichever park the drags ended on.
            CheckArrow();

            foreach (GameObject obj2 in toys)
            {
                Image setMark = obj2.transform.Find("SetMark").GetComponent<Image>();
                setMark.enabled = true;
            }

            // Both directions of the toggle fade in over one second; only the sound differs.
            FadeManager.instance.BlackFadeStart(1.0f, Fade.FADE_TYPE.FADE_IN);
            AudioManager.instance.PlaySE("03_cancell");

        }
    }
}
