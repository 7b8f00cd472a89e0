using System;
using UnityEngine;

public class PassengerManagement : MonoBehaviour
{
	/// <summary>
	/// There is no animation to wait for, so the passengers are on or off at once.
	/// </summary>
	public void PassengerAnimation(bool entering, Action done)
	{
		done();
	}
}
