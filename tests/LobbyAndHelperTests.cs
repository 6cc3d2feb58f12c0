using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A caller of the helpers: its OnGUI runs what the test gives it, in the running game's GUI pass.
public class HelperCaller : MonoBehaviour {
	public Action draw;

	void OnGUI() { draw(); }

	public static void Add(Action draw) { new GameObject("Caller").AddComponent<HelperCaller>().draw = draw; }
}

public class LobbyAndHelperTests {
	static Texture2D Texture(string name) { return new Texture2D(8, 8) { name = name }; }

	[Fact]
	public void LobbyStartsAServerListsItAndJoinsIt() {
		var play = new Play(2);
		// Start Server, then Connect: the host list.
		string hosts = play.Do("tap 100 100", "tap 100 20", "gui");
		Assert.Single(hosts.Split('\n'), l => l.Contains("JohnDoes game"));
		Assert.Contains("\"JohnDoes game 1 / 32\"", hosts);
		Assert.Contains("\"[127.0.0.1:25002", hosts);
		Assert.Contains("\"l33t game for all\"", hosts);
		Assert.DoesNotContain("Start Server", hosts);
		// The row's Connect button joins the host, which now counts the player, once.
		Assert.Contains("\"JohnDoes game 2 / 32\"", play.Do("tap 390 15", "tap 390 15", "gui"));
	}

	[Fact]
	public void HelpersDrawAndAnswerInACallersGuiPass() {
		var play = new Play(2);
		int tabPresses = 0, rowPresses = 0;
		float rowAlpha = 0;
		var item = new BBTabBarItem(new Rect(0, 200, 100, 80), Texture("back"), Texture("icon"), "Tab");
		// A 100 high window on a 400 high list, scrolled down 50.
		var list = new TouchScrollView(new Rect(0, 400, 200, 100), new Vector2(0, 50), new Rect(0, 0, 200, 400), () => {
			rowAlpha = GUI.color.a;
			if (GUI.Button(new Rect(0, 60, 200, 30), "Row")) rowPresses++;
		});
		HelperCaller.Add(() => {
			if (item.RunGUI()) tabPresses++;
			list.RunScrollList();
			GUI.Label(new Rect(0, 600, 100, 20), "After");
		});
		string gui = play.Do("wait 0.1", "gui");
		// The label's size fits its own rect: 90 / 3 characters, capped at 80% of 16.
		Assert.Contains("texture (0, 200, 100, 80) back\nbutton (0, 200, 100, 80) \"\" size 0\ntexture (30, 232, 40, 32) icon\nlabel (5, 212, 90, 16) \"Tab\" size 12", gui);
		Assert.Contains("button (0, 410, 200, 30) \"Row\" size 0\n", gui);
		play.Do("tap 50 240", "tap 100 420");
		Assert.Equal(1, tabPresses);
		Assert.Equal(1, rowPresses);
		// While moving, the list is drawn disabled and does not answer; what follows is enabled.
		list.SetMoving(true);
		gui = play.Do("tap 100 420", "gui");
		Assert.Equal(1, rowPresses);
		Assert.Equal(2, rowAlpha);
		Assert.Contains("button (0, 410, 200, 30) \"Row\" size 0 (disabled)", gui);
		Assert.Contains("label (0, 600, 100, 20) \"After\" size 12\n", gui);
		list.SetMoving(false);
		play.Do("tap 100 420");
		Assert.Equal(2, rowPresses);
	}

	[Fact]
	public void FontSizeIsWidthPerCharacterCappedAtFourFifthsOfTheHeight() {
		// Width per character, rounded down, while it fits the height.
		Assert.Equal(25, BBUtility.GetFontSize(new Rect(0, 0, 100, 50), "abcd"));
		Assert.Equal(33, BBUtility.GetFontSize(new Rect(0, 0, 100, 50), 3));
		Assert.Equal(25, BBUtility.GetFontSize(100, 50, 4));
		// Else 80% of the height, rounded down: 16.8 gives 16.
		Assert.Equal(16, BBUtility.GetFontSize(new Rect(0, 0, 100, 21), "ab"));
		Assert.Equal(16, BBUtility.GetFontSize(new Rect(0, 0, 100, 21), 2));
		Assert.Equal(16, BBUtility.GetFontSize(100, 21, 2));
		// Nothing to fit: 0.
		Assert.Equal(0, BBUtility.GetFontSize(new Rect(0, 0, 100, 50), ""));
		Assert.Equal(0, BBUtility.GetFontSize(new Rect(0, 0, 100, 50), 0));
		Assert.Equal(0, BBUtility.GetFontSize(100, 50, 0));
	}

	[Fact]
	public void TabletIsAPhonePlatformWithADiagonalOfSixInchesOrMore() {
		Host.Reset(null);
		// The player's phone: 3 x 5 inches, a diagonal of 5.8.
		Assert.False(BBUtility.IsTablet());
		// 3.6 x 4.8 inches: exactly 6.
		Host.SetScreen(576, 768, 160, RuntimePlatform.Android);
		Assert.True(BBUtility.IsTablet());
		Host.SetScreen(576, 768, 160, RuntimePlatform.IPhonePlayer);
		Assert.True(BBUtility.IsTablet());
		Host.SetScreen(576, 768, 160, RuntimePlatform.WindowsEditor);
		Assert.False(BBUtility.IsTablet());
		Host.Reset(null);
	}

	[Fact]
	public void TabBarItemPlacesItsPartsByFractionsAndMovesThemTogether() {
		var play = new Play(2);
		int presses = 0;
		// No background texture: the bare button is drawn under the icon and label.
		var item = new BBTabBarItem(new Rect(40, 200, 200, 60), null, Texture("icon"), "Tab");
		// No icon: background, button and label only.
		var plain = new BBTabBarItem(new Rect(300, 200, 100, 80), Texture("back"), null, "Plain");
		HelperCaller.Add(() => {
			if (item.RunGUI()) presses++;
			plain.RunGUI();
		});
		string gui = play.Do("wait 0.1", "gui");
		Assert.Contains("button (40, 200, 200, 60) \"\" size 0\ntexture (100, 224, 80, 24) icon\nlabel (50, 209, 180, 12) \"Tab\" size 9", gui);
		Assert.Contains("texture (300, 200, 100, 80) back\nbutton (300, 200, 100, 80) \"\" size 0\nlabel (305, 212, 90, 16) \"Plain\" size 12", gui);
		Assert.Equal(2, gui.Split('\n').Count(l => l.StartsWith("texture")));
		// Moved down and given another icon: x and sizes kept, the old place no longer answers, nor
		// does a press that slides onto the new place.
		item.SetYPosition(400);
		item.SetIcon(Texture("other"));
		gui = play.Do("tap 140 230", "down 140 230", "move 140 430", "up", "gui");
		Assert.Equal(0, presses);
		Assert.Contains("button (40, 400, 200, 60) \"\" size 0\ntexture (100, 424, 80, 24) other\nlabel (50, 409, 180, 12) \"Tab\" size 9", gui);
		play.Do("tap 140 430");
		Assert.Equal(1, presses);
	}
}
