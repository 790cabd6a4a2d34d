/*
 * Drives every cat in a run through one per-frame coroutine that branches on NekoData.nekoKind.
 * The player steers from stick input and has a stamina-limited dash. Following cats chase the cat
 * ahead of them in InGameManager.NekoList, and stray cats steer according to their nekoState.
 * Player and stray headings share one scheme: a target vector in StorageX/StorageY is turned into
 * an angle, and the heading moves toward it by a capped step through ConvertAngleToNear and
 * Follow. Obstacle hits counted in OnTriggerEnter2D are settled on the next update in ObstacleHit,
 * which turns the cats right behind the player back into strays. StopLoop and StartLoop pause and
 * resume the loop together with velocity and animators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class NekoMotion : MonoBehaviour
{
    private InGameManager inGameManagerCs;
    private NekoData nekoDataCs;
    private NekoMotion nekoMotionCs;
    private Animator animatorCs;
    private Animator fishAnimatorCs;
    private Transform chachTransform;
    [HideInInspector] public Rigidbody2D rigidbody2DCs;
    /// <summary>
    /// Found by name in Awake, so every cat, the player included, resolves these to the object
    /// called PlayerNeko.
    /// </summary>
    private NekoMotion PlayerNekoMotionCs;
    private GameObject PlayerNekoObj;
    private GameObject targetNekoObj;
    private GameObject animatorObj;

    /// <summary>
    /// Index of this cat in InGameManager.NekoList: 0 for the player, and a following cat chases
    /// the entry at nekoListNum - 1. ObstacleHit lowers it when a cat ahead is released.
    /// </summary>
    [HideInInspector] public int nekoListNum;
    [HideInInspector] public float StrayNekoSpeed = 4.5f;
    [HideInInspector] public float StrayNekoSpeedUp = 6.5f;
    [HideInInspector] public float NekoSpeed = 4.5f;
    /// <summary>
    /// The player's current speed, recomputed each frame in NewPlayerNekoUpdate; following cats
    /// copy it in Homing once nekoSearch is set.
    /// </summary>
    [HideInInspector] public float speed;
    [HideInInspector] public float x;
    [HideInInspector] public float y;
    /// <summary>
    /// StorageX/StorageY form the target heading vector the cat turns toward; only its angle
    /// matters, because Atan2 ignores its length.
    /// </summary>
    [HideInInspector] public float StorageY;
    [HideInInspector] public float StorageX = 1;
    [HideInInspector] public float SpeedX;
    [HideInInspector] public float SpeedY;
    /// <summary>
    /// Bounce requests: each one negates one component of direction on the player's next update and
    /// is then cleared.
    /// </summary>
    [HideInInspector] public bool UpFlag;
    [HideInInspector] public bool UnderFlag;
    [HideInInspector] public bool RightFlag;
    [HideInInspector] public bool LeftFlag;
    /// <summary>
    /// While set, further obstacle hits are ignored; PlayerUpdate clears it after nekoHitTime
    /// seconds.
    /// </summary>
    [HideInInspector] public bool nekoHitFlag;
    /// <summary>
    /// Also blocks obstacle hits while set, and counts down from nekoGuardTime.
    /// </summary>
    [HideInInspector] public bool nekoGuardFlag;
    [HideInInspector] public bool objHitFlag;
    /// <summary>
    /// Obstacle hits received since the last ObstacleHit, which consumes them and sets this back to
    /// 0.
    /// </summary>
    [HideInInspector] public int release;
    /// <summary>
    /// Set while the player is inside this stray's NekoPlungingGetaway trigger. It switches the
    /// getaway and plunging states from heading for the origin to reacting to the player.
    /// </summary>
    [HideInInspector] public bool PlungingGetawayfrag;
    [HideInInspector] public bool Searchfrag;
    
    /// <summary>
    /// Countdown until a getaway or plunging stray re-aims at the player's latest position.
    /// </summary>
    private float timeleft;
    [HideInInspector] public float DecreaseValue = 0.01f;
    public float nekoGuardTime = 2f;
    [HideInInspector] public float nekoGuardLimitTime = 2f;
    public float nekoHitTime = 2f;
    [HideInInspector] public float nekoHitLimitTime = 2f;
    public float objHitTime = 1f;
    [HideInInspector] public float objHitLimitTime = 1f;
    /// <summary>
    /// Largest player turn in degrees per frame, not per second.
    /// </summary>
    [SerializeField] private float PlayerAngleSpeed = 3f;
    [HideInInspector] public float SearchTime = 1f;
    [HideInInspector] public float SearchLimitTime = 1f;
    [HideInInspector] public float GetawayTimeLimit = 0.5f;
    [HideInInspector] public float GetawayAngleSpeed = 3f;
    [HideInInspector] public float PlungingTimeLimit = 0.2f;
    /// <summary>
    /// Degrees per frame while the player is close, shrinking every frame; whenever the player is
    /// away it is reset to 10 and applied per second instead.
    /// </summary>
    [HideInInspector] public float PlungingAngleSpeed = 40f;
    /// <summary>
    /// Following cats slow down while SearchCount climbs past SearchCountMax; nekoSearch then makes
    /// them match the player's speed.
    /// </summary>
    [HideInInspector] public bool nekoSearch;
    private int SearchCount;
    private int SearchCountMax = 60;

    /// <summary>
    /// Unit heading: velocity is direction times a speed, and the sign of its x mirrors the sprite.
    /// </summary>
    [HideInInspector]public Vector2 direction;
    [HideInInspector]public bool FirstAngle = true;
    /// <summary>
    /// Countdown in 1/60-second units, so 60 lasts about one second; StrayNekoUpdate lowers it.
    /// </summary>
    [HideInInspector]public float invincibleTime = 60f;
    [HideInInspector]public bool DashFlag;
    public bool activeNeko;
    public float variableSpeed = 0.1f;
    private Animator animator;
    /// <summary>
    /// Dash gauge in seconds of dashing. It is full at stamina + 1 + StaminaUpValue, and
    /// NekoStamina draws it as a fill ratio.
    /// </summary>
    [HideInInspector] public float dashTime;

    /// <summary>
    /// NEKO_ALL is only the starting value of nekoAnimeState, so the first animated update always
    /// fires a trigger.
    /// </summary>
    public enum NekoRun{
        NEKO_RUN = 0,
        NEKO_SLEEP = 1,
        NEKO_ALL = 2,
    }

    public bool debugFlag = true;
    [HideInInspector] public bool fatigueFlag;
    public NekoRun nekoAnimeState = NekoRun.NEKO_ALL;
    /// <summary>
    /// Speed multiplier applied while fatigued.
    /// </summary>
    private float subSpeed = 0.75f;
    private SpriteRenderer db;
    private JoyPad _stick;
    /// <summary>
    /// Kept so StopLoop and StartLoop can pause and resume the same enumerator.
    /// </summary>
    private IEnumerator loop;
    /// <summary>
    /// Velocity saved by StopLoop and restored by StartLoop.
    /// </summary>
    private Vector2 saveDirection;
    /// <summary>
    /// Seconds left of the 2-second exhaustion penalty; the fatigued refill in PlayerUpdate waits
    /// until it reaches exactly 0.
    /// </summary>
    private float fatiguetime;

    /// <summary>
    /// Caches components. It needs a child named NekoAnimator and scene objects named PlayerNeko
    /// and InGameManager; non-player cats also need a child named fishAnimatorPrefab. If any is
    /// missing, Find returns null and the chained call throws.
    /// </summary>
    private void Awake()
    {
        nekoDataCs = GetComponent<NekoData>();
        chachTransform = GetComponent<Transform>();
        nekoMotionCs = GetComponent<NekoMotion>();
        rigidbody2DCs = GetComponent<Rigidbody2D>();

        animatorObj = gameObject.transform.Find("NekoAnimator").gameObject;
        animatorCs = gameObject.transform.Find("NekoAnimator").gameObject.GetComponent<Animator>();

        PlayerNekoMotionCs = GameObject.Find("PlayerNeko").GetComponent<NekoMotion>();
        PlayerNekoObj = GameObject.Find("PlayerNeko");
        inGameManagerCs = GameObject.Find("InGameManager").GetComponent<InGameManager>();
        db = gameObject.transform.Find("NekoAnimator").gameObject.GetComponent<SpriteRenderer>();
        if (nekoDataCs.nekoKind != NekoData.NekoKind.NEKOKIND_PLAYER)
        {
            fishAnimatorCs = gameObject.transform.Find("fishAnimatorPrefab").gameObject.GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Only the player does setup here: it registers itself as NekoList[0], applies the saved cat's
    /// data, fills the dash gauge and counts one more use of this cat.
    /// </summary>
    private void Start()
    {
        switch (nekoDataCs.nekoKind)
        {
            case NekoData.NekoKind.NEKOKIND_PLAYER:
                inGameManagerCs.NekoList.Add(gameObject);
                inGameManagerCs.StrayNekoActiveList.Add(gameObject);
                NekoData saveNekoData = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.neko);
                NekoAnimator playerNekoAnimator = gameObject.gameObject.transform.Find("NekoAnimator").gameObject.GetComponent<NekoAnimator>();
                nekoDataCs.SetPlayerNekoData(nekoDataCs, saveNekoData);
                playerNekoAnimator.PlayerNekoAnimatorUpdate(gameObject, nekoDataCs);
                // Starts with a full gauge; for example, stamina 4 and StaminaUpValue 0 give 5
                // seconds of dash.
                dashTime = nekoDataCs.getStamina() + 1 + SkillManager.instance.StaminaUpValue;
                nekoListNum = 0;
                // Per-cat use counter saved under a key built from nekoId and capped at 999: a
                // stored 999 becomes 1000 and is clamped back to 999.
                int nekoSetNum = SaveData.instance.LoadInt("NekoUseNumKey" + nekoDataCs.nekoId, 0, false);
                nekoSetNum++;
                if (nekoSetNum >= 1000)
                {
                    nekoSetNum = 999;
                }
                SaveData.instance.Set("NekoUseNumKey" + nekoDataCs.nekoId, nekoSetNum, false);
                break;

            case NekoData.NekoKind.NEKOKIND_FOLLOWING:
                break;

            case NekoData.NekoKind.NEKOKIND_STRAY:
                break;

            default:
                Debug.Log("error cs NekoMotion Start()");
                break;
        }
        // Started after setup, so the first NekoUpdate sees the player already registered in the
        // list.
        loop = Loop();
        StartCoroutine(loop);
    }

    /// <summary>
    /// Yields before each update, so the first NekoUpdate runs on the frame after Start and then
    /// once per frame.
    /// </summary>
    public IEnumerator Loop(){
        while(true){
            yield return null;
            NekoUpdate();
        }
    }

    public void NekoUpdate()
    {
        switch (nekoDataCs.nekoKind)
        {
            case NekoData.NekoKind.NEKOKIND_PLAYER:
                // Input and movement come first, then the timers, then the hits OnTriggerEnter2D
                // counted since the previous frame.
                NewPlayerNekoUpdate();
                PlayerUpdate();
                ObstacleHit();
                break;

            case NekoData.NekoKind.NEKOKIND_FOLLOWING:
                // Following cats move by setting their position in Homing, so any physics velocity
                // is cleared every frame.
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                // Chases the cat one place ahead; for the first follower that is the player at
                // index 0.
                targetNekoObj = inGameManagerCs.NekoList[nekoListNum - 1];
                Homing(targetNekoObj);
                break;

            case NekoData.NekoKind.NEKOKIND_STRAY:
                NekoStrayUpdate();
                StrayNekoUpdate();
                break;

            default:
                Debug.Log("error cs NekoMotion Update()");
                break;
        }

        // Runs for every kind, after movement.
        NekoAnimeSetTrigger();
    }

    /// <summary>
    /// Updates the dash gauge and counts down the hit, obstacle and guard timers. Each timer is
    /// reset to its full length on every frame its flag is off, so a new hit always lasts the whole
    /// duration.
    /// </summary>
    private void PlayerUpdate()
    {
        // Refills only while Dash is released and not dashing (the debug space key), not fatigued
        // and below the full gauge. Example with stamina 4 at 60 fps: each frame adds about
        // 0.0167 + 0.0042 ≈ 0.021.
        if(!fatigueFlag && !CrossPlatformInputManager.GetButton("Dash") && !DashFlag && dashTime < nekoDataCs.getStamina() + 1 + SkillManager.instance.StaminaUpValue){
            if(fatigueFlag){
                if (fatiguetime == 0){
                    dashTime += (Time.deltaTime + Time.deltaTime / nekoDataCs.getStamina()) * 2;
                }
            }else{
                dashTime += Time.deltaTime + Time.deltaTime / nekoDataCs.getStamina();
            }
        }

        // While fatigued, the gauge refills at double rate, but only after the 2-second
        // fatiguetime has run out. For example, stamina 4 at 60 fps adds about 0.042 per frame.
        if(fatigueFlag){
            if(fatigueFlag){
                if (fatiguetime == 0){
                    dashTime += (Time.deltaTime + Time.deltaTime / nekoDataCs.getStamina()) * 2;
                }
            }else{
                dashTime += Time.deltaTime + Time.deltaTime / nekoDataCs.getStamina();
            }
        }

        // Fatigue lifts only once the gauge is strictly above full, which the fatigued refill can
        // reach because it has no upper cap.
        if(fatigueFlag && dashTime > nekoDataCs.getStamina() + 1 + SkillManager.instance.StaminaUpValue){
            fatigueFlag = false;
        }
        
        if(nekoHitFlag)
        {
            nekoHitLimitTime -= Time.deltaTime;
            if(nekoHitLimitTime <= 0)
            {
                nekoHitFlag = false;
            }
        }else{
            nekoHitLimitTime = nekoHitTime;
        }

        if(objHitFlag)
        {
            objHitLimitTime -= Time.deltaTime;
            if(objHitLimitTime <= 0)
            {
                objHitFlag = false;
            }
        }else{
            objHitLimitTime = objHitTime;
        }

        if(nekoGuardFlag)
        {
            nekoGuardLimitTime -= Time.deltaTime;
            if(nekoGuardLimitTime <= 0)
            {
                nekoGuardFlag = false;
            }
        }else{
            nekoGuardLimitTime = nekoGuardTime;
        }
    }

    /// <summary>
    /// Counts down the stray's invincibility and the Searchfrag window opened by
    /// NekoPlungingGetaway. Searchfrag lasts SearchTime seconds from when it was set.
    /// </summary>
    private void StrayNekoUpdate(){
        if(invincibleTime > 0){
            // Multiplying by 60 makes the starting 60 run out after about one second.
            invincibleTime -= 60*Time.deltaTime;
        }

        if(Searchfrag){
            SearchLimitTime -= Time.deltaTime;
            if(SearchLimitTime <= 0){
                Searchfrag = false;
            }
        }else{
            SearchLimitTime = SearchTime;
        }
    }

    /// <summary>
    /// Reads the stick, picks a run or dash speed, then turns the heading toward the stick
    /// direction and sets the velocity.
    /// </summary>
    private void NewPlayerNekoUpdate()
    {
        x = CrossPlatformInputManager.GetAxisRaw("Horizontal");
        y = CrossPlatformInputManager.GetAxisRaw("Vertical");
        // Counts the 2-second exhaustion penalty down to exactly 0, which PlayerUpdate tests for.
        if(fatiguetime > 0){
            fatiguetime -= Time.deltaTime;
            if (fatiguetime <= 0){
                fatiguetime = 0;
            }
        }
        // With debugFlag set, the space key replaces the Dash button and the RUN-mode check.
        if(debugFlag)
        {
            if(Input.GetKey("space")){
                DashFlag = true;
            }else{
                DashFlag = false;
            }
            if(DashFlag && !fatigueFlag)
            {
                // Dash speed example: getSpeed 4, SpeedUpValue 0 and DashSpeedUpValue 1.5 give (4
                // + 2) * 1.5 = 9, against 4 when running normally.
                speed = (nekoDataCs.getSpeed() + 2 + SkillManager.instance.SpeedUpValue) * SkillManager.instance.DashSpeedUpValue;
                dashTime -= Time.deltaTime;
                DashFlag = true;
                // Draining below 0 exhausts the cat: dashing stops and fatiguetime starts its
                // 2-second penalty.
                if(dashTime < 0){
                    fatigueFlag = true;
                    DashFlag = false;
                    fatiguetime = 2;
                }
            }else{
                speed = nekoDataCs.getSpeed() + SkillManager.instance.SpeedUpValue;
                DashFlag = false;
            }

        }else{
            if(CrossPlatformInputManager.GetButton("Dash") && !fatigueFlag && InGameManager.instance.MODE == InGameManager.INGAMEMODE.RUN){
                // nekoDataCs.getSpeed() + 2 ダッシュ時の走るスピードを入力
                speed = (nekoDataCs.getSpeed() + 2 + SkillManager.instance.SpeedUpValue) * SkillManager.instance.DashSpeedUpValue;
                dashTime -= Time.deltaTime;
                DashFlag = true;
                if(dashTime < 0){
                    fatigueFlag = true;
                    DashFlag = false;
                    fatiguetime = 2;
                }
            }else{
                //nekoDataCs.getSpeed() 普段走る時のスピードを入力
                speed = nekoDataCs.getSpeed() + SkillManager.instance.SpeedUpValue;
                DashFlag = false;
            }
        }

        // An axis held at 0 takes the current heading's component, so with no input the target
        // equals the heading and the cat keeps its course.
        if(x != 0)
        {
            StorageX = x;
        }

        if(y != 0)
        {
            StorageY = y;
        }

        if(x == 0)
        {
            StorageX = direction.x;
        }

        if(y == 0)
        {
            StorageY = direction.y;
        }


        // The bounce flags mirror the heading after StorageX/StorageY were read. With no stick
        // input, the target therefore stays at the heading from before the bounce.
        if(UpFlag)
        {
            direction.y = -direction.y;
            UpFlag = false;
        }

        if(UnderFlag)
        {
            direction.y = -direction.y;
            UnderFlag = false;
        }

        if(RightFlag)
        {
            direction.x = -direction.x;
            RightFlag = false;
        }

        if(LeftFlag)
        {
            direction.x = -direction.x;
            LeftFlag = false;
        }

        // Turns at most PlayerAngleSpeed degrees per frame toward the target angle; 3 degrees is
        // about 0.052 rad.
        float StorageAngle = Mathf.Atan2(StorageY, StorageX);
        float angel = Mathf.Atan2(direction.y, direction.x);
        float target = ConvertAngleToNear(angel, StorageAngle);
        float angle = Follow(angel, target, (Mathf.PI / 180) * PlayerAngleSpeed);
        // Rebuilding direction from the angle keeps it at unit length; a zero heading gives Atan2
        // 0 and becomes (1, 0).
        direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)).normalized;

        Vector3 scale = transform.localScale;
        // Mirrors the sprite to face the heading; an x of exactly 0 counts as facing right.
        if(direction.x >= 0){
            scale.x = 1;
            transform.localScale = scale;
        }else{
            scale.x = -1;
            transform.localScale = scale;
        }
        // Fatigue slows the cat to 75% of its speed.
        if(fatigueFlag){
            rigidbody2DCs.velocity = direction * speed * subSpeed;
        }else{
            rigidbody2DCs.velocity = direction * speed;
        }
        
    }

    /// <summary>
    /// Shifts target by a full turn when it is more than pi from value, so Follow turns the short
    /// way. For example, value 170 degrees and target -170 degrees differ by 340, so target becomes
    /// 190 and the turn is +20 degrees instead of -340. Both inputs are Atan2 results in [-pi, pi].
    /// </summary>
    private float ConvertAngleToNear(float value, float target)
    {
        if (Mathf.Abs(target - value) > Mathf.PI)
        {
            if (value > 0)
            {
                target += (Mathf.PI * 2);
                
            }else{
                target -= (Mathf.PI * 2);
            }
        }
        return target;
    }

    /// <summary>
    /// Steps value toward target by at most delta and snaps to it once within delta. For example,
    /// value 0, target 0.1 and delta 0.052 give 0.052, and the next call gives 0.1.
    /// </summary>
    private float Follow(float value, float target, float delta)
    {
        float distance = target - value;
        float absDist = Mathf.Abs(distance);
        if(absDist <= delta)
        {
            value = target;
        }else{
            distance /= absDist;
            distance *= delta;
            value += distance;
        }
        return value;
    }

    /// <summary>
    /// Settles the hits counted in release: it resets nekoContinuity, then frees cats from just
    /// behind the player, at least one per batch. Charisma absorbs hits: release 3 with charisma 1
    /// and CharismaUpValue 0 frees 2 cats, while release 1 with charisma 3 still frees 1.
    /// </summary>
    private void ObstacleHit(){
        if(release > 0){
            inGameManagerCs.nekoContinuity = 0;
            int releaseCount = release - (nekoDataCs.getCharisma() + SkillManager.instance.CharismaUpValue);
            if (releaseCount <= 0){
                releaseCount = 1;
            }
            for(int t = 0; t < releaseCount; t ++)
            {
                // Stops releasing once only the player is left in the list.
                if(inGameManagerCs.NekoList.Count > 1)
                {
                    GameObject ReleaseNekoObj = inGameManagerCs.NekoList[1];
                    NekoData ReleaseNekoData = ReleaseNekoObj.GetComponent<NekoData>();
                    NekoMotion ReleaseNekoMotion = ReleaseNekoObj.GetComponent<NekoMotion>();
                    // Shifts every follower's index down, the released cat's too, so after
                    // RemoveAt(1) each following cat still targets the cat directly ahead.
                    for(int i = 1; i < inGameManagerCs.NekoList.Count; i ++){
                        NekoMotion n = inGameManagerCs.NekoList[i].GetComponent<NekoMotion>();
                        n.nekoListNum -= 1;
                    }
                    // The released cat becomes a circling stray with a new random starting heading
                    // and about one second of invincibility.
                    ReleaseNekoData.nekoKind = NekoData.NekoKind.NEKOKIND_STRAY;
                    ReleaseNekoData.nekoState = NekoData.NekoState.NEKOSTATE_CIRCLING;
                    ReleaseNekoMotion.FirstAngle = true;
                    ReleaseNekoMotion.invincibleTime = 60;
                    inGameManagerCs.NekoList.RemoveAt(1);
                    InGameManager.instance.releaseNekoNum++;
                }
            }
        release = 0;
        }
    }

    //プレイヤー猫が野良猫(NekoBox)や障害物に触れた時
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignored for non-player cats and while the tutorial turns collisions off.
        if (nekoDataCs.nekoKind != NekoData.NekoKind.NEKOKIND_PLAYER || (TutorialGameManager.instance != null && TutorialGameManager.instance.noCollision))
        {
            return;
        }
        if (collision.tag == "NekoBox")
        {
            // Hands over the root object of the touched collider, so the manager receives the
            // whole stray.
            inGameManagerCs.PlayerHitStrayNeko(collision.transform.root.gameObject);
        }
        else if (collision.tag == "Obstacle" && !nekoHitFlag && !nekoGuardFlag)
        {
            // Hits are only counted here; ObstacleHit frees cats on the player's next update, and
            // nekoHitFlag blocks further hits for nekoHitTime seconds.
            release++;
            inGameManagerCs.hitCount++;
            nekoHitFlag = true;
        }
    }

    /// <summary>
    /// Moves a following cat straight toward its target by position, not through physics.
    /// </summary>
    public virtual void Homing(GameObject targetNekoObj)
    {
        // For the first 62 calls the speed drops by 0.1 each frame: SearchCount must exceed
        // SearchCountMax, and the switching call still decrements. After that the cat copies the
        // player's current speed every frame.
        if(nekoSearch)
        {
            NekoSpeed = PlayerNekoMotionCs.speed;
        }else{
            if(SearchCountMax < SearchCount)
            {
                nekoSearch = true;
                SearchCount = 0;
            }
            NekoSpeed -= 0.1f;
            SearchCount += 1;
        }
        // Scaling by deltaTime puts NekoSpeed in units per second, and MoveTowards never
        // overshoots the target.
        var step = Time.deltaTime * NekoSpeed;
        chachTransform.position = Vector3.MoveTowards(chachTransform.position, targetNekoObj.transform.position, step);
        Vector3 scale = transform.localScale;
        // Faces the target, facing right when the target is level with the cat or to its right.
        if(targetNekoObj.transform.position.x - transform.position.x >= 0){
            scale.x = 1;
        }else{
            scale.x = -1;
        }
        transform.localScale = scale;
    }

    /// <summary>
    /// Fires an animator trigger only when the derived state changes. While NekoAnimator is
    /// inactive nothing is recorded, so a change made during that time fires once it is active
    /// again.
    /// </summary>
    private void NekoAnimeSetTrigger()
    {
        if(animatorObj.activeSelf)
        {
            NekoRun state = GetNekoState();
            if (state != nekoAnimeState)
            {
                switch (state)
                {
                    case NekoRun.NEKO_RUN:
                        animatorCs.SetTrigger("run");
                        break;

                    case NekoRun.NEKO_SLEEP:
                        animatorCs.SetTrigger("sleep");
                        break;
                }
                nekoAnimeState = state;
            }
        }
    }

    /// <summary>
    /// NEKOSTATE_SLEEP maps to NEKO_SLEEP and every other state to NEKO_RUN; NEKO_ALL is never
    /// returned.
    /// </summary>
    private NekoRun GetNekoState()
    {
        var result = NekoRun.NEKO_ALL;
        switch(nekoDataCs.nekoState)
        {
            case NekoData.NekoState.NEKOSTATE_SLEEP:
                result = NekoRun.NEKO_SLEEP;
                break;

            default:
                result = NekoRun.NEKO_RUN;
                break;
        }

        return result;
    }

    /// <summary>
    /// An unknown state only logs, leaving the last velocity in place.
    /// </summary>
    private void NekoStrayUpdate()
    {
        switch (nekoDataCs.nekoState)
        {
            // Sleep
            case NekoData.NekoState.NEKOSTATE_SLEEP:
                NekoSleepUpdate();
                break;

            case NekoData.NekoState.NEKOSTATE_CIRCLING:
                NekoCtrclingUpdate();
                break;

            case NekoData.NekoState.NEKOSTATE_GETAWAY:
                NekoGetawayUpdate();
                break;

            case NekoData.NekoState.NEKOSTATE_PLUNGING:
                NekoPlungingUpdate();
                break;

            default:
                Debug.Log("error cs NekoFollowing");
                break;
        }
    }

    private void NekoSleepUpdate()
    {
        // A sleeping stray is held still every frame.
        rigidbody2DCs.velocity = Vector3.zero;
    }

    /// <summary>
    /// Circling strays steer toward the world origin, which is the negated position, at pi/60 rad
    /// (3 degrees) per second. With the field defaults they move at 4.5 * 0.1 = 0.45.
    /// </summary>
    private void NekoCtrclingUpdate()
    {
        StorageX = -gameObject.transform.position.x;
        StorageY = -gameObject.transform.position.y;

        if(FirstAngle)
        {
            // Integer Random.Range excludes the max, so each component is -1 or 0; a (0, 0) pick
            // gives Atan2 0, a heading along +x.
            direction = new Vector2(Random.Range(-1, 1),Random.Range(-1, 1));
            FirstAngle = false;
        }

        float StorageAngle = Mathf.Atan2(StorageY, StorageX);
        float angel = Mathf.Atan2(direction.y, direction.x);
        float target = ConvertAngleToNear(angel, StorageAngle);
        float angle = Follow(angel, target, (Mathf.PI / 60) * Time.deltaTime);
        direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)).normalized;

        Vector3 scale = transform.localScale;
        if(direction.x >= 0){
            scale.x = 1;
            transform.localScale = scale;
        }else{
            scale.x = -1;
            transform.localScale = scale;
        }
        rigidbody2DCs.velocity = direction * StrayNekoSpeed * variableSpeed;
    }

    /// <summary>
    /// With the player away, the stray heads for the origin like a circling one but turns
    /// GetawayAngleSpeed degrees per second. With the player inside the trigger, every
    /// GetawayTimeLimit seconds it aims away from where the player is, turning up to
    /// GetawayAngleSpeed degrees per frame.
    /// </summary>
    private void NekoGetawayUpdate()
    {
        if(PlungingGetawayfrag){
            timeleft -= Time.deltaTime;
            if(timeleft <= 0){
                timeleft = GetawayTimeLimit;
                StorageX = gameObject.transform.position.x - PlayerNekoObj.transform.position.x;
                StorageY = gameObject.transform.position.y - PlayerNekoObj.transform.position.y;
            }
        }else{
            // Keeping timeleft full while the player is away makes the first re-aim come 0.5 s
            // after the player enters; until then the origin target stays.
            timeleft = GetawayTimeLimit;
            StorageX = -gameObject.transform.position.x;
            StorageY = -gameObject.transform.position.y;
        }

        if(FirstAngle)
        {
            direction = new Vector2(Random.Range(-1, 1),Random.Range(-1, 1));
            FirstAngle = false;
        }

        float StorageAngle = Mathf.Atan2(StorageY, StorageX);
        float angel = Mathf.Atan2(direction.y, direction.x);
        float target = ConvertAngleToNear(angel, StorageAngle);
        float angle = 0f;
        if(PlungingGetawayfrag){
            angle = Follow(angel, target, (Mathf.PI / 180) * GetawayAngleSpeed);
        }else{
            angle = Follow(angel, target, ((Mathf.PI / 180) * GetawayAngleSpeed) * Time.deltaTime);
        }
        direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)).normalized;

        Vector3 scale = transform.localScale;
        if(direction.x >= 0){
            scale.x = 1;
            transform.localScale = scale;
        }else{
            scale.x = -1;
            transform.localScale = scale;
        }
        if(nekoDataCs.nekoState == NekoData.NekoState.NEKOSTATE_CIRCLING){
            rigidbody2DCs.velocity = direction * StrayNekoSpeed * variableSpeed;
        }else{
            rigidbody2DCs.velocity = direction * StrayNekoSpeed * variableSpeed;
        }
    }

    /// <summary>
    /// Works like getaway, but toward the player: it re-aims every PlungingTimeLimit (0.2 s) and
    /// moves at StrayNekoSpeed + 2. With the player away it heads for the origin at StrayNekoSpeed.
    /// </summary>
    private void NekoPlungingUpdate()
    {
        if(PlungingGetawayfrag){
            timeleft -= Time.deltaTime;
            if(timeleft <= 0){
                timeleft = PlungingTimeLimit;
                StorageX = PlayerNekoObj.transform.position.x - gameObject.transform.position.x;
                StorageY = PlayerNekoObj.transform.position.y - gameObject.transform.position.y;
                NekoSpeed = StrayNekoSpeed + 2;
            }
        }else{
            timeleft = PlungingTimeLimit;
            StorageX = -gameObject.transform.position.x;
            StorageY = -gameObject.transform.position.y;
            NekoSpeed = StrayNekoSpeed;
        }

        if(FirstAngle){
            direction = new Vector2(Random.Range(-1, 1),Random.Range(-1, 1));
            FirstAngle = false;
        }

        float StorageAngle = Mathf.Atan2(StorageY, StorageX);
        float angel = Mathf.Atan2(direction.y, direction.x);
        float target = ConvertAngleToNear(angel, StorageAngle);
        float angle = 0f;
        if(PlungingGetawayfrag){
            // The turn rate loses half of itself per second, so from 10 degrees per frame it is
            // about 6 after one second (10 * e^-0.5).
            PlungingAngleSpeed -= Time.deltaTime * (PlungingAngleSpeed/2);
            if(PlungingAngleSpeed <= 0){
                PlungingAngleSpeed = 0;
            }
            angle = Follow(angel, target, (Mathf.PI / 180) * PlungingAngleSpeed);
        }else{
            // Resetting to 10 while the player is away makes each approach start the decay from
            // 10.
            PlungingAngleSpeed = 10;
            angle = Follow(angel, target, ((Mathf.PI / 180) * PlungingAngleSpeed) * Time.deltaTime);
        }
        direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)).normalized;

        Vector3 scale = transform.localScale;
        if(direction.x >= 0){
            scale.x = 1;
            transform.localScale = scale;
        }else{
            scale.x = -1;
            transform.localScale = scale;
        }
        // With NekoSpeed 6.5 and variableSpeed 0.1 the lunge speed is 6.5 * 0.1 * 1.3 = 0.845.
        rigidbody2DCs.velocity = direction * NekoSpeed * variableSpeed * 1.3f;
    }

    void OnPlunging(){
    }

    /// <summary>
    /// Freezes the cat: it stops the update coroutine, saves and zeroes the velocity, and disables
    /// its animators; StartLoop undoes each step.
    /// </summary>
    public void StopLoop(){
        StopCoroutine(loop);
        saveDirection = rigidbody2DCs.velocity;
        rigidbody2DCs.velocity = new Vector2(0,0);
        gameObject.transform.Find("NekoAnimator").gameObject.GetComponent<Animator>().enabled = false;
        gameObject.transform.Find("NekoEffect").gameObject.GetComponent<NekoEffect>().Off = true;
        // Non-player cats also pause their fish animation, if it is showing.
        if(gameObject.name != "PlayerNeko"){
            GameObject fishObj = gameObject.transform.Find("fishAnimatorPrefab").gameObject;
            if(fishObj.activeSelf){
                fishObj.GetComponent<Animator>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Resumes the enumerator StopLoop stopped, so Loop carries on where it left off, and restores
    /// the saved velocity.
    /// </summary>
    public void StartLoop(){
        StartCoroutine(loop);
        rigidbody2DCs.velocity = saveDirection;
        gameObject.transform.Find("NekoAnimator").gameObject.GetComponent<Animator>().enabled = true;
        gameObject.transform.Find("NekoEffect").gameObject.GetComponent<NekoEffect>().On = true;
        if(gameObject.name != "PlayerNeko"){
            GameObject fishObj = gameObject.transform.Find("fishAnimatorPrefab").gameObject;
            if(fishObj.activeSelf){
                fishObj.GetComponent<Animator>().enabled = true;
            }
        }
    }


}
