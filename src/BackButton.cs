using UnityEngine;

/// <summary>
/// 戻るボタンの基底クラス
/// </summary>
public class BackButton : MonoBehaviour {

    /// <summary>
    /// Does nothing by default; subclasses override it with their own back action.
    /// </summary>
    public virtual void PushButton()
    {
    }

}
