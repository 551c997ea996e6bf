using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The run (PlayGame): stage runs from the prefs the stage select leaves, endless runs from ItemReady.
public class RunTests
{
	static Transform Fox => GameObject.Find("fox").transform;
	static scRunFox Run => Fox.GetComponent<scRunFox>();

	// A first start (Main seeds the stage states), the stage select reading stage n, then the run.
	static void StartStage(int stage, params (string, int)[] prefs)
	{
		Game.Start("Main");
		PlayerPrefs.SetInt("PlayStage", stage);
		foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
		Game.Start("SelectLevel", keepPrefs: true);
		Game.Start("PlayGame", keepPrefs: true);
	}

	// Runs on until the fox reaches z, then holds the jump button; a red coin touched on the way adds its change of the countdown to red.
	static void JumpAt(float z, int hold = 15, List<float> red = null)
	{
		while (Fox.position.z < z && !Run.isEnd) Frame(red);
		Game.Run("down 550 880");
		for (int i = 0; i < hold; i++) Frame(red);
		Game.Run("up");
	}

	static void Frame(List<float> red)
	{
		scGetBox coin = GameObject.Find("CoinR(Clone)")?.GetComponent<scGetBox>();
		bool hit = coin == null || coin.Hit;
		float start = Run.StartTime;
		Game.Run("wait 1");
		if (!hit && coin.Hit) red?.Add(Run.StartTime - start);
	}

	// Main has set Endless on the way to ItemReady; gold to buy items with, from earlier stages.
	static void StartEndless(params string[] taps)
	{
		Game.Start("Main");
		PlayerPrefs.SetInt("Endless", 1);
		PlayerPrefs.SetInt("GoldCnt", 1000);
		Game.Start("ItemReady", keepPrefs: true);
		Game.Run(taps);
		Game.Run("tap 500 865", "wait 5");
	}

	[Fact]
	public void StageRunIsClearedAtTheGoal()
	{
		Game.InCulture("de-DE", () => StartStage(1));   // a device with a decimal comma reads the stage's speed 8.0 as 8
		Assert.Equal(8f, PlayerPrefs.GetFloat("GameSpeed"));
		Game.Run("wait 20", "down 90 880", "wait 10", "up");
		float x = Fox.position.x;
		Game.Run("down 250 880", "wait 10", "down 320 600", "wait 2");
		Assert.True(x < -0.5f && Fox.position.x > x + 0.5f);
		// The finger slid off the button: steering stops though it stays on the screen.
		x = Fox.position.x;
		Game.Run("wait 10", "up");
		Assert.Equal(x, Fox.position.x);
		JumpAt(58.5f);
		Game.Run("wait 200");
		Assert.True(Run.isSuccess);
		Assert.Equal(2, PlayerPrefs.GetInt("State1"));
		Assert.Equal(0, PlayerPrefs.GetInt("State2"));
		// Four coins, 35 s left of the silver time (each coin added 5), the gold bonus 50.
		Assert.Equal(89, PlayerPrefs.GetInt("GoldCnt"));
		Assert.True(Game.Shows(Game.Text("pg_totalgold")) && Game.Shows("89"));
	}

	[Fact]
	public void FallOrTimeOutEndsTheRun()
	{
		StartStage(1);
		Game.Run("wait 500");
		Assert.True(Run.isEnd && Fox.position.y < -10f);
		Assert.True(Game.Shows(Game.Text("pg_retry")) && !Game.Shows(Game.Text("pg_next")));

		// Stage 28: over the gap, then stopped by the mushroom until the countdown runs out.
		StartStage(28);
		JumpAt(60f);
		Game.Run("wait 2000");
		Assert.False(Run.isEnd);
		Game.Run("wait 500");
		Assert.True(Run.isEnd && Fox.position.y > 0f);
		Assert.True(Game.Shows(Game.Text("pg_retry")) && !Game.Shows(Game.Text("pg_next")));
	}

	[Fact]
	public void PauseStopsAndResumesTheRun()
	{
		StartStage(1);
		Game.Run("wait 50", "tap 585 55");
		float z = Fox.position.z;
		Game.Run("wait 50");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(z, Fox.position.z);
		Game.Run("tap 585 55", "wait 50");
		Assert.True(Fox.position.z > z + 5f);
	}

	[Fact]
	public void EndPanelsLeadOn()
	{
		StartStage(19);
		JumpAt(58.5f);
		Game.Run("wait 200", "tap 465 535", "wait 2");
		Assert.True(Game.Shows(Game.Text("msg_getreview")));
		int tails = PlayerPrefs.GetInt("TailCnt");
		Game.Run("tap 440 600");
		Assert.Contains(Game.Log, l => l.StartsWith("OpenURL: "));
		Assert.Equal(tails + 5, PlayerPrefs.GetInt("TailCnt"));
		Game.Run("tap 465 535", "wait 2");
		Assert.Equal("PlayGame", EngineHost.SceneName);
		Assert.Equal(20, PlayerPrefs.GetInt("PlayStage"));
		Assert.Equal(8.95f, PlayerPrefs.GetFloat("GameSpeed"));

		Game.Run("wait 500", "tap 285 535", "wait 2");
		Assert.True(Fox.position.z < 1f);
		Game.Run("wait 500", "tap 105 535", "wait 2");
		Assert.Equal("SelectLv", EngineHost.SceneName);
	}

	// A stage not entered yet costs a tail; with none left the buy window leads to the store.
	[Fact]
	public void NextStageCostsATail()
	{
		StartStage(1, ("StateFirst2", 0), ("TailCnt", 1));
		JumpAt(58.5f);
		Game.Run("wait 200", "tap 465 535", "wait 2");
		Assert.Equal(0, PlayerPrefs.GetInt("TailCnt"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayStage"));

		PlayerPrefs.SetInt("StateFirst3", 0);
		JumpAt(58.5f);
		Game.Run("wait 200", "tap 465 535", "wait 2");
		Assert.Equal(2, PlayerPrefs.GetInt("PlayStage"));
		Game.Run("tap 440 600", "wait 2");
		Assert.Equal("Store", EngineHost.SceneName);
	}

	[Fact]
	public void EndlessRunFindsThePresentAndPostsTheBest()
	{
		StartEndless("tap 60 530", "tap 140 530");
		Game.Server.Players[EngineHost.DeviceId] = new GameServer.Player { ClientID = EngineHost.DeviceId, NickName = "Runner" };
		Game.Run("tap 595 235", "tap 595 475");
		Assert.Equal(0, Run.UICtrl.PrjLst[2].Objlst[(int)AlleLix.zPlayGame.OJ_Channel.speeddown].Page);
		// Gaps can only be at row 14 and at row 3 of each random six-row block: jump them all, short,
		// so that the fox lands on the row after the gap, where the treasure box may stand.
		for (int row = 14; !Run.isEnd && (Fox.position.z < 1000f || !PlayerPrefs.GetString("PresentGet").Contains('1')); row = row == 14 ? 27 : row + 6)
			JumpAt((row - 0.5f) * 4.5f - 1.5f, 6);
		Game.Run("wait 100");
		Assert.Contains(" Done", Game.Log);
		Game.Run("down 90 880", "wait 100");
		int best = PlayerPrefs.GetInt("BestRecord");
		Assert.True(best > 1000);
		Assert.Equal(best, Game.Server.Players[EngineHost.DeviceId].BestRecord);
		Assert.Equal("0,0,0,0,0", PlayerPrefs.GetString("ItemInfo"));
		// Another endless run starts from the five counts the last one saved.
		Game.Start("PlayGame", keepPrefs: true);
		Assert.DoesNotContain(Game.Log, l => l.Contains("Exception"));
	}

	// Red coins lie on the endless course: each touched takes 5 s, and none with the "No red coins" item.
	[Theory]
	[InlineData("tap 60 530", -5f)]
	[InlineData("tap 380 530", 0f)]
	public void EndlessRedCoinsTakeTimeUnlessTheItemIsOn(string item, float each)
	{
		StartEndless(item);
		List<float> red = new List<float>();
		for (int row = 14; !Run.isEnd && red.Count < 2; row = row == 14 ? 27 : row + 6)
			JumpAt((row - 0.5f) * 4.5f - 1.5f, 6, red);
		Assert.Equal(new[] { each, each }, red);
	}

	[Fact]
	public void EndlessResultAddsGoldAndLeadsOn()
	{
		StartEndless("tap 60 530");
		Game.Run("wait 500");
		Assert.True(Game.Shows(Game.Text("gr_itembonus")) && Game.Shows(PlayerPrefs.GetInt("LastRecord").ToString()));
		// 1000 less the item (40), three coins, the unused item back (40).
		Assert.Equal(1003, PlayerPrefs.GetInt("GoldCnt"));
		Game.Run("tap 450 770", "wait 2");
		Assert.Equal("ItemReady", EngineHost.SceneName);
	}

	[Fact]
	public void SceneryFollowsTheRun()
	{
		StartStage(1);
		Game.Run("wait 200");
		Assert.DoesNotContain(Game.Log, l => l.Contains("Exception"));
		Assert.Equal(Fox.position.z + 120f, GameObject.Find("Sea").transform.position.z, 2);
		Assert.Equal("SKY", GameObject.Find("Sky").renderer.material.mainTexture.name);
		Assert.Equal(78f / 255f, GameObject.Find("Camera1").camera.backgroundColor.r, 3);
	}
}
