using UnityEngine;
using Xunit;

public class StartTests
{
	// The start opens Main: the menu's layout is loaded, translated and drawn.
	[Fact]
	public void MainMenuIsDrawn()
	{
		Game.Start("Main");
		Game.Run("wait 5");
		Assert.Equal("Main", EngineHost.SceneName);
		Assert.Contains(EngineHost.Draws, d => d.Kind == "Texture");
		Assert.True(Game.Shows(Game.Text("mp_story")));
	}
}
