using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the player runs it, PlayerPrefs in memory; prints and ads lines are captured too.
public class Play {
	readonly StringWriter output = new StringWriter();
	readonly Session session;

	public Play(int level) {
		Console.SetOut(output);
		session = new Session(output);
		session.Start(level, null);
	}

	// Level 1 with the tutorial skipped, as a returning player sees it.
	public static Play Game() {
		var play = new Play(1);
		play.Do("tap 240 760");
		return play;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string c in commands) session.Run(c);
		return output.ToString();
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
}
