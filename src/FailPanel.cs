/*
 * On each enable, shows the next-level object only when a rewarded video is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailPanel : MonoBehaviour
{

	public Text placeLabel;
	public GameObject nextLevel;

	private void OnEnable()
	{
		Utils.setVisible(nextLevel, PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo"));
	}
}
