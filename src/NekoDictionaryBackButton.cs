/*
 * Closes the dictionary view by destroying this button's own GameObject when pressed.
 */
using UnityEngine;

/// <summary>
/// ネコ図鑑で戻るボタン
/// </summary>
public class NekoDictionaryBackButton : BackButton {

    public override void PushButton()
    {
        Destroy(this.gameObject);
    }

}
