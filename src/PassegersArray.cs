/*
 * Shows only the mood image at index and hides the others.
 */
using UnityEngine;

public class PassegersArray : MonoBehaviour
{
	public GameObject[] images;

	public void Show(int index)
	{
		Utils.SetActive(images, true, index);
	}
}
