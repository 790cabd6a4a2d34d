/*
 * Makes a cat's collisions change its MainNekoMotion direction while it is circling. Update
 * samples the Rigidbody2D velocity each frame, overwrites the rotation, and pins the position to
 * the start point while the cat is running. OnCollisionEnter2D reflects that sampled velocity off
 * the first contact normal, flips the direction to match, and sets ObstacleHitflag.
 */
using UnityEngine;

public class NekoRefrect : MonoBehaviour
{
    #region ベクトルの入れ物
    private Vector2 lastVelocity;
    private Rigidbody2D rb;
    private Vector3 strage;
    #endregion

    [HideInInspector]
    private MainNekoMotion NekoMotionCS;
    [HideInInspector]
    private NekoData nekoDataCs;
    void Start()
    {
        NekoMotionCS = GetComponent<MainNekoMotion>();
        nekoDataCs  = GetComponent<NekoData>();

        strage = this.gameObject.transform.position;
        rb = GetComponent<Rigidbody2D>();
        strage = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Sampled every frame so the collision handler works from a velocity recorded before the
        // contact was reported.
        lastVelocity = rb.velocity;
        Quaternion NekoQ = new Quaternion(0, 0, 0, 0);
        this.gameObject.transform.rotation = NekoQ;

        if(nekoDataCs.nekoState == NekoData.NekoState.NEKOSTATE_RUN)
        {
            this.gameObject.transform.position = strage;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(nekoDataCs.nekoState == NekoData.NekoState.NEKOSTATE_CIRCLING)
        {
            Vector2 reflectVector = Vector2.Reflect(lastVelocity, coll.contacts[0].normal);
            Vector2 reflect = new Vector2(0.0f, 0.0f);

            // Each axis of direction keeps its size but takes the sign of the reflected velocity,
            // and a zero reflected component counts as positive. For example, velocity (3,-2)
            // against normal (0,1) reflects to (3,2), which turns direction (0.8,-0.6) into
            // (0.8,0.6).
            if (reflectVector.x < 0)
            {
                if (NekoMotionCS.direction.x > 0)
                {
                    reflect.x = -1;
                }
                else
                {
                    reflect.x = 1;
                }
            }
            else
            {
                if (NekoMotionCS.direction.x < 0)
                {
                    reflect.x = -1;
                }
                else
                {
                    reflect.x = 1;
                }
            }

            if (reflectVector.y < 0)
            {
                if (NekoMotionCS.direction.y > 0)
                {
                    reflect.y = -1;
                }
                else
                {
                    reflect.y = 1;
                }
            }
            else
            {
                if (NekoMotionCS.direction.y < 0)
                {
                    reflect.y = -1;
                }
                else
                {
                    reflect.y = 1;
                }
            }

            NekoMotionCS.direction.x *= reflect.x;
            NekoMotionCS.direction.y *= reflect.y;

            NekoMotionCS.ObstacleHitflag = true;
        }
    }
}
