/*
 * One stop: its time, boarding and leaving counts, and a focus object. ResetPassengersPosition
 * shows the waiting object only while allAbourd is false.
 */
using System;
using UnityEngine;

public class BusStation : MonoBehaviour
{
	public float time;
	public Passengers passengers;
	public GameObject focus;
	public GameObject waitingPassengers;
	internal bool allAbourd;

	public void ResetPassengersPosition()
	{
		waitingPassengers.SetActive(!allAbourd);
	}

	[Serializable]
	public class Passengers
	{
		public int boardingPassengers;
		public int leavingPassengers;
	}
}
