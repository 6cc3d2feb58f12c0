/*
 * Drives the running game through Play's scripted taps, waits and queries to check the Add Dice
 * panel, the board and camera tabs, the light slider, the bomb, the landing sounds and the dice
 * skins. Each test starts a game with Play.Game and reads its results from scene objects,
 * PlayerPrefs and the GUI list that Host records. Tests that pass a temp file start a second game
 * on that same file to see what carried over, then delete the file. The static helpers at the end
 * read a named object's texture name, collect the buttons of the last window drawn, and poll frame
 * by frame until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LookAndAddTests {
	/// <summary>
	/// The 91-wide selection mark; the x is filled in per colour button, so a mark at 272 covers
	/// 272 to 363, and a tap at 317 falls near its middle.
	/// </summary>
	const string Selected = "texture ({0}, 528, 91, 91) selected";

	[Fact]
	public void AddDiceAddsTheChosenColourKeepsItAndStopsAtTheMost() {
		string file = Play.TempFile();
		var play = Play.Game(file);
		// The panel opens with the mark at x 181, and the tap at 317 moves it to the button at
		// 272.
		Assert.Contains(string.Format(Selected, 181), play.Do(Play.AddDice, "gui"));
		Assert.Contains(string.Format(Selected, 272), play.Do("tap 317 573", "gui"));
		// A tap on the type row adds the die and closes the panel, so no window is drawn
		// afterwards.
		Assert.DoesNotContain("window", play.Do("tap 45 664", "wait 0.1", "gui"));
		var die = Play.Dice().Single(d => d.GetComponent<FourSidedDieController>() != null);
		Assert.Equal("leopardOrange", Play.Skin(die));
		// The two starting dice plus the one just added.
		Assert.Equal(3, Play.Dice().Length);
		// A press above the panel closes it.
		Assert.DoesNotContain("window", play.Do(Play.AddDice, "tap 240 200", "gui"));

		// A new game on the same file opens the panel with the mark still at 272, so the chosen
		// colour was kept.
		play = Play.Game(file);
		Assert.Contains(string.Format(Selected, 272), play.Do(Play.AddDice, "gui"));
		play.Do("tap 240 200");
		var room = Play.Find<RoomController>("Room");
		// The two starting dice and 18 more make 20.
		for (int i = 0; i < 18; i++) room.AddDice(6, "leopardRed");
		// With 20 dice on the table, the panel shows a notice in place of the type buttons.
		string notice = play.Do(Play.AddDice, "gui");
		Assert.Contains("\"The most dice are already on the table.\"", notice);
		Assert.DoesNotContain("fourSidedButton", notice);
		Assert.DoesNotContain("Continue", play.Do("tap 240 490", "gui"));
		System.IO.File.Delete(file);
	}

	[Fact]
	public void BoardCyclesTheThreeSetsAndIsKept() {
		string file = Play.TempFile();
		var play = Play.Game(file);
		// Each Board press steps to the next set, from 0 to 1 to 2 and back to 0. Ground and table
		// show the same set number.
		foreach (int set in new[] { 1, 2, 0, 1 }) {
			play.Do(Play.Board);
			Assert.Equal("backGrounds" + set + " boards" + set, Texture("Ground") + " " + Texture("Table"));
		}
		// After four presses the set is 1, and a new game on the file starts there.
		Play.Game(file);
		Assert.Equal("boards1", Texture("Table"));
		System.IO.File.Delete(file);
	}

	[Fact]
	public void CameraTabPlaysTheBackCameraOnTheBoard() {
		var play = Play.Game();
		// The first press puts a playing WebCamTexture on the table. The second press stops it and
		// restores boards0.
		play.Do(Play.CameraTab);
		var picture = Assert.IsType<WebCamTexture>(GameObject.Find("Table").renderer.material.mainTexture);
		Assert.True(picture.isPlaying);
		play.Do(Play.CameraTab);
		Assert.False(picture.isPlaying);
		Assert.Equal("boards0", Texture("Table"));
		// The camera is turned on and then Board is pressed: the first picture stays stopped, and
		// the board moves one step from the restored boards0 to set 1.
		play.Do(Play.CameraTab, Play.Board);
		Assert.False(picture.isPlaying);
		Assert.Equal("boards1", Texture("Table"));
	}

	[Fact]
	public void SliderRunsTheLightThroughItsColours() {
		var play = Play.Game();
		var light = Play.Find<Light>("Floor Light");
		// Six taps along the slider row at y 48, 57.6 apart; 287.9 sits just under 5 × 57.6 = 288.
		// Each tap's light colour is compared through Color.ToString, which uses two decimals.
		string[] x = { "0", "57.6", "115.2", "172.8", "230.4", "287.9" };
		string[] colour = { "1.00, 1.00, 1.00", "1.00, 0.92, 0.02", "0.00, 1.00, 0.00", "0.00, 1.00, 1.00", "0.00, 0.00, 1.00", "1.00, 0.00, 0.00" };
		for (int i = 0; i < x.Length; i++) {
			play.Do("tap " + x[i] + " 48");
			Assert.Equal("RGBA(" + colour[i] + ", 1.00)", light.color.ToString());
		}
	}

	[Fact]
	public void BombHissesBlastsBoomsPushesTheDiceAndGoes() {
		var play = Play.Game();
		play.Roll();
		// The second press adds no second bomb while one exists.
		play.Do(Play.Bomb, Play.Bomb);
		Assert.Single(Host.Scene, o => o.name == "Bomb(Clone)");
		var bomb = GameObject.Find("Bomb(Clone)");
		var sound = bomb.GetComponent<AudioSource>();
		var die = Play.Dice()[0].rigidbody;
		// The die's velocity before the blast; the test compares against it after the boom.
		Vector3 before = die.velocity;
		Until(play, () => sound.isPlaying);
		Assert.Equal("hiss", sound.clip.name);
		Assert.True(bomb.transform.GetComponentInChildren<ParticleSystem>().isPlaying);
		Until(play, () => sound.clip.name == "boom");
		// The hiss and the boom leave the die's velocity as it was.
		Assert.Equal(before, die.velocity);
		Until(play, () => bomb == null);
		// Pushed away from the blast, whichever way the die is turned.
		Vector3 away = die.transform.position - GameObject.Find("Explosion(Clone)").transform.position;
		// The added velocity points away from the blast across the table and down by a fixed 25.
		// For example, a die 3 units to the right of the blast gives the direction of (3, -25, 0).
		HandlingTests.Near(new Vector3(away.x, -25, away.z).normalized, (die.velocity - before).normalized);
		// Once the bomb is gone, Bomb adds a new one.
		play.Do(Play.Bomb);
		Assert.NotNull(GameObject.Find("Bomb(Clone)"));
	}

	[Fact]
	public void BombAddedWhileRollingIsThrownWithTheDice() {
		var play = Play.Game();
		// Added during the roll, the bomb hangs under Hand, kinematic and silent, even after 3.5
		// s.
		play.Do(Play.Bomb, "wait 3.5");
		var bomb = GameObject.Find("Bomb(Clone)");
		Assert.Equal("Hand", bomb.transform.parent.name);
		Assert.True(bomb.rigidbody.isKinematic);
		Assert.False(bomb.GetComponent<AudioSource>().isPlaying);
		// The drag and release throw it: it is unparented and given back to physics, and 3.2 s
		// later it has exploded.
		play.Do("down 240 300", "move 260 320", "move 280 340", "up");
		Assert.Null(bomb.transform.parent);
		Assert.False(bomb.rigidbody.isKinematic);
		play.Do("wait 3.2");
		Assert.True(bomb == null);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void LandingDicePlayTheirThreeClipsInTurn() {
		var play = Play.Game();
		// Counts the impacts heard by each die, keyed by the die object.
		var landings = Play.Dice().ToDictionary(d => d, d => 0);
		for (int roll = 0; roll < 3; roll++) {
			play.Do(Play.ReRoll);
			play.Roll();
			// Stacked: the lower die meets the table, then the upper die; the upper one only the lower.
			var dice = Play.Dice().OrderBy(d => d.transform.position.y).ToArray();
			// Each roll adds 2 to the lower die and 1 to the upper one. The expected clip is
			// dieOnDie((count - 1) mod 3). After roll 1 the lower die has 2 impacts and plays
			// dieOnDie1; after roll 2 it has 4 and plays dieOnDie0.
			landings[dice[0]] += 2;
			landings[dice[1]] += 1;
			foreach (var d in dice) Assert.Equal("dieOnDie" + (landings[d] - 1) % 3, d.GetComponent<AudioSource>().clip.name);
		}
	}

	[Fact]
	public void DiceShowTheirColourSkinAndTypeNumbers() {
		var play = Play.Game();
		// Both rows hold the same x values in different orders, so each added die pairs a colour
		// with a type as in look.
		string[] colourX = { "45", "226", "136", "317", "407", "466" };
		string[] typeX = { "45", "136", "226", "317", "407", "466" };
		for (int i = 0; i < 6; i++) play.Do(Play.AddDice, "tap " + colourX[i] + " 573", "tap " + typeX[i] + " 664");
		play.Do("wait 0.1");
		var look = new Dictionary<int, string> { { 4, "leopardRed fourSideNumbers" }, { 6, "leopardBlue white" },
			{ 8, "leopardGreen eightSideNumbers" }, { 10, "leopardOrange tenSideNumbers" },
			{ 12, "leopardPurple twelveSideNumbers" }, { 20, "swirlRed twentySideNumbers" } };
		// The two starting dice plus six added ones. The starting six-sided dice match the same
		// entry as the added one.
		Assert.Equal(8, Play.Dice().Length);
		foreach (var die in Play.Dice()) {
			Material[] m = die.transform.GetComponentInChildren<Renderer>().materials;
			// The first material holds the skin and the second holds the numbers.
			Assert.Equal(look[die.GetComponent<DieController>().GetNumberSides()], m[0].mainTexture.name + " " + m[1].mainTexture.name);
		}
	}

	[Fact]
	public void ColourRowShowsOnlyThePacksWhoseFlagIsOne() {
		var play = Play.Game();
		// With the swirl and leather flags at 0, the row shows the other four packs' five colours
		// each, in this order. The flag names differ from the colour prefixes, for example mudPack
		// and muddy.
		PlayerPrefs.SetInt("swirlPack", 0);
		PlayerPrefs.SetInt("leatherPack", 0);
		play.Do(Play.AddDice);
		var shown = from pack in new[] { "leopard", "muddy", "stone", "foggy" }
			from c in new[] { "Red", "Green", "Blue", "Orange", "Purple" } select pack + c;
		Assert.Equal(shown, ColourButtons());
		// The chosen colour's pack hidden too: no colours, no mark.
		PlayerPrefs.SetInt("leopardPack", 0);
		PlayerPrefs.SetInt("mudPack", 0);
		PlayerPrefs.SetInt("stonePack", 0);
		PlayerPrefs.SetInt("fogPack", 0);
		// One frame, so the row is drawn again with the new flags.
		play.Do("wait 0.1");
		Assert.Empty(ColourButtons());
		Assert.DoesNotContain(Host.Drawn, d => d.text == "selected");
	}

	[Fact]
	public void EveryPackColourGivesTheDieItsOwnSkin() {
		var play = Play.Game();
		var textures = Play.Find<MenuTextureController>("TextureController");
		// ToDictionary throws on a repeated name, so the 30 entries are 30 distinct colour names.
		var skins = new[] { textures.GetLeopardPack(), textures.GetSwirlPack(), textures.GetMudPack(), textures.GetStonePack(),
			textures.GetFogPack(), textures.GetLeatherPack() }.SelectMany(p => p).ToDictionary(c => c.GetName(), c => c.GetColor());
		Assert.Equal(30, skins.Count);
		var room = Play.Find<RoomController>("Room");
		foreach (string name in skins.Keys) room.AddDice(6, name);
		// A name outside the packs, as a restored die without a saved colour has, leaves the model's skin.
		room.AddDice(6, "white");
		play.Do("wait 0.1");
		foreach (var die in Play.Dice()) {
			string colour = die.GetComponent<DieController>().GetDieColor();
			Texture skin = die.transform.GetComponentInChildren<Renderer>().materials[0].mainTexture;
			// The die outside the packs has no main texture. Every other die uses the exact
			// texture object of its pack colour.
			if (colour == "white") Assert.Null(skin);
			else Assert.Same(skins[colour], skin);
		}
	}

	/// <summary>
	/// The name of the main texture on the named object's material.
	/// </summary>
	static string Texture(string name) { return GameObject.Find(name).renderer.material.mainTexture.name; }

	// The buttons of the colour row: the last window drawn.
	static IEnumerable<string> ColourButtons() {
		var drawn = Host.Drawn.ToList();
		// If no window was drawn, FindLastIndex gives -1, so every button drawn is counted.
		return drawn.Skip(drawn.FindLastIndex(d => d.kind == "window") + 1).Where(d => d.kind == "button").Select(d => d.text).ToList();
	}

	// Runs frame by frame until done (the bomb's delay is random), at most 3 s.
	static void Until(Play play, Func<bool> done) {
		// At most 90 waits of 0.03 s, which is 2.7 s of game time. The last check fails the test
		// if the condition never held.
		for (int i = 0; i < 90 && !done(); i++) play.Do("wait 0.03");
		Assert.True(done());
	}
}
