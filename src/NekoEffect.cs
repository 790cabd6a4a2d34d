/*
 * Pauses or resumes the effect animation by turning the Animator on this object off or on.
 */
using UnityEngine;

/// <summary>
/// 猫のエフェクトのアニメーションを止めたり動かしたりする
/// 猫の子オブジェクト"NekoEffect"に付ける
/// </summary>
public class NekoEffect : MonoBehaviour
{
    //trueで再開
    public bool On
    {
        set { GetComponent<Animator>().enabled = value; }
    }

    //trueで停止
    public bool Off
    {
        // Off is the inverse of On.
        set { On = !value; }
    }
}
