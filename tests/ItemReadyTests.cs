using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemReadyTests
{
	// A player started by Main (it saves the character levels) opens ItemReady later with this gold, these grapes and 5 tails.
	static void Open(int gold = 1000, int grapes = 30, Action seed = null)
	{
		Game.Start("Main");
		PlayerPrefs.SetInt("TailCnt", 5);
		PlayerPrefs.SetInt("GoldCnt", gold);
		PlayerPrefs.SetInt("GrapeCnt", grapes);
		PlayerPrefs.SetInt("Endless", 1);
		seed?.Invoke();
		Game.Start("ItemReady", keepPrefs: true);
		Game.Run("wait 5");
	}

	static string Total => EngineHost.Draws.First(d => d.Rect.x == 330 && d.Rect.y == 395).Text;
	static string Levels => PlayerPrefs.GetString(zUtil.Base64Encode("ChLevel"));

	// Job 1: an item goes into a slot with its name, explanation and reserved price; the slot gives it back.
	[Fact]
	public void ItemIsEquippedAndTakenOut()
	{
		Open();
		Game.Run("tap 80 530");
		Assert.True(Game.Shows(Game.Text("item_speeddown")) && Game.Shows(Game.Text("item_speeddown_ex")));
		Assert.Equal("40", Total);
		Game.Run("tap 90 335");
		Assert.Equal("0", Total);
	}

	// Speed-down stacks to 5; 500 m shuts out 1500 m; gold short of the reserved total opens buy-gold, whose cancel closes it.
	[Fact]
	public void ItemRules()
	{
		Open();
		Game.Run("tap 80 530", "tap 80 530", "tap 80 530", "tap 80 530", "tap 80 530", "tap 80 530");
		Assert.Equal("200", Total);
		Game.Run("tap 480 530", "tap 560 530");
		Assert.Equal("600", Total);
		Game.Run("tap 240 530", "tap 160 530");
		Assert.Equal("950", Total);
		Game.Run("tap 320 530");
		Assert.Equal("950", Total);
		Assert.True(Game.Shows(Game.Text("is_nogold")));
		Game.Run("tap 200 570");
		Assert.False(Game.Shows(Game.Text("is_nogold")));
	}

	// Job 2: the window opens, a character shows its effect, is bought for grapes, levelled up for gold, and the window closes.
	[Fact]
	public void CharacterIsBoughtAndLevelledUp()
	{
		Open();
		Game.Run("tap 120 865");
		Assert.True(Game.Shows(Game.Text("char_name1")));
		Game.Run("tap 174 538");
		Assert.True(Game.Shows(Game.Text("ch_Effect") + " : " + Game.Text("char_Eff1")) && Game.Shows(Game.Text("char_exp1")));
		Game.Run("tap 310 747");
		Assert.Equal(18, PlayerPrefs.GetInt("GrapeCnt"));
		Assert.Equal("1,1", Levels.Substring(0, 3));
		Assert.Equal(1, PlayerPrefs.GetInt("CharStyle"));
		Game.Run("tap 510 747");
		Assert.Equal(900, PlayerPrefs.GetInt("GoldCnt"));
		Assert.Equal("1,2", Levels.Substring(0, 3));
		Assert.True(Game.Shows("Level 2"));
		Game.Run("tap 320 100");
		Assert.False(Game.Shows("Level 2"));
		Game.Run("tap 105 422");
		Assert.False(Game.Shows(Game.Text("char_name1")));
	}

	// Too few grapes opens buy-grape (cancel closes it); too little gold opens buy-gold; level 101 is the top.
	[Fact]
	public void CharacterRules()
	{
		Open(50, 5);
		Game.Run("tap 120 865", "tap 174 538", "tap 310 747");
		Assert.True(Game.Shows(Game.Text("is_nograpes")));
		Assert.Equal(5, PlayerPrefs.GetInt("GrapeCnt"));
		Game.Run("tap 200 570", "tap 78 538", "tap 510 747");
		Assert.False(Game.Shows(Game.Text("is_nograpes")));
		Assert.True(Game.Shows(Game.Text("is_nogold")));
		Open(178);   // gold reserved for items counts against a level-up, so Start never takes the gold below 0
		Game.Run("tap 80 530", "tap 160 530", "tap 120 865", "tap 510 747");
		Assert.True(Game.Shows(Game.Text("is_nogold")));
		Assert.StartsWith("1,", Levels);
		Game.Run("tap 200 570", "tap 105 422", "down 500 865", "up");
		Assert.Equal(78, PlayerPrefs.GetInt("GoldCnt"));
		Open(seed: () => PlayerPrefs.SetString(zUtil.Base64Encode("ChLevel"), "101,0,0,0,0,0,0"));
		Game.Run("tap 120 865", "tap 510 747");
		Assert.True(Game.Shows(Game.Text("msg_nobuy")));
		Assert.Equal(1000, PlayerPrefs.GetInt("GoldCnt"));
	}

	// Job 3: all seven letters give one reward and are cleared; without them the present does nothing.
	[Fact]
	public void PresentNeedsAllLetters()
	{
		Open(seed: () => PlayerPrefs.SetString("PresentGet", "1,1,1,1,1,1,1,"));
		int before = PlayerPrefs.GetInt("GoldCnt") + PlayerPrefs.GetInt("GrapeCnt") + PlayerPrefs.GetInt("TailCnt") + PlayerPrefs.GetInt("TotRouletteCnt");
		Game.Run("tap 577 205");
		Assert.True(Game.Shows(Game.Text("is_gotpresent")));
		Assert.Equal("0,0,0,0,0,0,0,", PlayerPrefs.GetString("PresentGet"));
		Assert.True(PlayerPrefs.GetInt("GoldCnt") + PlayerPrefs.GetInt("GrapeCnt") + PlayerPrefs.GetInt("TailCnt") + PlayerPrefs.GetInt("TotRouletteCnt") > before);
		Game.Run("tap 320 570", "tap 577 205");
		Assert.False(Game.Shows(Game.Text("is_gotpresent")));
	}

	// Job 4: a tail and the reserved gold are spent, the items saved, and PlayGame loads under the loading overlay.
	[Fact]
	public void RunStartsWithATail()
	{
		Open();
		Game.Run("tap 80 530", "tap 240 530", "down 500 865");
		Assert.Contains(EngineHost.Draws, d => d.Texture == "loading");
		Game.Run("up");
		Assert.Equal("PlayGame", EngineHost.SceneName);
		Assert.Equal(4, PlayerPrefs.GetInt("TailCnt"));
		Assert.Equal(610, PlayerPrefs.GetInt("GoldCnt"));
		Assert.Equal("1,0,1,0,0,0,0,", PlayerPrefs.GetString("ItemInfo"));
	}

	// With no tail the buy window shows without its video button (no video); cancel closes it, OK opens Store.
	[Fact]
	public void NoTailOpensBuyWindow()
	{
		Open(seed: () => { PlayerPrefs.SetInt("TailCnt", 0); PlayerPrefs.SetString("datetime", DateTime.Now.AddMinutes(9).ToString()); });
		Game.Run("tap 300 865");
		Assert.True(Game.Shows(Game.Text("is_notail")));
		Assert.False(Game.Shows(Game.Text("is_adv")));
		Game.Run("tap 200 600");
		Assert.False(Game.Shows(Game.Text("is_notail")));
		Game.Run("tap 500 865", "tap 440 600");
		Assert.Equal("Store", EngineHost.SceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("TailCnt"));
	}

	// Job 5: the shop and charge buttons open Store, back opens NewRank.
	[Theory]
	[InlineData("tap 550 45", "Store")]
	[InlineData("tap 85 45", "NewRank")]
	public void ButtonsLeave(string tap, string scene)
	{
		Open();
		Game.Run(tap);
		Assert.Equal(scene, EngineHost.SceneName);
	}
}
