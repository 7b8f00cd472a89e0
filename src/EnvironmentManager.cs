/*
 * Records the map objects' positions in Awake and puts each one back there on ResetMap, matched by
 * index.
 */
using UnityEngine;

public class EnvironmentManager : CustomUnitySingleton<EnvironmentManager>
{
	public Transform[] mapObjects;
	Vector3[] startPositions;

	void Awake()
	{
		startPositions = new Vector3[mapObjects.Length];
		for (int i = 0; i < mapObjects.Length; i++)
			startPositions[i] = mapObjects[i].position;
	}

	public void ResetMap()
	{
		for (int i = 0; i < mapObjects.Length; i++)
			mapObjects[i].position = startPositions[i];
	}
}
