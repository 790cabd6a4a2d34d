/*
 * Keeps a box trigger centred on the player at an offset and sized to the camera zoom, and handles
 * neko boxes that leave it. Awake caches the camera, its own collider and the PlayerNeko motion.
 * Start sets the size and offset, then starts two endless coroutines: one resizes the box and one
 * follows the player. When a non-following neko exits, a rare one is clamped back near the player,
 * while a normal one is deactivated, parked at (0, 310, 0) and dropped from the InGameManager
 * active lists.
 */
using System.Collections;
using UnityEngine;

public class DestroyArea : MonoBehaviour
{
    public GameObject Player;
    Vector3 offset;
    NekoMotion PlayerNekoMotionCs;
    BoxCollider2D DestoroyCollider;
    Vector2 objectSize;
    ZoomCamera2D zoomCamera2D;

    private IEnumerator loop;

    //カメラのサイズに合わせてCollider2Dのサイズを変更する
    void Awake()
    {
        zoomCamera2D = GameObject.Find("Main Camera").GetComponent<ZoomCamera2D>();
        DestoroyCollider = GetComponent<BoxCollider2D>();
        PlayerNekoMotionCs = GameObject.Find("PlayerNeko").GetComponent<NekoMotion>();
    }

    //サイズを初期化
    //Player猫のペットとの相対距離を算出
    void Start()
    {
        objectSize = new Vector2(3.0f, 1.5f);
        // The size scales linearly with the zoom: at zoom size 4 the box is 3.0*4*5 = 60 wide and
        // 1.5*4*5 = 30 high.
        DestoroyCollider.size = objectSize * zoomCamera2D.size * 5.0f;
        // This inspector-set offset is used only for the first follow step. After that the loop
        // replaces x and y with ±18 and ±10, and z with 0.
        offset = transform.position - Player.transform.position;

        loop = Loop();
        StartCoroutine(loop);
        StartCoroutine(lateLoop());
    }

    private IEnumerator Loop()
    {
        while (true)
        {
            yield return null;

            //サイズを更新
            DestoroyCollider.size = objectSize * zoomCamera2D.size * 5.0f;
        }
    }

    private IEnumerator lateLoop()
    {
        //すべてのUpdate関数の呼び出しが完了してからの更新

        while (true)
        {
            // The move uses the offset chosen on the previous frame, so a change of direction
            // shows up one frame later. A direction of exactly zero counts as negative, which puts
            // the area at -18 in x or -10 in y.
            yield return null;
            //Player猫の位置からみた相対位置にペットを追従させる
            transform.position = Player.transform.position + offset;

            //方向転換したとき
            if (PlayerNekoMotionCs.direction.x <= 0.0f)
            {
                offset = new Vector3(-18f, offset.y, 0.0f);
            }
            else
            {
                offset = new Vector3(18f, offset.y, 0.0f);
            }

            if (PlayerNekoMotionCs.direction.y <= 0.0f)
            {
                offset = new Vector3(offset.x, -10f, 0.0f);
            }
            else
            {
                offset = new Vector3(offset.x, 10f, 0.0f);
            }
        }
    }

    //ColliderからExitしたら
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "NekoBox")
        {
            //接触したものを取得
            NekoData nekoData = collision.transform.root.gameObject.GetComponent<NekoData>();

            //デリートする場合はPlayerに近づけて、DestroyAreaに残す
            if (nekoData.nekoKind != NekoData.NekoKind.NEKOKIND_FOLLOWING)
            {
                // The clamp half-width is size/5*1.5. At zoom 4 that is 60/5*1.5 = 18 in x and
                // 30/5*1.5 = 9 in y around the player, and z is forced to 0.
                if (nekoData.nekoRarity == NekoData.NekoRarity.NEKO_RERA)
                {
                    //レア猫はプレイヤーの近くに位置を制限する
                    collision.transform.root.gameObject.transform.position = new Vector3(Mathf.Clamp(collision.transform.root.gameObject.transform.position.x, Player.transform.position.x - DestoroyCollider.size.x / 5.0f * 1.5f, Player.transform.position.x + DestoroyCollider.size.x / 5.0f * 1.5f),
                                                          Mathf.Clamp(collision.transform.root.gameObject.transform.position.y, Player.transform.position.y - DestoroyCollider.size.y / 5.0f * 1.5f, Player.transform.position.y + DestoroyCollider.size.y / 5.0f * 1.5f), 0);
                }
                else if (nekoData.nekoRarity == NekoData.NekoRarity.NEKO_NORMAL)
                {
                    //通常猫はその場にスタンバイ
                    var motion = collision.transform.root.gameObject.GetComponent<NekoMotion>();
                    motion.activeNeko = false;
                    collision.transform.root.gameObject.transform.position = new Vector3(0, 310, 0);
                    var tmpImGm = GameObject.Find("InGameManager").GetComponent<InGameManager>();
                    tmpImGm.StrayNekoActiveList.Remove(collision.transform.root.gameObject);
                    // Only the first matching entry is removed before the break, just as
                    // StrayNekoActiveList.Remove above drops a single occurrence.
                    for (var i = 0; i < tmpImGm.NormalStrayNekoActiveList.Count; i++)
                    {
                        //各アクティブネコリストから、ネコを除く
                        if (tmpImGm.NormalStrayNekoActiveList[i] == collision.transform.root.gameObject)
                        {
                            var effect = collision.transform.root.gameObject.transform.Find("NekoEffect").gameObject.GetComponent<NekoEffect>();
                            tmpImGm.NormalStrayNekoActiveList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
        }
    }
}
