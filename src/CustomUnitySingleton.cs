/*
 * Finds the first active T in the scene and caches it; a null or destroyed cache triggers a new
 * search.
 */
using UnityEngine;

public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
				instance = FindObjectOfType<T>();
			return instance;
		}
	}

	protected virtual void Start()
	{
	}
}
