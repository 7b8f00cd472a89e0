/*
 * Setting index replaces the image's sprite with that entry of sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageArray : MonoBehaviour
{
	public Image image;
	public Sprite[] sprites;

	public int index
	{
		set { image.sprite = sprites[value]; }
	}
}
