/*
 * Keeps the session's choices and the saved progress in a PersistentObject, and decides which
 * career levels are open. Awake publishes Instance, so this component must have awoken before any
 * caller reads it.
 */
using System;
using UnityEngine;

public class DataManager : MonoBehaviour
{
	public static DataManager Instance;

	public PersistentObject persistentObject = new PersistentObject();
	public GameType currentGameType;
	public int currentPack;
	public int currentLevel;
	public int defaultScreen;

	void Awake()
	{
		Instance = this;
	}

	internal int levelsDone(int pack)
	{
		int done;
		// A pack with no entry counts as zero levels done.
		persistentObject.levelsDone.TryGetValue(pack, out done);
		return done;
	}

	public bool isLevelActive(int pack, int index)
	{
		// Open levels run up to the done count inclusive, within the levels built: with 1 done out
		// of 3, indices 0 and 1 are open.
		return index < CustomUnitySingleton<LevelContainer>.Instance.levels.Length && index <= levelsDone(pack);
	}

	public void levelComplete()
	{
		// Takes the maximum, so replaying an earlier level never lowers the count.
		persistentObject.levelsDone[currentPack] = Math.Max(levelsDone(currentPack), currentLevel + 1);
	}

	public void setNextLevel()
	{
		if (isLevelActive(currentPack, currentLevel + 1))
			currentLevel++;
	}

	public void buyNewCar(int car)
	{
		persistentObject.boughtCars[car] = true;
	}

	public void buyNewColor(int car, int color)
	{
		persistentObject.carColor[car, color] = true;
		persistentObject.currentColor[car] = color;
	}

	public void resetProgress()
	{
		persistentObject = new PersistentObject();
		currentLevel = 0;
	}
}
