/*
 * Plays career and arcade levels through the Play helpers and checks the HUD's state, clock, level
 * money, passenger counts and end panels. Time passes with "wait" commands, and stops are served
 * by arriving, boarding twice and leaving. Console output is captured to check logged events such
 * as LevelWin, LevelAbandon, the rating prompt and ads.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;
using State = GameHud.ParkingState;

public class LevelTests
{
	/// <summary>
	/// Opens career level 1 and starts it, skipping the tutorial, then runs any extra commands in
	/// order.
	/// </summary>
	static Scene Career(params string[] commands)
	{
		var scene = Start("click Career", "click Level1", "click Play", "click Start");
		foreach (var command in commands)
			scene.Run(command);
		return scene;
	}

	[Fact]
	public void TheTutorialComesFirstThenTheLevelStarts()
	{
		var scene = Start("click Career", "click Level1", "click Play");
		var hud = scene.hud;
		Assert.True(Shown(hud.tutorialPanel));
		// On the first play the tutorial holds the HUD in Init until Start is clicked.
		Assert.Equal(State.Init, hud.currentState);
		scene.Run("click Start");
		Assert.Equal(State.Game, hud.currentState);
		Assert.True(Data.persistentObject.showCompleteTutorial);
		Assert.Same(scene.buses[0], hud.player);
		Assert.Same(scene.buses[0].transform, hud.cameraCycles.cameraController.target);
		Assert.False(Shown(hud.boardButton.gameObject));
		Assert.Equal(0, hud.currentLevel.currentSpotIndex);
		Assert.Equal(0, hud.gameStatus.currentLevelMoney);
		// On returning to the same level, Play goes straight to Game with no tutorial.
		scene.Run("click Pause");
		scene.Run("click Menu");
		scene.Run("click Career");
		scene.Run("click Level1");
		scene.Run("click Play");
		Assert.False(Shown(hud.tutorialPanel));
		Assert.Equal(State.Game, hud.currentState);
	}

	[Fact]
	public void TheCareerClockCountsDownEachStopAndRunsOutOnce()
	{
		var scene = Career("wait 1.5");
		// After 1.5 seconds the label reads 00:58, so fractions of a second are dropped from the
		// display.
		Assert.Equal("00:58", scene.hud.timeLabel.text);
		scene.Run("wait 60");
		Assert.Equal("00:00", scene.hud.timeLabel.text);
		// Running out of time costs 50, leaving the money at -50.
		Assert.Equal(-50, scene.hud.gameStatus.currentLevelMoney);
		// Three more seconds hide the reward text without charging the 50 again.
		scene.Run("wait 3");
		Assert.False(Shown(scene.hud.gameStatus.textObjects.statusReward.gameObject));
		Assert.Equal(-50, scene.hud.gameStatus.currentLevelMoney);
	}

	[Fact]
	public void ArcadeEndsOnceAfterThreeMinutes()
	{
		// The 181 seconds before Start and while paused do not count, so 179.5 seconds of play
		// have not yet reached the three-minute end.
		var scene = Start("click Arcade", "click Play", "wait 181", "click Start", "click Pause", "wait 181", "click Resume", "wait 179.5");
		Assert.False(Shown(scene.hud.arcadePanel));
		scene.Run("wait 1");
		Assert.True(Shown(scene.hud.arcadePanel));
		Assert.Equal(State.End, scene.hud.currentState);
		// Hiding the panel and waiting on shows that the end fires once, not on every frame.
		scene.hud.arcadePanel.SetActive(false);
		scene.Run("wait 1");
		Assert.False(Shown(scene.hud.arcadePanel));
	}

	[Fact]
	public void PauseStopsTheClock()
	{
		var scene = Career("click Pause", "wait 5");
		Assert.Equal(State.Pause, scene.hud.currentState);
		// Five paused seconds leave levelTime near 0.
		Assert.InRange(scene.hud.levelTime, 0, 0.1f);
		scene.Run("click Resume");
		Assert.Equal(State.Game, scene.hud.currentState);
	}

	[Fact]
	public void ServingEveryStopWinsTheLevel()
	{
		var scene = Career("arrive");
		var hud = scene.hud;
		var level = hud.currentLevel;
		Assert.True(Shown(hud.boardButton.gameObject));
		// The first Board boards 5 passengers, marks station 0 as all aboard, opens door 1 and
		// hides the controls.
		scene.Run("click Board");
		Assert.Equal(5, scene.Bus().boardedPassengers);
		Assert.True(level.busStations[0].allAbourd);
		Assert.True(scene.Bus().doors[1].isOpen);
		Assert.False(GameController.Instance.showControls);
		// The second Board brings back the controls, closes door 0, moves to spot 1 and resets
		// levelTime.
		scene.Run("click Board");
		Assert.True(GameController.Instance.showControls);
		Assert.False(scene.Bus().doors[0].isOpen);
		Assert.Equal(1, level.currentSpotIndex);
		Assert.InRange(hud.levelTime, 0, 0.1f);
		scene.Run("leave");

		// The next stops bring 6 and then 7 passengers, with money 0 and then 300; the last stop
		// empties the bus and wins with 3 stars.
		scene.ServeStop();
		Assert.Equal(6, scene.Bus().boardedPassengers);
		Assert.Equal(0, hud.gameStatus.currentLevelMoney);
		scene.ServeStop();
		Assert.Equal(7, scene.Bus().boardedPassengers);
		Assert.Equal(300, hud.gameStatus.currentLevelMoney);
		var log = Log(scene.ServeStop);
		Assert.Equal(0, scene.Bus().boardedPassengers);
		Assert.Contains("LevelWin stars=3", log);
		Assert.True(Shown(hud.completePanel));
		Assert.True(Data.isLevelActive(0, 1));
	}

	[Fact]
	public void LightsAndCrashesChangeTheLevelMoney()
	{
		// A green light adds 100 and a crash takes 50, so 100 becomes 50.
		var scene = Career("light green");
		Assert.Equal("Green light +100 $", scene.hud.gameStatus.textObjects.statusReward.text);
		scene.Run("crash");
		Assert.Equal(50, scene.hud.gameStatus.currentLevelMoney);
		// Two red lights leave the level running; the third abandons it and opens the fail panel.
		Assert.DoesNotContain("LevelAbandon", Log(() => scene.Run("light red")) + Log(() => scene.Run("light red")));
		Assert.Contains("LevelAbandon", Log(() => scene.Run("light red")));
		Assert.True(Shown(scene.hud.failPanel));

		// In arcade the same lights and crash give the same money, and the reward text hides
		// within 2 seconds.
		scene = Start("click Arcade", "click Play", "click Start", "light green", "crash");
		Assert.Equal(50, scene.hud.gameStatus.currentLevelMoney);
		scene.Run("wait 2");
		Assert.False(Shown(scene.hud.gameStatus.textObjects.statusReward.gameObject));
	}

	[Fact]
	public void EndPanelsLeadOn()
	{
		var scene = Career("arrive");
		for (int stop = 0; stop < 4; stop++)
			scene.ServeStop();
		// Winning level 0 and clicking Next adds 5000 diamonds, moves to level 1 with no rating
		// prompt and returns to Game.
		var log = Log(() => scene.Run("click Next"));
		Assert.Equal(5000, Data.persistentObject.diamonds);
		Assert.Equal(1, Data.currentLevel);
		Assert.DoesNotContain("Rate me", log);
		Assert.Same(scene.hud.currentLevel, LevelContainer.Instance.levels[1]);
		Assert.Equal(State.Game, scene.hud.currentState);

		// A second win and Next shows the rating prompt, while Restart keeps level 2.
		scene.hud.winGame();
		Assert.Contains("Rate me", Log(() => scene.Run("click Next")));
		Assert.Equal(2, Data.currentLevel);
		scene.hud.winGame();
		scene.Run("click Restart");
		Assert.Equal(2, Data.currentLevel);
		Assert.Equal(State.Game, scene.hud.currentState);

		// Leaving by Levels puts this traffic car back from z 10 to z 50.
		scene.traffic[0].position = new Vector3(0, 0, 10);
		scene.Run("click Pause");
		scene.Run("click Levels");
		Assert.True(Shown(scene.mainMenu));
		Assert.False(Shown(scene.gameContainer) || LevelContainer.Instance.levels[2].gameObject.activeSelf);
		Assert.Equal(50, scene.traffic[0].position.z);

		scene.Run("click Arcade");
		scene.Run("click Play");
		scene.hud.winArcade();
		scene.Run("click Garage");
		Assert.True(Shown(scene.garage.menuPanel));
		scene.Run("click Play");
		scene.hud.clickAbandonLevel();
		// Going to the menu after abandoning logs an interstitial ad.
		Assert.Contains("Interstitial", Log(() => scene.Run("click Menu")));
		Assert.True(Shown(scene.mainMenu));
		// Reset sets diamonds and level back to 0.
		scene.Run("click Reset");
		Assert.Equal(0, Data.persistentObject.diamonds);
		Assert.Equal(0, Data.currentLevel);
	}

	[Fact]
	public void ARewardedVideoContinuesAFailedLevel()
	{
		var scene = Career("crash");
		scene.hud.clickAbandonLevel();
		// Continue after a crash resumes the game with money back at 0 and the fail panel hidden.
		scene.Run("click Continue");
		Assert.Equal(State.Game, scene.hud.currentState);
		Assert.False(Shown(scene.hud.failPanel));
		Assert.Equal(0, scene.hud.gameStatus.currentLevelMoney);

		scene.hud.clickAbandonLevel();
		Assert.False(Shown(scene.hud.failPanel.GetComponent<FailPanel>().nextLevel));
		// Without a preloaded video, continuing from the loss ends the level.
		scene.hud.clickContinueFromLose();
		Assert.Equal(State.End, scene.hud.currentState);

		HeyzapHandler.Instance.PreloadRewardedVideoAd();
		// With a video preloaded, one continue logs exactly one LevelContinueWithAds.
		Assert.Single(Regex.Matches(Log(scene.hud.clickContinueFromLose), "LevelContinueWithAds"));
		scene.hud.clickAbandonLevel();
		// Preloading and showing a video does not bring back an ended level.
		HeyzapHandler.Instance.PreloadRewardedVideoAd();
		HeyzapHandler.Instance.ShowRewardedVideoAds();
		Assert.Equal(State.End, scene.hud.currentState);
	}

	[Fact]
	public void TheLightsButtonSwitchesTheBusLights()
	{
		var scene = Career("click Lights");
		Assert.True(Shown(scene.Bus().lights));
		scene.Run("click Lights");
		Assert.False(Shown(scene.Bus().lights));
	}
}
