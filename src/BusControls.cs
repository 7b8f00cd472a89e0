/*
 * Bus state: its doors, its capacity, a lights object that ToggleLights flips, and a passengers
 * transform that is moved back to seatsPosition.
 */
using UnityEngine;

public class BusControls : MonoBehaviour
{
	public BusDoor[] doors;
	public int capacity;
	public GameObject lights;
	public Transform passengers;
	public Vector3 seatsPosition;
	internal int boardedPassengers;

	public void ResetPassengersPosition()
	{
		passengers.position = seatsPosition;
	}

	public void ToggleLights()
	{
		lights.SetActive(!lights.activeSelf);
	}
}
