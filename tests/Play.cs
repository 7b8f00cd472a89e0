/*
 * Holds the helpers each test uses: building a scene and running commands, capturing console
 * output and checking whether objects are active. Parallel tests are disabled because the
 * singletons, the PlayerPrefs path and Console.Out are shared by all tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene and runs its commands, as a player would.</summary>
public static class Play
{
	static Play()
	{
		// Settings go to a new temporary file rather than to any saved player data.
		PlayerPrefs.path = Path.GetTempFileName();
	}

	public static Scene Start(params string[] commands)
	{
		var scene = Scene.Build();
		foreach (var command in commands)
			scene.Run(command);
		return scene;
	}

	public static string Log(Action action)
	{
		var output = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		// The original writer is put back even if the action throws.
		try { action(); } finally { Console.SetOut(output); }
		return log.ToString();
	}

	/// <summary>
	/// activeInHierarchy is true only when the object and all its parents are active.
	/// </summary>
	public static bool Shown(GameObject item) { return item.activeInHierarchy; }
	public static DataManager Data { get { return DataManager.Instance; } }
	public static BusControls Bus(this Scene scene) { return scene.hud.player.GetComponent<BusControls>(); }

	/// <summary>Serves the current stop: board, then close the doors.</summary>
	public static void ServeStop(this Scene scene)
	{
		// The first Board boards passengers and the second closes the doors and moves on to the
		// next stop.
		scene.Run("arrive");
		scene.Run("click Board");
		scene.Run("click Board");
		scene.Run("leave");
	}
}
