/*
 * Sets this object's Animator controller to the one FishDataManager holds for the given fish id.
 */
using UnityEngine;

/// <summary>
/// 野良猫がくわえている魚のアニメーターを魚の種類に合わせる
/// 猫の子オブジェクト"fishAnimatorPrefab"に付ける
/// </summary>
public class FishAnimator : MonoBehaviour
{
    public void AnimatorUpdate(GameObject nekoObj, FishData.FishId fishId)
    {
        FishData data = FishDataManager.instance.GetFishAnimeData(fishId);
        GetComponent<Animator>().runtimeAnimatorController = data.animatorControllerEnum;
    }
}
