using UnityEngine;

/// <summary>
/// 移動入力用のスティック
/// </summary>
public class JoyPad : MonoBehaviour
{
}
