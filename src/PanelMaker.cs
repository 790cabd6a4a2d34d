/*
 * Spawns panels as children of this object and reports whether any child is still active.
 * CreatePanel turns on this object's Image raycast target so touches behind the panel are blocked.
 * PushBackButton works on the last child, which is the newest panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パネルを子として生成し、開いているパネルを管理するクラス
/// </summary>
public class PanelMaker : MonoBehaviour
{
    /// <summary>
    /// パネルを生成する
    /// </summary>
    public GameObject CreatePanel(GameObject prefab, Vector2 pos)
    {
        GameObject panel = Instantiate(prefab);
        panel.transform.SetParent(transform, false);
        panel.transform.localPosition = pos;

        //パネルの後ろをタッチできないようにする(BackButtonで戻す)
        GetComponent<Image>().raycastTarget = true;
        return panel;
    }

    /// <summary>
    /// パネルが開いているかどうか
    /// </summary>
    public bool CheckPanel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 一番新しいパネルの戻るボタンを押す
    /// </summary>
    public void PushBackButton()
    {
        // Call this only while a panel is open, and the newest panel must contain a BackButton
        // somewhere in its children.
        GameObject panel = transform.GetChild(transform.childCount - 1).gameObject;
        panel.GetComponentInChildren<BackButton>().PushButton();
    }
}
