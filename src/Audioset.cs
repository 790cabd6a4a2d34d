/*
 * Turns an integer from a UI event into a sound effect: 0 plays decision, 1 plays cancel, and any
 * other value plays nothing.
 */
using UnityEngine;

public class Audioset : MonoBehaviour {

	/// <summary>
	/// 効果音の設定
	/// </summary>
	public void PlaySe(int se)
	{
		switch (se) 
		{
		case 0:
			AudioManager.instance.PlaySE ("01_decision");
			break;
		case 1:
			AudioManager.instance.PlaySE ("03_cancell");
			break;
		}
	}
}
