using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the player runs it, PlayerPrefs in memory unless a file is named; what the game
// prints (print(), ads lines) is captured with the commands' output.
public class Play {
	// Where the screen's controls are, in the player's coordinates.
	public const string ReRoll = "tap 48 750", AddDice = "tap 144 750", Board = "tap 240 750", CameraTab = "tap 336 750",
		MenuTab = "tap 432 750", Bomb = "tap 432 48", Stats = "tap 336 48", Skip = "tap 240 760";

	readonly StringWriter output = new StringWriter();
	readonly Session session;

	public Play(int level, string prefsFile = null) {
		Console.SetOut(output);
		session = new Session(output);
		session.Start(level, prefsFile);
	}

	// Level 1 with the tutorial skipped, as a returning player sees it.
	public static Play Game(string prefsFile = null) {
		var play = new Play(1, prefsFile);
		if (PlayerPrefs.GetInt("newtut", 0) == 0) play.Do(Skip);
		return play;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string c in commands) session.Run(c);
		return output.ToString();
	}

	public string Gui() { return Do("gui"); }

	// Presses the table away from the dice, drags, lets go and waits for the dice to land.
	public void Roll() { Do("down 240 300", "move 260 320", "move 280 340", "up", "wait 1"); }

	public static GameObject[] Dice() { return GameObject.FindGameObjectsWithTag("die"); }

	/// <summary>Where an object shows on the screen, as "X Y" for a command.</summary>
	public static string At(GameObject go) {
		Vector2 p = Host.OnScreen(go.transform.position);
		return string.Format("{0:0} {1:0}", p.x, p.y);
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Skin(GameObject die) { return die.transform.GetComponentInChildren<Renderer>().materials[0].mainTexture.name; }

	public static string TempFile() {
		string path = Path.GetTempFileName();
		File.Delete(path);
		return path;
	}
}
