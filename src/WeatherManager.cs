/*
 * Shows only the weather object at the current career level's weather index.
 */
using UnityEngine;

public class WeatherManager : CustomUnitySingleton<WeatherManager>
{
	public GameObject[] weathers;

	public void CarrerWeather()
	{
		Utils.SetActive(weathers, true, CustomUnitySingleton<LevelContainer>.Instance.currentLevel.weather);
	}
}
