/*
 * Drives the pause menu and its save, load, quit and back-key paths with Play's taps and keys.
 * Each test checks the drawn GUI, Time.timeScale, the logged ad calls and the save keys in
 * PlayerPrefs. Other tests call DiceDataController directly, to cover slot filling and the
 * last-roll keys that the room reads when level 1 loads. The ad test reaches the controller's
 * private interstitial by reflection. Its finally block clears the delegate and loads an ad again,
 * so later tests find one loaded.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MenuTests {
	// Menu rows, save dialog and exit question buttons, load menu rows (slot 0 at y 92, 62 apart).
	const string Continue = "tap 240 220", SaveDice = "tap 240 340", LoadDice = "tap 240 460", Quit = "tap 240 580",
		DialogRight = "tap 336 490", DialogLeft = "tap 144 490", LoadBack = "tap 240 712";
	/// <summary>
	/// The size suffix makes MenuShown match only the menu's Continue label.
	/// </summary>
	const string MenuShown = "label (48, 160, 384, 120) \"Continue\" size 42", HudShown = "label (389, 718, 86, 19) \"Menu\"";

	// Each die as "sides skin", sorted.
	static string DiceSet() {
		// Sorting makes the string independent of the order of Play.Dice.
		return string.Join(", ", Play.Dice().Select(d => d.GetComponent<DieController>().GetSidesAsString() + " " + Play.Skin(d)).OrderBy(s => s));
	}

	[Fact]
	public void MenuPausesWithBannerAndContinueResumes() {
		var play = Play.Game();
		string menu = play.Do(Play.MenuTab, "gui");
		Assert.Contains("ads: banner shown", menu);
		// An open menu pauses the game; Continue sets the time scale back to 1.
		Assert.Equal(0, Time.timeScale);
		foreach (string row in new[] { "(48, 160, 384, 120) \"Continue\"", "(48, 280, 384, 120) \"Save Dice\"", "(48, 400, 384, 120) \"Load Dice\"", "(48, 520, 384, 120) \"Quit\"" })
			Assert.Contains("label " + row, menu);
		Assert.DoesNotContain(HudShown, menu);
		string game = play.Do(Continue, "gui");
		Assert.Contains("ads: banner destroyed", game);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains(HudShown, game);
	}

	[Fact]
	public void SaveDiceKeepsTheTypedNameAndBackSavesNothing() {
		var play = Play.Game();
		string dialog = play.Do(Play.MenuTab, SaveDice, "type abcdefghijklmnopqrstuvwxyz", "gui");
		Assert.Contains("\"Enter a name for the saved dice:\"", dialog);
		// Of the 26 letters typed, only the first 24, a to x, are kept.
		Assert.Contains("textarea (48, 423, 384, 46) \"abcdefghijklmnopqrstuvwx\"", dialog);
		string saved = play.Do(DialogRight, "gui");
		Assert.Contains("ads: interstitial shown", saved);
		Assert.Contains(MenuShown, saved);
		// The first save goes to the keys prefixed save1. The two starting six-sided dice add up
		// to 2 across the two sixSided keys.
		Assert.Equal("abcdefghijklmnopqrstuvwx", PlayerPrefs.GetString("save1name"));
		Assert.Equal(2, PlayerPrefs.GetInt("save1sixSided1", 0) + PlayerPrefs.GetInt("save1sixSided2", 0));
		// The left button leaves the dialog without saving: save2 stays 0 and no interstitial is
		// shown.
		string back = play.Do(SaveDice, "type Other", DialogLeft, "gui");
		Assert.DoesNotContain("interstitial", back);
		Assert.Contains(MenuShown, back);
		Assert.Equal(0, PlayerPrefs.GetInt("save2", 0));
	}

	[Fact]
	public void LoadDiceReloadsThatSetAndDeleteEmptiesTheSlot() {
		var play = Play.Game();
		// The first colour and the first type give a four-sided leopardRed die.
		play.Do(Play.AddDice, "tap 45 570", "tap 45 660");
		string set = DiceSet();
		Assert.Contains("fourSided leopardRed", set);
		// Saves the three dice as Mixed, then adds a fourth, so the load has something to replace.
		play.Do(Play.MenuTab, SaveDice, "type Mixed", DialogRight, Continue, Play.AddDice, "tap 135 660");
		Assert.Equal(4, Play.Dice().Length);
		string list = play.Do(Play.MenuTab, LoadDice, "gui");
		Assert.Contains("button (120, 62, 240, 60) \"Mixed\"", list);
		Assert.Contains("button (360, 62, 80, 60) \"Delete\"", list);
		// One used slot of ten leaves nine rows reading Empty.
		Assert.Equal(9, list.Split('\n').Count(l => l.Contains("\"Empty\"")));
		// Loading slot 0 brings back exactly the saved set, with every die at (0, 15, 0).
		string loaded = play.Do("tap 240 92");
		Assert.Contains("ads: interstitial shown", loaded);
		Assert.Equal(set, DiceSet());
		Assert.All(Play.Dice(), d => Assert.Equal(new Vector3(0, 15, 0), d.transform.position));
		// Delete on slot 0's row clears save1 and shows the row as Empty.
		string deleted = play.Do(Play.MenuTab, LoadDice, "tap 400 92", "gui");
		Assert.Contains("button (120, 62, 240, 60) \"Empty\"", deleted);
		Assert.Equal(0, PlayerPrefs.GetInt("save1", 0));
		Assert.Contains(MenuShown, play.Do(LoadBack, "gui"));
	}

	[Fact]
	public void QuitYesKeepsTheDiceForTheNextStart() {
		string file = Play.TempFile();
		var play = Play.Game(file);
		// A green twelve-sided die, to tell the restored set apart from the starting one.
		play.Do(Play.AddDice, "tap 135 570", "tap 405 660");
		string set = DiceSet();
		Assert.Contains("twelveSided leopardGreen", set);
		string asked = play.Do(Play.MenuTab, Quit, "gui");
		Assert.Contains("label (48, 285, 384, 184) \"Do you want to quit?\"", asked);
		// The left button answers no and returns to the menu without quitting.
		Assert.Contains(MenuShown, play.Do(DialogLeft, "gui"));
		Assert.False(Host.QuitCalled);
		play.Do(Quit, DialogRight);
		Assert.True(Host.QuitCalled);
		// The next game on the same file restores the set, with each die kinematic at (0, 15, 0).
		Play.Game(file);
		Assert.Equal(set, DiceSet());
		Assert.All(Play.Dice(), d => {
			Assert.Equal(new Vector3(0, 15, 0), d.transform.position);
			Assert.True(d.rigidbody.isKinematic);
		});
		System.IO.File.Delete(file);
	}

	[Fact]
	public void BackKeysCloseTheOpenLayerInTurn() {
		var tutorial = new Play(1);
		// Here the first Escape asks to quit, and the second closes the question and shows
		// Continue.
		Assert.Contains("\"Do you want to quit?\"", tutorial.Do("key Escape", "gui"));
		string back = tutorial.Do("key Escape", "gui");
		Assert.DoesNotContain("quit?", back);
		Assert.Contains("\"Continue\"", back);

		var play = Play.Game();
		// Each Escape closes the topmost layer. The panel closes, then the save dialog and load
		// menu go back to the menu, then the menu resumes, then the game asks to quit.
		Assert.DoesNotContain("window", play.Do(Play.AddDice, "key Escape", "gui"));
		play.Do(Play.MenuTab, SaveDice);
		Assert.Contains(MenuShown, play.Do("key Escape", "gui"));
		play.Do(LoadDice);
		Assert.Contains(MenuShown, play.Do("key Escape", "gui"));
		string resumed = play.Do("key Escape", "gui");
		Assert.Contains(HudShown, resumed);
		// The carriage returns are removed so that the two log lines compare with a plain newline.
		Assert.Contains("ads: banner hidden\nads: banner destroyed", resumed.Replace("\r", ""));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("\"Do you want to quit?\"", play.Do("key Escape", "gui"));
		play.Do(DialogLeft, Play.MenuTab, SaveDice);
		// The Menu key closes the dialog and then the menu, like Escape.
		Assert.Contains(MenuShown, play.Do("key Menu", "gui"));
		string closed = play.Do("key Menu", "gui");
		Assert.Contains(HudShown, closed);
		Assert.Contains("ads: banner hidden\nads: banner destroyed", closed.Replace("\r", ""));
		// The Menu key opens the menu as the Menu tab does, and its buttons work.
		string opened = play.Do("key Menu", "gui");
		Assert.Contains(MenuShown, opened);
		Assert.Contains("ads: banner shown", opened);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("\"Enter a name for the saved dice:\"", play.Do(SaveDice, "gui"));
		Assert.Contains(HudShown, play.Do("key Menu", Continue, "gui"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AdsShowTheBannerWithTheMenuAndAFreshInterstitialAfterEach() {
		var play = Play.Game();
		BBAdController ads = BBAdController.GetInstance();
		// The private interstitialView field, read so that the test can tell one interstitial
		// object from the next.
		FieldInfo interstitial = typeof(BBAdController).GetField("interstitialView", BindingFlags.Instance | BindingFlags.NonPublic);
		int told = 0;
		ads.SetAdDelegate(() => told++);
		try {
			Assert.Contains("ads: banner shown", play.Do(Play.MenuTab));
			// The delegate is called once, when the banner is shown.
			Assert.Equal(1, told);
			Assert.Contains("ads: banner hidden\nads: banner destroyed", play.Do(SaveDice).Replace("\r", ""));
			var first = interstitial.GetValue(ads);
			Assert.Contains("ads: interstitial shown", play.Do("type One", DialogRight));
			// Showing the interstitial replaces it with a new object.
			Assert.NotSame(first, interstitial.GetValue(ads));
			Assert.Contains("ads: interstitial shown", play.Do(SaveDice, "type Two", DialogRight));
			// Not loaded: nothing shows.
			((InterstitialAd)interstitial.GetValue(ads)).Destroy();
			Assert.DoesNotContain("shown", play.Do(SaveDice, "type Three", DialogRight));
			Assert.Equal(3, new DiceDataController().GetUsedSlots());
		} finally {
			ads.SetAdDelegate(null);
			((InterstitialAd)interstitial.GetValue(ads)).LoadAd(new AdRequest.Builder().Build());
		}
	}

	[Fact]
	public void SaveSlotsFillTheFirstFreeAndStopAtTen() {
		var play = Play.Game();
		var data = new DiceDataController();
		GameObject[] dice = Play.Dice();
		for (int i = 0; i < 3; i++) Assert.True(data.SaveDice("s" + i, dice));
		// Index 1 is the second save, kept under the save2 keys. Deleting it gives the pattern
		// below and clears its dice keys.
		data.DeleteDice(1);
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 0, 0, 0, 0 }, data.GetSaves());
		Assert.Equal(2, data.GetUsedSlots());
		Assert.Equal(0, PlayerPrefs.GetInt("save2sixSided1", 0));
		// The next save takes the first free index, 1, so it is named under save2.
		Assert.True(data.SaveDice("again", dice));
		Assert.Equal("again", PlayerPrefs.GetString("save2name"));
		for (int i = 3; i < 10; i++) Assert.True(data.SaveDice("s" + i, dice));
		// The seven further saves fill all ten slots, so an eleventh returns false.
		Assert.False(data.SaveDice("eleventh", dice));
		Assert.Equal(10, data.GetUsedSlots());
		// With every slot full, the save dialog shows a notice and no text area. A press at 240
		// 490 closes it without an ad and goes back to the menu.
		string full = play.Do(Play.MenuTab, SaveDice, "gui");
		Assert.Contains("\"All save slots are full. Delete a saved set first.\"", full);
		Assert.DoesNotContain("textarea", full);
		string closed = play.Do("tap 240 490", "gui");
		Assert.DoesNotContain("interstitial", closed);
		Assert.Contains(MenuShown, closed);
	}

	[Fact]
	public void LastRollKeysAreWhatTheRoomReadsBack() {
		var play = Play.Game();
		var room = Play.Find<RoomController>("Room");
		room.AddDice(8, "muddyOrange");
		// With these two added, the table holds four dice.
		room.AddDice(12, "swirl");
		play.Do("wait 0.1");
		var data = new DiceDataController();
		data.SaveLastUsedRoll(Play.Dice());
		// The null entry adds nothing to the saved set "two".
		data.SaveDice("two", new[] { Play.Dice()[0], null, Play.Dice()[3] });
		string two = "sixSided leopardBlue, twelveSided swirl";
		string all = DiceSet();
		// Loading level 1 again rebuilds the table from the last-roll keys, giving the same four
		// dice.
		Application.LoadLevel(1);
		play.Do("wait 0.1");
		Assert.Equal(all, DiceSet());
		// Fewer dice clear the earlier keys; a load replaces them all.
		data = new DiceDataController();
		// A last roll of one die leaves only that die after the reload, so no keys of the earlier
		// four are read.
		data.SaveLastUsedRoll(new[] { Play.Dice()[2] });
		Application.LoadLevel(1);
		play.Do("wait 0.1");
		Assert.Single(Play.Dice());
		// Loading slot 0 replaces the table with the set saved as "two".
		new DiceDataController().LoadDice(0);
		play.Do("wait 0.1");
		Assert.Equal(two, DiceSet());
	}
}
