/*
 * Each frame, once local data has loaded, shows the saved diamond count followed by "$".
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyPanel : MonoBehaviour
{
	public Text coinsLabel;

	void Update ()
	{
		if (CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded)
			coinsLabel.text = DataManager.Instance.persistentObject.diamonds.ToString() + "$";
	}
}
