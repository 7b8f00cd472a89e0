/*
 * Shows money notices on the hud's reward label. SetNotification fixes the signed amount and text;
 * ShowNotification runs an optional setter, applies the amount to the money display, shows the
 * label and starts the timer; Update hides the label once notificationDuration has passed. The
 * GameHud must sit on the same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NotificationHandler : MonoBehaviour
{
	int amount;
	float shownTime;

	GameHud game
	{
		get { return GetComponent<GameHud>(); }
	}

	Text label
	{
		get { return game.gameStatus.textObjects.statusReward; }
	}

	public void SetNotification(bool reward, int amount, string text)
	{
		// Penalties are stored negated: with redLCP 150, a red light stores -150 and the label
		// reads Red light -150 $.
		this.amount = reward ? amount : -amount;
		label.text = text + " " + (reward ? "+" : "-") + amount + " $";
	}

	public void ShowNotification(Action set = null)
	{
		if (set != null)
			set();
		game.gameStatus.UpdateMoney(amount);
		Utils.SetActive(label, true);
		game.isNotificationShown = true;
		// Showing a notice again restarts the timer from zero.
		shownTime = 0;
	}

	public void StationNotification()
	{
		SetNotification(true, DataManager.Instance.currentGameType == GameType.Career ? game.careerSR : game.arcadeSR, "Station");
	}

	public void LightsNotification(TrafficSystemTrafficLight light)
	{
		if (light.status == TrafficSystemTrafficLight.Status.Red)
			SetNotification(false, game.redLCP, "Red light");
		else
			SetNotification(true, DataManager.Instance.currentGameType == GameType.Career ? game.greenLCR : game.greenLAR, "Green light");
	}

	void Update()
	{
		if (!game.isNotificationShown)
			return;
		shownTime += Time.deltaTime;
		if (shownTime >= game.notificationDuration)
		{
			game.isNotificationShown = false;
			Utils.SetActive(label, false);
		}
	}
}
