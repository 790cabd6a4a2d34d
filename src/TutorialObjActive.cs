/*
 * Holds inspector-set lists of objects to hide, objects to show and buttons to disable, which the
 * tutorial scripts switch when a stage begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialObjActive : MonoBehaviour {

    [SerializeField]
    GameObject[] OffObj;
    [SerializeField]
    GameObject[] OnObj;

    [SerializeField]
    Button[] Offbutton;

    public void Off() {

        foreach(GameObject obj in OffObj)
        {
            if(obj.activeSelf == true)
            {
                obj.SetActive(false);
            }
        }
    }

    public void On()
    {
        foreach (GameObject obj in OnObj)
        {
            if (obj.activeSelf == false)
            {
                obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only disables; the callers then re-enable the single button they want for the stage.
    /// </summary>
    public void buttonoff()
    {
        foreach(Button btn in Offbutton)
        {
            btn.interactable = false;
        }
    }
}
