/*
 * Present-list buttons that ask the scene's PresentMenuPanel to open the claim-all board or a
 * single-claim board for this row.
 */
using UnityEngine;

public class GetPresentButton : MonoBehaviour {

	public void AllGetButton()
    {
        PresentMenuPanel present = FindObjectOfType<PresentMenuPanel>();
        present.CreateAllGetBoard();
    }

    public void PushGetButton()
    {

        PresentMenuPanel present = FindObjectOfType<PresentMenuPanel>();
        present.CreateOneGetBoard(SetPresentObject());
        AudioManager.instance.PlaySE("01_decision");
    }

    public PresentObject SetPresentObject()
    {
        // Searches this object and its parents, so the nearest PresentObject ancestor is returned.
        PresentObject obj = GetComponentInParent<PresentObject>();

        return obj;
    }
}
