/*
 * Writes GameManager.instance.userID into this object's Text each time the object is enabled, so
 * it refreshes whenever it reappears.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユーザーIDを表示するクラス
/// </summary>
public class UserIDText : MonoBehaviour
{
    
    //初期化
    void Awake()
    {
        Text text = GetComponent<Text>();

    }

    /// <summary>
    /// シーンが変わるたびに表示
    /// </summary>
    void OnEnable()
    {
        Text text = GetComponent<Text>();
        text.text = string.Empty + GameManager.instance.userID;
    }
}
