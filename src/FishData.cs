/*
 * Holds a serialized fish kind, exposed for reading and writing through fishId, and an animator
 * controller reference.
 */
using UnityEngine;

public class FishData : MonoBehaviour {

	//魚の種類
	public enum FishId{
		FISH_BLUE		= 0,
		FISH_RED		= 1,
		FISH_GOLD		= 2,
		FISH_ALL		= 3,
	}

	[SerializeField]
	private FishId _fishId;

	public FishId fishId
	{
		get {
			return _fishId;
		}

		set {
			_fishId = value;
		}
	}

	public RuntimeAnimatorController animatorControllerEnum;

}
