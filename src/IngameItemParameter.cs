/*
 * Tags an object with a READYBUTTOM.ITEMID chosen in the inspector.
 */
using UnityEngine;

public class IngameItemParameter : MonoBehaviour {
    public READYBUTTOM.ITEMID id;
}
