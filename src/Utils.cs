using UnityEngine;

public static class Utils
{
	public static void setVisible(this GameObject item, bool value)
	{
		item.SetActive(value);
	}

	public static void SetActive(this Component item, bool value)
	{
		item.gameObject.SetActive(value);
	}

	/// <summary>
	/// The item at index gets value and every other item its opposite.
	/// </summary>
	public static void SetActive(GameObject[] items, bool value, int index)
	{
		for (int i = 0; i < items.Length; i++)
			items[i].SetActive(i == index ? value : !value);
	}

	/// <summary>
	/// Shows or hides a panel; there is no renderer to animate it.
	/// </summary>
	public static void playTween(this GameObject panel, bool show)
	{
		panel.setVisible(show);
	}
}
