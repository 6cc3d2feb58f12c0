/*
 * Xunit tests that drive the game through the Play helper, feeding it scripted input commands such
 * as down, move, up, tap and wait, then reading the text that "gui" returns and the dice's
 * transforms and components. They cover the tutorial's prompts and saved completion, dice
 * following the hand and landing, re-rolling with locked dice, and the per-type stats rows. Top
 * and Highest read the scene directly, so expected numbers come from where the dice actually came
 * to rest.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The first-run tutorial, rolling, re-rolling and the stats.
public class GameTests {
	/// <summary>
	/// The face at index i carries the number i + 1, so a child named "Three" is at index 2 and
	/// reads as 3.
	/// </summary>
	static readonly string[] faces = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
		"Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen", "Twenty" };

	// The number on the side that faces up.
	static int Top(GameObject die) {
		// A die's direct children are enumerated through Transform, and the face child with the
		// greatest world y is the one facing up.
		Transform top = die.transform.Cast<Transform>().Where(t => faces.Contains(t.name)).OrderBy(t => t.position.y).Last();
		return Array.IndexOf(faces, top.name) + 1;
	}

	/// <summary>
	/// The die lying highest, used as the one the tutorial has the player pick up and drag.
	/// </summary>
	static GameObject Highest() { return Play.Dice().OrderBy(d => d.transform.position.y).Last(); }

	[Fact]
	public void TutorialWalksThroughItsStepsThenStaysDone() {
		// A prefs file of its own, so a second Play made on the same file shows whether the
		// finished tutorial was saved.
		string prefs = Play.TempFile();
		var play = new Play(1, prefs);
		// Touch is off until the second step, and comes back half a second into it.
		Assert.Contains("Welcome", play.Do("down 240 300", "up", "gui"));
		Assert.Contains("Touch the table", play.Do("tap 240 260", "down 240 300", "up", "gui"));
		Assert.Contains("let go", play.Do("wait 0.6", "down 240 300", "move 280 340", "gui"));
		Assert.Contains("pick one up", play.Do("up", "wait 1", "gui"));
		Assert.Contains("remove icon", play.Do("tap 240 260", "wait 0.6", "gui"));
		// Presses on the screen point of the highest die, drags it to 400 620 and lets go.
		Assert.Contains("That's it", play.Do("down " + Play.At(Highest()), "move 400 620", "up", "gui"));
		// After the last prompt a tap ends the tutorial: the game's "Re-roll" button shows and the
		// Skip button is gone.
		string game = play.Do("tap 240 260", "gui");
		Assert.Contains("\"Re-roll\"", game);
		Assert.DoesNotContain("Skip", game);
		// A fresh Play on the same prefs file opens straight into the game, so completion outlived
		// the first session.
		Assert.Contains("\"Re-roll\"", new Play(1, prefs).Gui());
		System.IO.File.Delete(prefs);
	}

	[Fact]
	public void SkipEndsTheTutorial() {
		var play = new Play(1);
		string game = play.Do(Play.Skip, "gui");
		Assert.Contains("\"Menu\"", game);
		Assert.DoesNotContain("Welcome", game);
		// Skipping stores 1 under the "newtut" key, the same mark the finished tutorial leaves.
		Assert.Equal(1, PlayerPrefs.GetInt("newtut", 0));
	}

	[Fact]
	public void TutorialStepRules() {
		var play = new Play(1);
		var tutorial = Play.Find<Tutorial>("Main Camera");
		// Each prompt check first lets 0.1 s of frames run, so the tutorial can act on the last
		// Done call before the gui is read.
		Func<string> prompt = () => play.Do("wait 0.1", "gui");
		// Expected sequence: Done(2) leaves the first prompt in place, Done(-1) moves on, Done(2)
		// moves on once but not a second time, Done(5) jumps to the last prompt, and Done(-3)
		// turns the tutorial off.
		tutorial.Done(2);
		Assert.Contains("Welcome", prompt());
		tutorial.Done(-1);
		Assert.Contains("Touch the table", prompt());
		tutorial.Done(2);
		Assert.Contains("let go", prompt());
		tutorial.Done(2);
		Assert.Contains("let go", prompt());
		tutorial.Done(5);
		Assert.Contains("That's it", prompt());
		tutorial.Done(-3);
		play.Do("wait 0.1");
		Assert.False(Play.Find<InputController>("Main Camera").IsTutorialOn());
	}

	[Fact]
	public void DiceFollowTheHandAndLandShowingTheirSum() {
		var play = Play.Game();
		// While the finger stays down and moves, every die hangs from the "Hand" object.
		play.Do("down 240 300", "move 260 320", "move 280 340");
		Transform hand = GameObject.Find("Hand").transform;
		Assert.All(Play.Dice(), d => Assert.Equal(hand, d.transform.parent));
		play.Do("up", "wait 1");
		Assert.All(Play.Dice(), d => {
			Assert.Null(d.transform.parent);
			Assert.False(d.rigidbody.isKinematic);
			// Height 0 to 2 means each die came to rest on the table, not still in the air.
			Assert.InRange(d.transform.position.y, 0, 2);
		});
		int sum = Play.Dice().Sum(Top);
		// The button's label is the sum of the up faces over the maximum total, 12 for this
		// scene's dice.
		Assert.Contains("button (288, 0, 96, 96) \"" + sum + " / 12\"", play.Gui());
	}

	[Fact]
	public void ReRollBringsUnlockedDiceBackUnlessAllAreLocked() {
		var play = Play.Game();
		play.Roll();
		GameObject[] dice = Play.Dice();
		Vector3 before = dice[0].transform.eulerAngles;
		play.Do(Play.ReRoll);
		var input = Play.Find<InputController>("Main Camera");
		Assert.True(input.GetRolling());
		Assert.All(dice, d => {
			// Compared as strings because ToString rounds to one decimal, so tiny float errors do
			// not fail the test.
			Assert.Equal("(0.0, 15.0, 0.0)", d.transform.position.ToString());
			Assert.True(d.rigidbody.isKinematic);
		});
		// Re-rolling gives the die a new random orientation.
		Assert.NotEqual(before.ToString(), dice[0].transform.eulerAngles.ToString());
		play.Roll();
		foreach (GameObject d in dice) d.GetComponent<DieController>().SetLocked(true);
		// With every die locked, a re-roll must start no roll and leave each die where it landed.
		Vector3 landed = dice[0].transform.position;
		play.Do(Play.ReRoll);
		Assert.False(input.GetRolling());
		Assert.Equal(landed, dice[0].transform.position);
		// A removed die no longer counts.
		dice[1].GetComponent<DieController>().SetLocked(false);
		UnityEngine.Object.Destroy(dice[1]);
		// The wait lets a frame end, since Destroy only queues the die; after that, only locked
		// dice remain, so there is still nothing to re-roll.
		play.Do("wait 0.1", Play.ReRoll);
		Assert.False(input.GetRolling());
	}

	[Fact]
	public void StatsShowARowPerDieTypeUntilTapped() {
		var play = Play.Game();
		Play.Find<RoomController>("Room").AddDice(4, "leopardRed");
		play.Roll();
		// Expected totals are read per side count from where the dice actually landed.
		int four = Play.Dice().Where(d => d.GetComponent<DieController>().GetNumberSides() == 4).Sum(Top);
		int six = Play.Dice().Where(d => d.GetComponent<DieController>().GetNumberSides() == 6).Sum(Top);
		string stats = play.Do(Play.Stats, "gui");
		// One row per die type, each 96 high and stacked from y 96, with that type's sum over its
		// maximum.
		Assert.Contains("button (0, 96, 480, 96) \"4-Sided = " + four + " / 4\"", stats);
		Assert.Contains("button (0, 192, 480, 96) \"6-Sided = " + six + " / 12\"", stats);
		// A tap on the stats closes them.
		Assert.DoesNotContain("Sided =", play.Do("tap 240 150", "gui"));
	}
}
