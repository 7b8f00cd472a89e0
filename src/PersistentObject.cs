/*
 * One player's progress: diamonds, current car, which of the nine cars are bought, which of five
 * colours each car owns, and session flags.
 */
using System.Collections.Generic;

public class PersistentObject
{
	public int diamonds;
	public int currentCar;
	public bool[] boughtCars = { true, false, false, false, false, false, false, false, false };
	public bool[,] carColor = new bool[9, 5];
	public int[] currentColor = new int[9];
	public int lockedCars;
	public bool showCompleteTutorial;
	public bool isFirstSession = true;
	/// <summary>
	/// The number of levels completed in each pack.
	/// </summary>
	public Dictionary<int, int> levelsDone = new Dictionary<int, int>();

	public PersistentObject()
	{
		// Every car owns its first colour from the start, which matches currentColor defaulting to
		// 0.
		for (int car = 0; car < 9; car++)
			carColor[car, 0] = true;
	}
}
