/*
 * The start: `dotnet run --project player [-- LEVEL] [--prefs FILE]` builds level 0 (the splash
 * screen) or the level given, then reads commands from standard input until the game quits or the
 * input ends. PlayerPrefs are kept in playerprefs.txt in the working folder unless told otherwise.
 */
using System;

public static class Program {
	public static void Main(string[] args) {
		int level = 0;
		string prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--prefs") prefs = args[++i];
			else level = int.Parse(args[i]);
		}
		var session = new Session(Console.Out);
		session.Start(level, prefs);
		string line;
		while ((line = Console.ReadLine()) != null && session.Run(line)) {
		}
	}
}
