/*
 * Holds a sprite and an animator controller as public references.
 */
using UnityEngine;

public class NekoAnimatorData : MonoBehaviour {

	public Sprite spriteEnum;

	public RuntimeAnimatorController animatorControllerEnum;
}
