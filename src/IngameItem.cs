/*
 * Holds an inspector-assigned array of item GameObjects and defines no behaviour.
 */
using UnityEngine;

public class IngameItem : MonoBehaviour
{
    [SerializeField]private GameObject[] itemObj;
}
