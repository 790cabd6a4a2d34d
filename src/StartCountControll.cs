using UnityEngine;

/// <summary>
/// 3、2、1、スタートのカウントダウンを始めて、終わりを知らせる
/// ロゴは最初のロゴから順にCountLogoが次のロゴを出す
/// </summary>
public class StartCountControll : MonoBehaviour
{
    //最初のロゴ(3)
    [SerializeField] private GameObject firstLogo;

    //カウント中か
    public bool IsCount { get; private set; }

    /// <summary>
    /// カウントダウン開始
    /// </summary>
    public void CountStart()
    {
        IsCount = true;
        firstLogo.SetActive(true);
        firstLogo.GetComponent<Animator>().PlayInFixedTime(0);
    }

    /// <summary>
    /// 最後のロゴから呼ばれる
    /// </summary>
    public void FinishCount()
    {
        IsCount = false;
    }
}
