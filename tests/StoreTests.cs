using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// Opens the store for a registered player holding these grapes, gold and tails, coming from the screen `from`.
	static GameServer.Player Open(string device, int grapes, int gold, int tails, int from = 0)
	{
		Game.Start("Store", device);
		GameServer.Player me = Game.Server.Players[device] = new GameServer.Player { ClientID = device };
		PlayerPrefs.SetInt("GrapeCnt", grapes);
		PlayerPrefs.SetInt("GoldCnt", gold);
		PlayerPrefs.SetInt("TailCnt", tails);
		PlayerPrefs.SetInt("Store", from);
		PlayerPrefs.SetString(zUtil.Base64Encode("ChLevel"), "1,0,0,0,0,0,0");
		Game.Start("Store", keepPrefs: true);
		return me;
	}

	// Each tab lists its four packs; a tap on a pack moves the selection frame onto it.
	[Fact]
	public void TabsListPacksAndTapSelects()
	{
		Open("store-tabs", 0, 0, 5);
		Assert.True(Game.Shows(Game.Text("cs_tail") + " 150."));
		Game.Run("tap 320 195");
		Assert.True(Game.Shows(Game.Text("cs_gold") + " 2500."));
		Game.Run("tap 510 195", "tap 320 540");
		Assert.True(Game.Shows(Game.Text("cs_grape") + " 120. 10,000KRW(about 10$)"));
		Assert.Contains(EngineHost.Draws, d => d.Kind == "Texture" && d.Rect.y == 490 && d.Rect.height == 100);
	}

	// Tails and gold are paid in grapes after the confirmation, and each purchase is reported.
	[Fact]
	public void BuyTailsAndGoldWithGrapes()
	{
		GameServer.Player me = Open("store-buy", 100, 1000, 5);
		Game.Run("tap 320 420", "tap 500 865");
		Assert.True(Game.Shows(Game.Text("cs_tail") + " 30  " + Game.Text("buy_wantbuy")));
		Game.Run("tap 440 570", "tap 320 195", "tap 320 540", "tap 500 865", "tap 440 570", "wait 5");
		Assert.Equal(100 - 12 - 45, PlayerPrefs.GetInt("GrapeCnt"));
		Assert.Equal(35, PlayerPrefs.GetInt("TailCnt"));
		Assert.Equal(6000, PlayerPrefs.GetInt("GoldCnt"));
		Assert.Equal(new[] { 2, 7 }, me.Buys);
		Assert.True(Game.Shows("6,000"));
	}

	// Too few grapes, the tail cap and the gold cap each say why; Cancel closes the question; nothing is bought.
	[Fact]
	public void RefusalsChangeNothing()
	{
		GameServer.Player me = Open("store-refuse", 40, 89600, 795);
		Game.Run("tap 320 660", "tap 500 865");
		Assert.True(Game.Shows(Game.Text("msg_afterbuy")));
		Game.Run("tap 320 570", "tap 320 300", "tap 500 865");
		Assert.True(Game.Shows(Game.Text("msg_800")));
		Game.Run("tap 320 570", "tap 320 195", "tap 500 865");
		Assert.True(Game.Shows(Game.Text("msg_90000")));
		Game.Run("tap 320 570", "tap 510 195", "tap 500 865");
		Assert.True(Game.Shows(Game.Text("buy_wantbuy")));
		Game.Run("tap 200 570", "wait 5");
		Assert.False(Game.Shows(Game.Text("buy_wantbuy")) || Game.Shows(Game.Text("msg_sorry")));
		Assert.Equal(new[] { 40, 89600, 795 }, new[] { "GrapeCnt", "GoldCnt", "TailCnt" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Empty(me.Buys);
	}

	// Billing answers not paid: the sorry message, no grapes, nothing reported; the message's OK closes it.
	[Fact]
	public void GrapesAreNotPaid()
	{
		GameServer.Player me = Open("store-grapes", 100, 0, 5);
		Game.Run("tap 510 195", "tap 320 420", "tap 500 865", "tap 440 570", "wait 5");
		Assert.True(Game.Shows(Game.Text("msg_sorry")));
		Assert.Equal(100, PlayerPrefs.GetInt("GrapeCnt"));
		Assert.Empty(me.Buys);
		Game.Run("tap 320 570");
		Assert.False(Game.Shows(Game.Text("msg_sorry")));
	}

	// Only a test's own call makes billing answer paid: then the grapes are added and the purchase reported.
	[Fact]
	public void PaidGrapesAreAdded()
	{
		GameServer.Player me = Open("store-paid", 100, 0, 5);
		PlasmaManager.AnswerPaid = true;
		try { Game.Run("tap 510 195", "tap 320 420", "tap 500 865", "tap 440 570", "wait 5"); }
		finally { PlasmaManager.AnswerPaid = false; }
		Assert.True(Game.Shows(string.Format(Game.Text("buy_grapes"), 55)));
		Assert.Equal(155, PlayerPrefs.GetInt("GrapeCnt"));
		Assert.Equal(new[] { 10 }, me.Buys);
	}

	// Back returns to the screen that opened the store.
	[Fact]
	public void BackReturnsToOpener()
	{
		string[] scenes = { "SelectLv", "ItemReady", "Main", "NewRank" };
		for (int from = 0; from < scenes.Length; from++)
		{
			Open("store-back-" + from, 0, 0, 5, from);
			Game.Run("tap 85 45", "wait 2");
			Assert.Equal(scenes[from], EngineHost.SceneName);
		}
	}
}
