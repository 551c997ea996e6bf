using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	// The README's first start: a nickname registered, the event banner closed, the gift box opened
	// and closed; Exit quits and the save at the end keeps the player's nickname.
	[Fact]
	public void ReadmeStartThenExitSavesThePlayer()
	{
		Game.Start("Main");
		Game.Run("wait 10", "tap 320 333", "type Tinker", "tap 440 765", "wait 10", "tap 320 480", "tap 80 350", "wait 10");
		Assert.True(Game.Shows(Game.Text("pr_info")));
		Assert.DoesNotContain(Game.Log, line => line.Contains("Exception"));
		Game.Run("tap 110 905", "tap 320 640");
		Assert.Contains("Quit", Game.Log);
		PlayerPrefs.Save();
		Assert.Contains("s\tNickName\t" + zUtil.Base64Encode("Tinker"), File.ReadAllLines(EngineHost.PrefsPath));
	}
}
