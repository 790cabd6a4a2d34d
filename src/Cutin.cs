/*
 * Animation-event handlers for the cut-in: one plays a sound, and the end event clears the
 * IsAnimation flag on TomoNekoCutIn and hides the cut-in.
 */
using UnityEngine;

/// <summary>
/// カットインのシーンにアタッチされている
/// </summary>
public class Cutin : MonoBehaviour {
    [SerializeField]private TomoNekoCutIn ct;
    
    /// <summary>
    /// アニメーションの終了
    /// フラグを戻して自分は無効化
    /// </summary>
    public void AnimationEnd()
    {
        ct.IsAnimation = false;
        gameObject.SetActive(false);
    }

    public void SePlay()
    {
        AudioManager.instance.PlaySE("eye-shine1", false);
    }

}
