/*
 * Sets animaend when AnimationEnd is called; nothing in this class resets it.
 */
using UnityEngine;

public class TutorialClearImage : MonoBehaviour {

    public bool animaend;
	
    public void AnimationEnd()
    {
        animaend = true;
    }
}
