/*
 * Flips whether the controls panel shows and then runs an optional callback; showControls starts
 * true.
 */
using System;
using UnityEngine;

public class GameController : CustomUnitySingleton<GameController>
{
	public GameObject controls;
	public bool showControls = true;

	public void ToggleControls(Action then = null)
	{
		showControls = !showControls;
		controls.SetActive(showControls);
		if (then != null)
			then();
	}
}
