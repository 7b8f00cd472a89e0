/*
 * Doors open or close at once: the flag is set, and then the optional callback runs.
 */
using System;
using UnityEngine;

public class BusDoor : MonoBehaviour
{
	internal bool isOpen;

	public void OpenDoors(Action opened = null)
	{
		isOpen = true;
		if (opened != null)
			opened();
	}

	public void CloseDoors(Action closed = null)
	{
		isOpen = false;
		if (closed != null)
			closed();
	}
}
