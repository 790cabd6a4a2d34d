/*
 * Sets the in-game cat's sprite and animator controller. Stray cats take their look from
 * NekoFactory's normal or rare tables, and the player cat takes it from the NekoDataManager
 * catalog. Both paths end in SetAnimeData, which needs SpriteRenderer and Animator on this object.
 */
using UnityEngine;

/// <summary>
/// インゲームの猫の見た目(画像とアニメーター)を猫のデータに合わせる
/// 猫の子オブジェクト"NekoAnimator"に付ける
/// </summary>
public class NekoAnimator : MonoBehaviour
{
    /// <summary>
    /// Looked up lazily with FindObjectOfType on the first stray setup and reused afterwards; the
    /// player path never uses it.
    /// </summary>
    private NekoFactory nekoFactory;

    /// <summary>
    /// 野良猫の見た目をセットする
    /// rarityがtrueなら通常猫、falseならレア猫としてNekoFactoryのデータから取る
    /// </summary>
    public void AnimatorUpdate(GameObject nekoObj, NekoData data, bool rarity)
    {
        if (nekoFactory == null)
        {
            nekoFactory = FindObjectOfType<NekoFactory>();
        }

        NekoAnimatorData animeData;
        // true selects the normal table and false the rare one, each keyed by data.nekoId.
        if (rarity)
        {
            animeData = nekoFactory.GetNormalNekoAnimeData(data.nekoId);
        }
        else
        {
            animeData = nekoFactory.GetRareNekoAnimeData(data.nekoId);
        }
        SetAnimeData(animeData);
    }

    /// <summary>
    /// プレイヤー猫の見た目をセットする
    /// </summary>
    public void PlayerNekoAnimatorUpdate(GameObject nekoObj, NekoData data)
    {
        SetAnimeData(NekoDataManager.instance.GetNekoAnimeData(data.nekoId));
    }

    private void SetAnimeData(NekoAnimatorData animeData)
    {
        GetComponent<SpriteRenderer>().sprite = animeData.spriteEnum;
        GetComponent<Animator>().runtimeAnimatorController = animeData.animatorControllerEnum;
    }
}
