/*
 * Checks scene-wide behaviour: traffic cars switched by distance, a rating prompt saved in
 * PlayerPrefs, and objects that remove themselves.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class SceneTests
{
	[Fact]
	public void FarTrafficIsSwitchedOffAndBackOn()
	{
		var scene = Start();
		Assert.True(Shown(scene.traffic[0].gameObject));
		Assert.False(Shown(scene.traffic[1].gameObject));
		scene.traffic[1].position = new Vector3(0, 80, 0);
		// A frame after moving the car to y 80, it is active again.
		scene.Run("wait 0");
		Assert.True(Shown(scene.traffic[1].gameObject));
	}

	[Fact]
	public void TheRatingPromptShowsOnTheSecondStartOnly()
	{
		// The temporary file is deleted so the first Start finds no saved settings.
		PlayerPrefs.path = Path.GetTempFileName();
		File.Delete(PlayerPrefs.path);
		Assert.DoesNotContain("Rate me", Log(() => Start()));
		Assert.Contains("Rate me", Log(() => Start()));
		Assert.DoesNotContain("Rate me", Log(() => Start()));

		var second = new GameObject("Second copy");
		second.AddComponent<RateMeHandlerHandler>();
		// A Unity object converts to false once destroyed, so the second handler removed its own
		// object.
		Assert.False(second);
		// The surviving instance shows the prompt on the second level call but not the first.
		Assert.DoesNotContain("Rate me", Log(RateMeHandlerHandler.instance.ShowLevel));
		Assert.Contains("Rate me", Log(RateMeHandlerHandler.instance.ShowLevel));
	}

	[Fact]
	public void TestAdRemovesItselfOnLoad()
	{
		Start();
		Assert.Null(Object.FindObjectOfType<TestAd>());
	}
}
