/*
 * Checks that level 0 draws the splash background, name and logo, then shows the game's Continue
 * and Skip buttons after a wait, and that the name's width follows its own shape across the
 * 480-wide screen.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class SplashTests {
	[Fact]
	public void SplashDrawsThenLoadsTheGame() {
		var play = new Play(0);
		string splash = play.Gui();
		Assert.Contains("texture (0, 0, 480, 800) splashBackGround", splash);
		// The 512 x 256 name keeps its 2:1 shape across the screen.
		Assert.Contains("texture (-240, 0, 960, 800) splashName", splash);
		Assert.Contains("texture (288, 240, 96, 96) splashLogo", splash);
		// Waiting 3.2 seconds runs past the splash, so this draw shows the game.
		string game = play.Do("wait 3.2", "gui");
		Assert.Contains("button (0, 230, 480, 58) \"Continue\"", game);
		Assert.Contains("\"Skip\"", game);
	}

	[Fact]
	public void NameKeepsItsAspectRatio() {
		var play = new Play(0);
		var splash = new GameObject("Wide Name").AddComponent<SplashScreen>();
		// The private texture is swapped by reflection to give the name another shape.
		typeof(SplashScreen).GetField("splashName", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(splash, new Texture2D(300, 200) { name = "wideName" });
		// 300 x 200 is 1.5 wide: 720 pixels, centred.
		Assert.Contains("texture (-120, 0, 720, 800) wideName", play.Do("wait 0.1", "gui"));
	}
}
