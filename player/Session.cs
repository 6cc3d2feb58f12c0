/*
 * Plays the game from typed commands, one a line, as a phone's touches and keys; `gui` and `scene`
 * print what the screen shows. Coordinates are screen pixels from the top left, as the GUI draws.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Session {
	TextWriter output;

	public Session(TextWriter output) {
		this.output = output;
	}

	// Builds a level and shows its first frame; PlayerPrefs live in prefsFile (null: in memory).
	public void Start(int level, string prefsFile) {
		Host.Reset(prefsFile);
		Levels.Register();
		Host.LoadLevel(level);
		Host.Frame();
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public bool Run(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0]) {
			case "tap":
				Host.SetFingers(Point(words, 1));
				Host.Frame();
				Host.SetFingers();
				Host.Frame();
				// A button acts when released; the next frame shows what it did.
				Host.Frame();
				break;
			case "down":
			case "move":
				Host.SetFingers(Point(words, 1));
				Host.Frame();
				break;
			case "up":
				Host.SetFingers();
				Host.Frame();
				Host.Frame();
				break;
			case "pinch":
				Host.SetFingers(Point(words, 1), Point(words, 3));
				Host.Frame();
				break;
			case "orbit":
				Host.SetRightDrag(true, Number(words, 1), Number(words, 2));
				Host.Frame();
				Host.SetRightDrag(false, 0, 0);
				break;
			case "tilt":
				Host.SetAcceleration(new Vector3(Number(words, 1), Number(words, 2), Number(words, 3)));
				Host.Frame();
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Host.Frame();
				break;
			case "type":
				Host.Type(line.Trim().Substring(4).Trim());
				Host.Frame();
				break;
			case "wait":
				for (int i = (int)Math.Round(Number(words, 1) * 30); i > 0 && !Host.QuitCalled; i--) Host.Frame();
				break;
			case "gui":
				PrintGui();
				break;
			case "scene":
				PrintScene();
				break;
			default:
				output.WriteLine("commands: tap X Y, down X Y, move X Y, up, pinch X1 Y1 X2 Y2, orbit DX DY, tilt X Y Z, key Escape|Menu, type TEXT, wait SECONDS, gui, scene");
				break;
		}
		return !Host.QuitCalled;
	}

	static float Number(string[] words, int index) {
		return float.Parse(words[index], CultureInfo.InvariantCulture);
	}

	// From the top left, as typed, to Unity's screen space.
	static Vector2 Point(string[] words, int index) {
		return new Vector2(Number(words, index), Screen.height - Number(words, index + 1));
	}

	void PrintGui() {
		foreach (Host.Drawing d in Host.Drawn) {
			string text = d.kind == "texture" || d.kind == "slider" ? d.text : "\"" + d.text + "\"";
			string size = d.kind == "label" || d.kind == "button" || d.kind == "textarea" ? " size " + d.fontSize : "";
			output.WriteLine("{0} {1} {2}{3}{4}", d.kind, d.rect, text, size, d.enabled ? "" : " (disabled)");
		}
	}

	void PrintScene() {
		foreach (GameObject go in Host.Scene) {
			if (go.transform.parent == null) PrintObject(go.transform, "");
		}
	}

	void PrintObject(Transform t, string indent) {
		GameObject go = t.gameObject;
		string line = indent + go.name + (go.tag != "Untagged" ? " [" + go.tag + "]" : "")
			+ " at " + t.position + " rotation " + t.eulerAngles;
		if (Camera.main != null) {
			if (go != Camera.main.gameObject) line += " screen " + Host.OnScreen(t.position);
		}
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) {
			line += " textures";
			foreach (Material m in renderer.materials) line += " " + Name(m.mainTexture) + (m.mainTexture is WebCamTexture && ((WebCamTexture)m.mainTexture).isPlaying ? " (playing)" : "");
		}
		Light light = go.GetComponent<Light>();
		if (light != null) line += " light " + light.color;
		AudioSource source = go.GetComponent<AudioSource>();
		if (source != null && source.isPlaying) line += " playing " + Name(source.clip);
		ParticleSystem particles = go.GetComponent<ParticleSystem>();
		if (particles != null && particles.isPlaying) line += " particles playing";
		Rigidbody body = go.GetComponent<Rigidbody>();
		if (body != null) line += (body.isKinematic ? " kinematic" : "") + " velocity " + body.velocity;
		output.WriteLine(line);
		foreach (Transform child in t) PrintObject(child, indent + "  ");
	}

	static string Name(UnityEngine.Object o) { return o != null ? o.name : "none"; }
}
