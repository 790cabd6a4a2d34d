/*
 * Holds one Inspector-set integer, OpeningNekoNum, on an obstacle object.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [SerializeField]
    public int OpeningNekoNum;
}
