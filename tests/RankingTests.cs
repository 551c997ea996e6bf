/*
 * Tests for the NewRank ranking scene that drive it with scripted taps, typing and waits against
 * the test game server. Seed stores players on the server, and Open starts the scene for one of
 * them. Row finds a list row's tap position from where its nickname is drawn, and Says looks for
 * translated texts. Assertions then read the server's player objects, PlayerPrefs, the drawn texts
 * and the current scene name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RankingTests
{
	/// <summary>
	/// Stores the player in Game.Server.Players under id and returns that same object, so tests can
	/// check its Friends, Gifts, NickName or Icon after the screen changes them.
	/// </summary>
	static GameServer.Player Seed(string id, string nick, int record, params string[] friends)
	{
		GameServer.Player p = new GameServer.Player { ClientID = id, NickName = nick, Email = nick + "@mail.example", BestRecord = record };
		p.Friends.AddRange(friends);
		return Game.Server.Players[id] = p;
	}

	// The start's `--scene NewRank` for a registered player; prefs set by set are in place before the screen starts.
	static void Open(string id, Action set = null)
	{
		Game.Start("NewRank", id);
		// With set, the first start only prepares a session for id; set then changes prefs or
		// server state, and the second start is the one the test uses.
		if (set != null)
		{
			set();
			Game.Start("NewRank", keepPrefs: true);
		}
		Game.Run("wait 3");
	}

	// The centre of the list row that shows nick.
	static int Row(string nick) => (int)EngineHost.Draws.First(d => d.Text == nick).Rect.y + 30;

	// The translated text of key is drawn.
	static bool Says(string key) => Game.Shows(Game.Text(key).Replace("#n", "\n"));

	[Fact]
	public void RankingsListRecordsAndNewSeasonResets()
	{
		// The records fall from top to me, and me is friends only with rk-top, so the friends tab
		// should show Rkstar and Rkme but not Rkother.
		Seed("rk-top", "Rkstar", 9900000);
		Seed("rk-other", "Rkother", 9850000);
		GameServer.Player me = Seed("rk-me", "Rkme", 9800000, "rk-top");
		Open("rk-me", () => { PlayerPrefs.SetInt("LastRecord", 777); Game.Server.RankIndex = 2; });
		// The server index goes back to 1 after opening, so the asserted 2 must have been stored
		// during the start.
		Game.Server.RankIndex = 1;
		Assert.Equal(0, PlayerPrefs.GetInt("LastRecord"));
		Assert.Equal(2, PlayerPrefs.GetInt("RankIndex"));
		Assert.True(Game.Shows("Rkstar") && Game.Shows("9900000 m") && Game.Shows("Rkother"));
		// The own rank uses the "#,0" format plus "st", and the own record has thousands
		// separators, while list rows show plain digits with " m".
		Assert.True(Game.Shows(me.BestRank.ToString("#,0") + "st") && Game.Shows("9,800,000m"));
		Assert.True(Game.Shows(File.ReadAllText(Path.Combine(Game.Server.DataDir, "notice_en.txt")).Trim()));
		Assert.True(Game.Shows(Game.Text("msg_InitDay") + " "));   // the weekly reset countdown
		// This tap switches the list to friends only, as the asserts below show.
		Game.Run("tap 165 185", "wait 3");
		Assert.True(Game.Shows("Rkstar") && Game.Shows("Rkme"));
		Assert.False(Game.Shows("Rkother"));
	}

	[Fact]
	public void FriendIsCopiedAddedAndDeleted()
	{
		Seed("fr-a", "Frieda", 99000000);
		GameServer.Player me = Seed("fr-me", "Frme", 10);
		Open("fr-me");
		// Tapping a row copies that nickname into the text field; 525 675 then adds it as a
		// friend.
		Game.Run("tap 320 " + Row("Frieda"), "wait 2");
		Assert.Contains(EngineHost.Draws, d => d.Kind == "TextField" && d.Text == "Frieda");
		Game.Run("tap 525 675", "wait 5", "tap 165 185", "wait 2");
		Assert.Equal(new[] { "fr-a" }, me.Friends);
		Assert.True(Game.Shows("Frieda"));
		// Opens the delete mode, then taps the button on Frieda's row.
		Game.Run("tap 535 320", "wait 2", "tap 565 " + Row("Frieda"), "wait 5");
		Assert.Empty(me.Friends);
		Assert.False(Game.Shows("Frieda"));
	}

	[Fact]
	public void AddFriendRefusals()
	{
		Seed("fx-a", "Foxpal", 98000000);
		Seed("fx-me", "Fxme", 10, "fx-a");
		Open("fx-me");
		// Checks run in this order: a two-letter name, an unknown name, then a row copied from
		// someone already a friend.
		Game.Run("tap 270 675", "type Ab", "tap 525 675", "wait 2");
		Assert.True(Says("msg_Nickname"));
		Game.Run("tap 320 585", "tap 270 675", "type Xq", "tap 525 675", "wait 5");
		Assert.True(Says("msg_nothere"));
		Game.Run("tap 320 585", "tap 320 " + Row("Foxpal"), "tap 525 675", "wait 5");
		Assert.True(Says("msg_AlreadyFriend"));
	}

	[Fact]
	public void GiftToFriendUsesACredit()
	{
		GameServer.Player friend = Seed("gf-b", "Giftee", 500);
		Seed("gf-me", "Gfme", 10, "gf-b");
		Open("gf-me");
		Game.Run("tap 165 185", "wait 2");
		// The gift button is tapped twice, yet exactly one gift arrives: the credits drop from 5
		// to 4 and Giftee's name joins SendFriendList.
		Game.Run("tap 565 " + Row("Giftee"), "wait 5", "tap 565 " + Row("Giftee"), "wait 5");
		GameServer.Gift g = Assert.Single(friend.Gifts);
		Assert.Equal("Gfme", g.Sender);
		Assert.Equal(4, PlayerPrefs.GetInt("SendYouGift"));
		Assert.Contains("Giftee,", zUtil.Base64Decode(PlayerPrefs.GetString("SendFriendList")));
		Assert.True(Game.Shows(Game.Text("msg_CanGift") + " 4."));
	}

	// Where a row shows no button (an empty row, the own row) a tap sends neither a gift nor a friend delete.
	[Fact]
	public void TapWhereNoButtonShowsSendsNothing()
	{
		// With only these two players, the slot below Nbme's row stays empty.
		Game.Server.Players.Clear();
		GameServer.Player friend = Seed("nb-b", "Nobutton", 900);
		GameServer.Player me = Seed("nb-me", "Nbme", 800, "nb-b");
		Open("nb-me");
		// Mirrors Nobutton's row across Nbme's: with centres at 300 and 360, the tap lands at 420,
		// on the empty row.
		Game.Run("tap 565 " + Row("Nbme"), "wait 5", "tap 565 " + (2 * Row("Nbme") - Row("Nobutton")), "wait 5");
		Game.Run("tap 165 185", "wait 2", "tap 565 " + Row("Nbme"), "wait 5", "tap 535 320", "wait 2", "tap 565 " + Row("Nbme"), "wait 5");
		Assert.Equal(5, PlayerPrefs.GetInt("SendYouGift"));
		Assert.Empty(friend.Gifts);
		Assert.Empty(me.Gifts);
		Assert.False(Says("msg_nothere"));
		Assert.Equal(new[] { "nb-b" }, me.Friends);
	}

	[Fact]
	public void GiftCreditsRunOutAndRefill()
	{
		GameServer.Player friend = Seed("gc-b", "Giftless", 400);
		Seed("gc-me", "Gcme", 10, "gc-b");
		// Credits start at 0 with the refill time 30 minutes ahead, so the tap only warns.
		Open("gc-me", () => { PlayerPrefs.SetInt("SendYouGift", 0); PlayerPrefs.SetString("SendYouGiftTime", DateTime.Now.AddMinutes(30).ToString()); });
		Game.Run("tap 165 185", "wait 2");
		Game.Run("tap 565 " + Row("Giftless"), "wait 5");
		Assert.True(Says("msg_noMoregift"));
		Assert.Empty(friend.Gifts);
		// A refill time in the past gives one credit on the next start.
		PlayerPrefs.SetString("SendYouGiftTime", DateTime.Now.AddMinutes(-1).ToString());
		Game.Start("NewRank", keepPrefs: true);
		Game.Run("wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("SendYouGift"));
	}

	[Fact]
	public void NicknameAndIconChangeCostGold()
	{
		GameServer.Player me = Seed("nk-me", "Nkold", 10);
		Open("nk-me", () => { PlayerPrefs.SetInt("GoldCnt", 1200); PlayerPrefs.SetString("UserEmail", "nk@mail.example"); });
		// From 1200 gold, the name change leaves 700 and the icon change then leaves 200, so each
		// change costs 500.
		Game.Run("tap 165 185", "tap 380 320", "tap 380 465", "type Nknew", "tap 200 600", "wait 5");
		Assert.Equal("Nknew", me.NickName);
		Assert.Equal("Nknew", zUtil.Base64Decode(PlayerPrefs.GetString("NickName")));
		Assert.Equal(700, PlayerPrefs.GetInt("GoldCnt"));
		Assert.True(Game.Shows("Nknew"));
		Game.Run("tap 60 320", "tap 460 345", "tap 200 765", "wait 5");
		Assert.Equal(2, me.Icon);
		Assert.Equal(2, PlayerPrefs.GetInt("MyICON"));
		Assert.Equal(200, PlayerPrefs.GetInt("GoldCnt"));
		Assert.Contains("_Friend / True--1|2,Nknew,10", Game.Log);
		// A change the server refuses costs nothing and keeps the icon.
		Game.Server.Players.Remove("nk-me");
		PlayerPrefs.SetInt("GoldCnt", 600);
		Game.Run("tap 60 320", "tap 180 345", "tap 200 765", "wait 5");
		Assert.Equal(600, PlayerPrefs.GetInt("GoldCnt"));
		Assert.Equal(2, PlayerPrefs.GetInt("MyICON"));
	}

	[Fact]
	public void NicknameChecks()
	{
		Seed("nt-x", "AbTkn", 10);
		GameServer.Player me = Seed("nt-me", "Ntme", 10);
		Open("nt-me");
		// With no gold, saving offers the store first.
		Game.Run("tap 165 185", "tap 380 320", "tap 200 600", "wait 2");
		Assert.True(Says("nr_gostore"));
		PlayerPrefs.SetInt("GoldCnt", 600);
		// With gold, the email check fails next, until an address is typed.
		Game.Run("tap 440 600", "tap 200 600", "wait 2");
		Assert.True(Says("msg_emailworng"));
		Game.Run("tap 320 585", "tap 380 395", "type nt@mail.example", "tap 380 465", "type Ab", "tap 200 600", "wait 2");
		Assert.True(Says("msg_Nickname"));
		// "Tkn" is added to the "Ab" already typed, making "AbTkn", which nt-x holds.
		Game.Run("tap 320 585", "tap 380 465", "type Tkn", "tap 200 600", "wait 5");
		Assert.True(Says("msg_used"));
		Assert.Equal("Ntme", me.NickName);
		Assert.Equal(600, PlayerPrefs.GetInt("GoldCnt"));
	}

	[Fact]
	public void ButtonsLeaveAndPanelsClose()
	{
		Seed("bt-me", "Btme", 10);
		// Each exit reopens the scene, because the tap leaves it.
		foreach (var (tap, scene) in new[] { ("580 45", "Store"), ("410 115", "Store"), ("320 895", "ItemReady"), ("60 45", "Main") })
		{
			Open("bt-me");
			Game.Run("tap " + tap, "wait 2");
			Assert.Equal(scene, EngineHost.SceneName);
		}
		Open("bt-me");
		Game.Run("tap 165 185");
		// Each tuple is a tap, a panel text key, and whether that text should show afterwards.
		foreach (var (tap, key, shown) in new[] { ("380 320", "nr_nicktitle", true), ("440 600", "nr_nicktitle", false), ("60 320", "nr_icontitle", true),
			("440 765", "nr_icontitle", false), ("60 320", "nr_icontitle", true), ("180 345", "nr_icontitle", true), ("200 765", "nr_gostore", true),
			("440 600", "nr_gostore", false), ("440 765", "nr_icontitle", false), ("380 320", "nr_nicktitle", true), ("200 600", "nr_gostore", true) })
		{
			Game.Run("tap " + tap, "wait 1");
			Assert.Equal(shown, Says(key));
		}
		// Tapping the store offer again leaves for Store with the Store pref set to 3.
		Game.Run("tap 200 600", "wait 2");
		Assert.Equal("Store", EngineHost.SceneName);
		Assert.Equal(3, PlayerPrefs.GetInt("Store"));
	}
}
