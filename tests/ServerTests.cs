using UnityEngine;
using Xunit;

public class ServerTests
{
	// A first start registers through the server; a second start on the same prefs skips the
	// registration and the ranking lists the server's records, other players' and its own.
	[Fact]
	public void RegisteredPlayerIsFoundAgainAndRanked()
	{
		Game.Start("Main");
		Game.Server.Players.Clear();
		Game.Server.Players["rival-device"] = new GameServer.Player { ClientID = "rival-device", NickName = "Rival", BestRecord = 1234 };
		Game.Run("wait 10", "tap 320 333", "type Newbie", "tap 440 765", "wait 10");
		Assert.Equal("Newbie", Game.Server.Players[EngineHost.DeviceId].NickName);

		Game.Start("Main", keepPrefs: true);
		Game.Run("wait 10");
		Assert.False(Game.Shows(Game.Text("reg_detail")));
		Game.Run("tap 320 440", "wait 30");
		Assert.Equal("NewRank", EngineHost.SceneName);
		Assert.True(Game.Shows("Rival") && Game.Shows("1234 m") && Game.Shows("Newbie"));
	}
}
