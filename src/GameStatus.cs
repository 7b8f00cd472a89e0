/*
 * Tracks the money earned in the current level and shows it on the HUD each LateUpdate.
 * TextObjects groups the text fields and the passenger mood. UpdateMoney adds amounts and ends a
 * losing Career level, and ResetConsole zeroes money and restores the happy mood.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TextObjects
{
	public Text currency;
	public Text statusReward;
	public Text passengersText;
	public Sprite[] radioSprites;
	public enum PassengerMood { happy = 0, neutral = 1, mad = 2 };
	public PassengerMood currentMood;
	public PassegersArray passengersImage;
	public int passengerNo { get; set;}
}
public class GameStatus : MonoBehaviour
{
	internal int currentLevelMoney;
	public TextObjects textObjects = new TextObjects();
	public Button radioButton;
	GameHud game
	{
		get { return CustomUnitySingleton<GameHud>.Instance; }
	}

	public void Start()
	{
		Utils.SetActive(textObjects.statusReward, false);
	}

	private void LateUpdate()
	{
		textObjects.currency.text = currentLevelMoney.ToString() + " $";
	}
	
	public void UpdateMoney(int amount)
	{
		currentLevelMoney += amount;

		// At -350, a -50 change reaches -400 and abandons the level; in Arcade money can drop
		// lower without ending anything.
		if(currentLevelMoney <= -400 && DataManager.Instance.currentGameType == GameType.Career)
		{
			game.clickAbandonLevel();
		}
	}

	public void ResetConsole()
	{
		currentLevelMoney = 0;
		textObjects.currentMood = TextObjects.PassengerMood.happy;
		textObjects.passengersImage.Show(0);
	}
}
