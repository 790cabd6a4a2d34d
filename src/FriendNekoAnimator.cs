/*
 * Gives a main-screen or park cat the catalog sprite and animator controller for the given id.
 * Both components must sit on this object.
 */
using UnityEngine;

/// <summary>
/// メイン画面と遊び場の猫の見た目(画像とアニメーター)を猫のデータに合わせる
/// 猫の子オブジェクト"NekoAnimator"に付ける
/// </summary>
public class FriendNekoAnimator : MonoBehaviour
{
    public void AnimatorUpdate(NekoData.NekoId id)
    {
        NekoAnimatorData animeData = NekoDataManager.instance.GetNekoAnimeData(id);
        GetComponent<SpriteRenderer>().sprite = animeData.spriteEnum;
        GetComponent<Animator>().runtimeAnimatorController = animeData.animatorControllerEnum;
    }
}
