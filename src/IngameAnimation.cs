/*
 * Deactivates its own GameObject whenever AnimationEnd is called.
 */
using UnityEngine;

public class IngameAnimation : MonoBehaviour
{
    public void AnimationEnd()
    {
        gameObject.SetActive(false);
    }
}
