/*
 * Closes a UI panel: it plays the decision sound, turns off raycasts on the parent's Image when no
 * other child of the parent is still active, and then destroys the panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class BackButton : MonoBehaviour
{
    [SerializeField]
    public GameObject panel;

    public virtual void PushButton()
    {
        AudioManager.instance.PlaySE("01_decision", false);
        GameObject parent = panel.transform.parent.gameObject;
        bool flag = false;

        // The panel itself is skipped, so only its siblings decide whether the parent keeps
        // blocking raycasts.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            if (parent.transform.GetChild(i).gameObject == panel)
            {
                continue;
            }

            if (parent.transform.GetChild(i).gameObject.activeSelf)
            {
                flag = true;
            }
        }

        if (!flag)
        {
            parent.transform.GetComponent<Image>().raycastTarget = false;
        }
       
        Destroy(panel);
    }

    
}
