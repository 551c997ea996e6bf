using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests
{
	const string Next = "tap 530 870";

	// What the first row of the level select draws for its first n stages (the style's picture).
	static string[] Stages(int n) => EngineHost.Draws.Where(d => (int)d.Rect.y == 386).Take(n).Select(d => d.Texture).ToArray();

	static string Picture() => EngineHost.Draws.Last(d => (int)d.Rect.x == 86 && (int)d.Rect.y == 300).Texture;

	static void Slides(int taps)
	{
		for (int i = 0; i < taps; i++) Game.Run(Next, "wait 70");
	}

	// Job 1: a first start's Story button plays chapter 1 picture by picture, then opens the level select with stage 1 open.
	[Fact]
	public void FirstStoryEndsOnLevelSelect()
	{
		Game.Start("Main");
		Game.Run("wait 10", "tap 320 333", "type Reader", "tap 440 765", "wait 10", "tap 320 480", "tap 320 340", "wait 2");
		Assert.Equal("Scenario", EngineHost.SceneName);
		Assert.Equal("1-1", Picture());
		Slides(6);
		Assert.Equal("2-8", Picture());
		Game.Run(Next, "wait 2");
		Assert.Equal("SelectLv", EngineHost.SceneName);
		Assert.Equal(new[] { "Go!!", "Lock" }, Stages(2));
	}

	// Job 2: saved states as the run writes them; a locked stage does nothing, an open one loads its settings, then plays.
	[Fact]
	public void LevelSelectPlaysAnOpenStage()
	{
		Game.Start("Main");
		PlayerPrefs.SetInt("State1", 2);
		PlayerPrefs.SetInt("State2", 3);
		PlayerPrefs.SetInt("State3", 0);
		Game.Start("SelectLv", keepPrefs: true);
		Assert.Equal(new[] { "Gold", "Silver", "Go!!", "Lock" }, Stages(4));
		Game.Run("tap 318 425");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayStage"));
		Game.Run("tap 227 425");
		Assert.Equal(new object[] { 3, 8.1f, 17, 27 }, new object[] { PlayerPrefs.GetInt("PlayStage"), PlayerPrefs.GetFloat("GameSpeed"), PlayerPrefs.GetInt("GoldTime"), PlayerPrefs.GetInt("SilverTime") });
		Assert.Equal("SelectLv", EngineHost.SceneName);
		Game.Run("tap 227 425");
		Assert.Equal("PlayGame", EngineHost.SceneName);
	}

	// Chapter 3 ends on the level select's page of stage 68, open and loaded, so one tap plays it; the arrows page through all 107 stages.
	[Fact]
	public void LevelSelectPagesThroughAllStages()
	{
		Game.Start("Main");
		foreach ((string key, int value) in new[] { ("State1", 2), ("State2", 3), ("State49", 2), ("State68", 0), ("PlayStage", 68), ("Scenario", 3) })
			PlayerPrefs.SetInt(key, value);
		Game.Start("Scenario", keepPrefs: true);
		Slides(5);
		Game.Run(Next, "wait 2");
		Assert.Equal("SelectLv", EngineHost.SceneName);
		Assert.Equal("Go!!", EngineHost.Draws.Single(d => d.Rect == new Rect(366, 550, 87, 78)).Texture);
		Game.Run("tap 410 589");
		Assert.Equal("PlayGame", EngineHost.SceneName);
		Assert.Equal(68, PlayerPrefs.GetInt("PlayStage"));

		Game.Start("SelectLv", keepPrefs: true);
		Game.Run("tap 565 341", "wait 1");
		Assert.Equal(2, EngineHost.Draws.Count(d => (int)d.Rect.y == 468));   // stages 106 and 107
		Assert.DoesNotContain(EngineHost.Draws, d => d.Texture == "ArrowRight");
		Game.Run("tap 445 341", "tap 445 341", "wait 1");
		Assert.Equal(new[] { "Gold", "Silver" }, Stages(2));
		Assert.DoesNotContain(EngineHost.Draws, d => d.Texture == "ArrowLeft");
		Game.Run("tap 592 917");
		Assert.Equal(49, PlayerPrefs.GetInt("PlayStage"));
	}

	// A tap during a slide is ignored; chapter 4 ends on Main after its seventh picture, and the title button also leads there.
	[Fact]
	public void ChapterFourAndTitleGoToMain()
	{
		Game.Start("Main");
		PlayerPrefs.SetInt("Scenario", 4);
		Game.Start("Scenario", keepPrefs: true);
		Game.Run(Next, "wait 10", Next, "wait 70");
		Assert.Equal("4-2", Picture());
		Slides(5);
		Assert.Equal("4-7", Picture());
		Game.Run(Next, "wait 2");
		Assert.Equal("Main", EngineHost.SceneName);
		Game.Start("SelectLv", keepPrefs: true);
		Game.Run("tap 90 341");
		Assert.Equal("Main", EngineHost.SceneName);
	}
}
