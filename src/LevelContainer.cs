/*
 * Holds the career levels and the arcade level; currentLevel picks the career level at
 * DataManager's currentLevel, which must be in range.
 */
using UnityEngine;

public class LevelContainer : CustomUnitySingleton<LevelContainer>
{
	public LevelClass[] levels;
	public LevelClass arcadeLevel;

	internal LevelClass currentLevel
	{
		get { return levels[DataManager.Instance.currentLevel]; }
	}

	public void DeactivateAllLevels()
	{
		foreach (var level in levels)
			level.gameObject.SetActive(false);
		arcadeLevel.gameObject.SetActive(false);
	}
}
