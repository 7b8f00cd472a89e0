/*
 * Cycles a car's colour objects with wraparound (five colours go back from 0 to 4) and shows only
 * the selected one.
 */
using UnityEngine;

public class CarProperties : MonoBehaviour
{
	public GameObject[] colors;
	internal int index;

	public void NextColor()
	{
		index = (index + 1) % colors.Length;
		Utils.SetActive(colors, true, index);
	}

	public void PreviousColor()
	{
		index = (index + colors.Length - 1) % colors.Length;
		Utils.SetActive(colors, true, index);
	}
}
