/*
 * In Awake, parses the LocalData text resource as JSON into nested settings holding each skin's
 * diamond price, then marks the data as loaded.
 */
using System;
using UnityEngine;

public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager>
{
	internal bool isDataLoaded;
	internal LocalData localData;

	void Awake()
	{
		// If loading or parsing throws, isDataLoaded stays false.
		localData = JsonUtility.FromJson<LocalData>(Resources.Load<TextAsset>("LocalData").text);
		isDataLoaded = true;
	}

	[Serializable]
	public class LocalData
	{
		public LocalItemsSettings localItemsSettings;
	}

	[Serializable]
	public class LocalItemsSettings
	{
		public CarSkinPrice[] carSkinsPrices;
	}

	[Serializable]
	public class CarSkinPrice
	{
		public int priceDiamonds;
	}
}
