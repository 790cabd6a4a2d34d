/*
 * Hides the assigned object and plays the decision sound when pressed.
 */
using UnityEngine;

public class Overlooking : MonoBehaviour
{
    [SerializeField]
    public GameObject obj;

    public void PushButton()
    {
        obj.SetActive(false);
        AudioManager.instance.PlaySE("01_decision", false);
    }
}
