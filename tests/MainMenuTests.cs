using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	static AlleLix.zInterFaceCtrl Menu => scStartMenu.handle.UICtrl;

	// A first start that registers the nickname, then closes the event page the start shows.
	static void Registered(string nick)
	{
		Game.Start("Main");
		Game.Run("wait 10", "tap 320 333", "type " + nick, "tap 440 765", "wait 10", "tap 100 200");
	}

	// Job 1: the unknown device gets the registration panel; a 2-letter nickname is refused, 3 letters register.
	[Fact]
	public void FirstStartRegistersTheNickname()
	{
		Game.Start("Main");
		Game.Run("wait 10");
		Assert.True(Game.Shows(Game.Text("reg_detail")));
		Game.Run("tap 320 333", "type Mr", "tap 440 765");
		Assert.True(Game.Shows(Game.Text("msg_Nickname")));
		Game.Run("tap 320 570", "tap 320 333", "type x", "tap 440 765", "wait 10");
		Assert.False(Game.Shows(Game.Text("msg_Nickname")));
		Assert.False(Game.Shows(Game.Text("reg_detail")));
		Assert.Equal("Mrx", Game.Server.Players[EngineHost.DeviceId].NickName);
		Assert.Equal(zUtil.Base64Encode("Mrx"), PlayerPrefs.GetString("NickName"));
		Assert.Equal(5, PlayerPrefs.GetInt("TailCnt"));
		Assert.Equal(3, PlayerPrefs.GetInt("RouletteCnt"));
		Assert.Equal("1,0,0,0,0,0,0", PlayerPrefs.GetString(zUtil.Base64Encode("ChLevel")));
		Assert.Contains(Game.Log, l => l.StartsWith("_Present"));
	}

	[Fact]
	public void TakenNicknameIsRefused()
	{
		Game.Server.Players["other-mm"] = new GameServer.Player { ClientID = "other-mm", NickName = "Mtaken" };
		Game.Start("Main");
		Game.Run("wait 10", "tap 320 333", "type Mtaken", "tap 440 765", "wait 10");
		Assert.True(Game.Shows(Game.Text("msg_used")));
		Assert.True(Game.Shows(Game.Text("reg_detail")));
		Assert.False(PlayerPrefs.HasKey("NickName"));
	}

	// Job 2: a saved player is not asked to register; a newer version shows the update panel and its market link.
	[Fact]
	public void LaterStartOffersTheUpdate()
	{
		Registered("Mupd");
		string dir = Path.Combine(Path.GetTempPath(), "allelix-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "foxtailVer.txt"), "1.8|1|1");
		string data = Game.Server.DataDir;
		Game.Server.DataDir = dir;
		try { Game.Start("Main", keepPrefs: true); Game.Run("wait 10"); }
		finally { Game.Server.DataDir = data; }
		Assert.DoesNotContain(Game.Log, l => l.StartsWith("_MyInfo"));
		Assert.Contains("_Ver/1.8|1|1", Game.Log);
		Assert.True(Game.Shows(Game.Text("msg_update")));
		Game.Run("tap 320 570");
		Assert.Contains("OpenURL: " + scStartMenu.UpdateURL, Game.Log);
	}

	// Job 3: the banner of a new ad version is downloaded, saved and shown; the next start loads it from storage.
	[Fact]
	public void EventBannerIsSavedAndReloaded()
	{
		Game.Start("Main");
		Game.Run("wait 10");
		Assert.True(File.Exists(Path.Combine(EngineHost.DataPath, "event.png")));
		Assert.Equal(1f, PlayerPrefs.GetFloat("AD_Ver"));
		Assert.True(Menu.PrjLst[2].visible);
		Game.Start("Main", keepPrefs: true);
		Game.Run("wait 10");
		Assert.DoesNotContain("_Event", Game.Log);
		Assert.Equal("event.png", Menu.PrjLst[2].Objlst[1].Resource.FileName);
	}

	// Job 4: sound switch, help and its back, the event page, the homepage link, quit.
	[Fact]
	public void MenuButtons()
	{
		Registered("Mbtn");
		AudioSource audio = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		Game.Run("tap 80 760");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundONOFF"));
		Assert.True(audio.mute);
		Game.Run("tap 80 760");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundONOFF"));
		Assert.False(audio.mute);
		Game.Run("tap 320 540");
		Assert.True(Menu.PrjLst[1].visible);
		Game.Run("tap 100 900");
		Assert.False(Menu.PrjLst[1].visible);
		foreach (string opener in new[] { "tap 60 60", "tap 320 895" })
		{
			Game.Run(opener);
			Assert.True(Menu.PrjLst[2].visible);
			Game.Run("tap 320 480");
			Assert.False(Menu.PrjLst[2].visible);
		}
		Game.Run("tap 580 60", "tap 320 640");
		Assert.Contains(Game.Log, l => l.StartsWith("OpenURL: https://www.facebook.com/"));
		Assert.Contains("Quit", Game.Log);
	}

	// Job 5: story goes to Scenario once, then to SelectLv; endless to NewRank; the quick run to ItemReady.
	[Fact]
	public void ModesOpenTheirScenes()
	{
		Registered("Mmode");
		foreach (var (tap, scene) in new[] { ("tap 320 340", "Scenario"), ("tap 320 340", "SelectLv"), ("tap 320 440", "NewRank"), ("tap 560 540", "ItemReady") })
		{
			Game.Start("Main", keepPrefs: true);
			Game.Run("wait 10", tap);
			Assert.Equal(scene, EngineHost.SceneName);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("Endless"));
	}

	// Job 6: the tapped row claims its own gift though an expired one comes first; take all claims the rest.
	[Fact]
	public void GiftBoxClaimsTheTappedGift()
	{
		Registered("Mgift");
		var gifts = Game.Server.Players[EngineHost.DeviceId].Gifts;
		gifts.Add(new GameServer.Gift { Id = 901, Sender = "Mold", Date = DateTime.Now.AddDays(-5), Amount = 10, Kind = 1 });
		gifts.Add(new GameServer.Gift { Id = 902, Sender = "Mbob", Date = DateTime.Now, Amount = 500, Kind = 2 });
		gifts.Add(new GameServer.Gift { Id = 903, Sender = "Mbob", Date = DateTime.Now, Amount = 2, Kind = 3 });
		Game.Start("Main", keepPrefs: true);
		Game.Run("wait 10", "tap 80 350", "wait 2");
		Assert.True(Game.Shows(string.Format(Game.Text("gb_giftmessage"), "Mbob", Game.Text("cs_gold") + "(500)")));
		Assert.False(Game.Shows("Mold"));
		Game.Run("tap 520 243", "wait 10");
		Assert.Equal(500, PlayerPrefs.GetInt("GoldCnt"));
		Assert.Equal(new[] { 901, 903 }, gifts.Select(g => g.Id));
		Game.Run("tap 320 570", "tap 530 905", "wait 10");
		Assert.Equal(10, PlayerPrefs.GetInt("GrapeCnt"));
		Assert.Equal(7, PlayerPrefs.GetInt("TailCnt"));
		Assert.Empty(gifts);
		Assert.False(Game.Shows("Mbob"));
		Game.Run("tap 320 570", "tap 110 905");
		Assert.False(scStartMenu.PresentOpen);
	}

	// Job 7: a free spin lowers the count, the wheel stops on a prize that is reported; the count refills on its timer.
	[Fact]
	public void RouletteSpinAndRefill()
	{
		Registered("Mspin");
		Game.Run("tap 560 350", "tap 440 850");
		Assert.Equal(2, PlayerPrefs.GetInt("RouletteCnt"));
		Assert.Equal(2, PlayerPrefs.GetInt("TotRouletteCnt"));
		Game.Run("wait 260");
		Assert.True(Game.Shows(Game.Text("rl_win")));
		Assert.Contains("_SetSpin / True--1", Game.Log);
		PlayerPrefs.SetString("RouletteCntTime", DateTime.Now.AddMinutes(-1).ToString());
		Game.Start("Main", keepPrefs: true);
		Game.Run("wait 2");
		Assert.Equal(3, PlayerPrefs.GetInt("RouletteCnt"));
	}

	// Without spins: no grapes shows the store offer; with grapes the first tap alerts, the next spends one grape.
	[Fact]
	public void PaidSpinAlertsThenSpendsAGrape()
	{
		Registered("Mpaid");
		PlayerPrefs.SetInt("RouletteCnt", 0);
		Game.Run("tap 560 350", "tap 440 850");
		Assert.True(Game.Shows(Game.Text("rl_gostore")));
		Game.Run("tap 200 570");
		PlayerPrefs.SetInt("GrapeCnt", 2);
		Game.Run("tap 440 850");
		Assert.True(Game.Shows(Game.Text("rl_alert")));
		Assert.Equal(2, PlayerPrefs.GetInt("GrapeCnt"));
		Game.Run("tap 320 570", "tap 440 850");
		Assert.Equal(1, PlayerPrefs.GetInt("GrapeCnt"));
		Game.Run("wait 260", "tap 320 570", "tap 550 45");
		Assert.Equal("Store", EngineHost.SceneName);
	}

	// Job 8: free grapes opens the offerwall page; back2 closes it.
	[Fact]
	public void FreeGrapesOpensAndCloses()
	{
		Registered("Mfree");
		Game.Run("tap 80 500");
		Assert.True(Game.Shows(Game.Text("ad_free")));
		Assert.True(scStartMenu.FreeGrapesOpen);
		Game.Run("tap 560 50");
		Assert.False(scStartMenu.FreeGrapesOpen);
		Assert.True(Game.Shows(Game.Text("mp_story")));
	}

	// Job 9: a first start keeps 5 tails (their refill: LibraryTests.TimersRefillUpToTheirCaps); the refill times it saves
	// still read after the device's language changes.
	[Fact]
	public void TailsStartAtFive()
	{
		Game.InCulture("de-DE", () => Game.Start("Main"));
		Game.InCulture("en-US", () => Game.Start("Main", keepPrefs: true));
		Game.Run("wait 10");
		Assert.DoesNotContain(Game.Log, l => l.Contains("Exception"));
		Assert.Equal(5, PlayerPrefs.GetInt("TailCnt"));
	}

	// Job 10: the loading overlay shows while the start's requests are in flight and hides after.
	[Fact]
	public void LoadingOverlayFollowsRequests()
	{
		Game.Start("Main");
		Assert.True(Game.Shows(Game.Text("mp_wait")));
		Game.Run("wait 5");
		Assert.False(Game.Shows(Game.Text("mp_wait")));
	}
}
