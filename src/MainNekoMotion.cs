/*
 * Moves a cat that is in the CIRCLING state by setting its Rigidbody2D velocity each frame, and
 * holds it still in any other state. A timer picks a new random heading every turnTime seconds. An
 * outside hit on an obstacle resets that timer, so the bounced heading is kept for a full
 * interval. The sprite is flipped to face the horizontal direction of travel.
 */
using UnityEngine;

/// <summary>
/// メイン画面と遊び場の猫の動き
/// うろうろ(CIRCLING)の間はdirectionへ歩き、時々向きを変える
/// 障害物に当たるとNekoRefrectがdirectionを跳ね返してObstacleHitflagを立てる
/// </summary>
public class MainNekoMotion : MonoBehaviour
{
    /// <summary>
    /// Written from outside when bouncing off obstacles as well as here, and starts at zero.
    /// Because turnLimitTime also starts at 0, the first circling frame picks a heading right away.
    /// </summary>
    [HideInInspector] public Vector2 direction;
    [HideInInspector] public bool ObstacleHitflag;

    [SerializeField] private float speed = 1.0f;
    //向きを変える間隔
    [SerializeField] private float turnTime = 3.0f;

    private NekoData nekoDataCs;
    private Rigidbody2D rb;
    private float turnLimitTime;

    void Start()
    {
        nekoDataCs = GetComponent<NekoData>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (nekoDataCs.nekoState != NekoData.NekoState.NEKOSTATE_CIRCLING)
        {
            // Velocity is zeroed every frame outside CIRCLING, so a cat taken out of that state
            // stops at once.
            rb.velocity = Vector2.zero;
            return;
        }

        //ぶつかったら跳ね返った向きのまま次の間隔まで進む
        if (ObstacleHitflag)
        {
            ObstacleHitflag = false;
            turnLimitTime = turnTime;
        }

        turnLimitTime -= Time.deltaTime;
        if (turnLimitTime <= 0)
        {
            float angle = Random.Range(0f, Mathf.PI * 2);
            direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
            turnLimitTime = turnTime;
        }

        Vector3 scale = transform.localScale;
        // A heading with x exactly 0 counts as facing right.
        scale.x = direction.x >= 0 ? 1 : -1;
        transform.localScale = scale;

        // Normalizing makes the speed independent of how long direction is; a zero direction gives
        // zero velocity.
        rb.velocity = direction.normalized * speed;
    }
}
