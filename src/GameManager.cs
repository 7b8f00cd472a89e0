/*
 * Reads Application.isMobilePlatform once, when the class is first initialised.
 */
using UnityEngine;

public class GameManager
{
	public static bool isMobilePlatform = Application.isMobilePlatform;
}
