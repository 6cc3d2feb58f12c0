using Xunit;

public class SplashTests {
	[Fact]
	public void SplashDrawsThenLoadsTheGame() {
		var play = new Play(0);
		string splash = play.Do("gui");
		Assert.Contains("texture (0, 0, 480, 800) splashBackGround", splash);
		Assert.Contains("splashName", splash);
		Assert.Contains("splashLogo", splash);
		string game = play.Do("wait 3.2", "gui");
		Assert.Contains("button (0, 230, 480, 58) \"Continue\"", game);
		Assert.Contains("\"Skip\"", game);
	}
}
