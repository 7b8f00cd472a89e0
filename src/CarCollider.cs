/*
 * Holds two flags, isStationAwarded and isBusStation, which both start false.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour
{
	internal bool isStationAwarded;
	internal bool isBusStation;
}
