/*
 * Runs one level's stops in order. initialize shows the level, clears every stop, focuses the
 * first stop and empties the player's bus; it needs the hud's player to carry BusControls. Update
 * advances when awardedSpot equals the current stop and the hud no longer reports boarded. After
 * the last stop, a career level is won and an arcade level restarts.
 */
using UnityEngine;

public class LevelClass : MonoBehaviour
{
	public BusStation[] busStations;
	public int weather;
	internal int currentSpotIndex;
	/// <summary>
	/// -1 means no stop has been awarded; a value equal to currentSpotIndex triggers Update's
	/// advance.
	/// </summary>
	internal int awardedSpot = -1;
	internal bool isParking;

	internal BusStation currentSpot
	{
		get { return busStations[currentSpotIndex]; }
	}

	GameHud game
	{
		get { return CustomUnitySingleton<GameHud>.Instance; }
	}

	public void initialize()
	{
		gameObject.SetActive(true);
		currentSpotIndex = 0;
		awardedSpot = -1;
		foreach (var station in busStations)
		{
			station.allAbourd = false;
			station.ResetPassengersPosition();
			station.focus.SetActive(false);
		}
		// Focus is turned off for every stop first, so only the first stop shows it.
		currentSpot.focus.SetActive(true);
		var bus = game.player.GetComponent<BusControls>();
		bus.boardedPassengers = 0;
		bus.ResetPassengersPosition();
	}

	public void DeactivateFocus()
	{
		currentSpot.focus.SetActive(false);
	}

	void Update()
	{
		// Once the awarded stop's doors have closed, the level goes on to the next stop.
		if (awardedSpot != currentSpotIndex || game.boarded)
			return;
		awardedSpot = -1;
		if (currentSpotIndex < busStations.Length - 1)
		{
			currentSpotIndex++;
			currentSpot.focus.SetActive(true);
		}
		else if (DataManager.Instance.currentGameType == GameType.Career)
			game.winGame();
		else
			initialize();
	}
}
