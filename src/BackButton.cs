using UnityEngine;

/// <summary>
/// 戻るボタンの基底クラス
/// </summary>
public partial class BackButton : MonoBehaviour {

}
