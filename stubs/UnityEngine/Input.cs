/*
 * Plain stand-in for the Unity engine: input as a phone gives it, set by the host between frames.
 * Mouse button 0 and the mouse position follow the first finger.
 */
namespace UnityEngine {

public enum KeyCode { Escape, Menu }

public struct Touch {
	public Vector2 position { get; internal set; }
	public Vector2 deltaPosition { get; internal set; }
}

public static class Input {
	internal static Touch[] fingers = new Touch[0];
	/// <summary>
	/// Only buttons 0 and 1 exist here, so asking about button 2 throws an index error, while Unity
	/// also answers for the middle button.
	/// </summary>
	internal static bool[] held = new bool[2], wasHeld = new bool[2];
	internal static Vector3 pointer, pressedAt;
	internal static float axisX, axisY;
	internal static KeyCode? keyUp;

	public static Touch[] touches { get { return (Touch[])fingers.Clone(); } }
	public static Vector3 mousePosition { get { return pointer; } }
	public static Vector3 acceleration { get; internal set; }

	public static bool GetMouseButton(int button) { return held[button]; }
	public static bool GetMouseButtonDown(int button) { return held[button] && !wasHeld[button]; }
	public static bool GetMouseButtonUp(int button) { return !held[button] && wasHeld[button]; }
	public static bool GetKeyUp(KeyCode key) { return keyUp == key; }

	public static float GetAxis(string axisName) {
		return axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0;
	}
}

public enum TouchScreenKeyboardType { Default }

public class TouchScreenKeyboard {
	internal static TouchScreenKeyboard current;
	public string text;
	public bool active { get; private set; }

	public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) {
		current = new TouchScreenKeyboard { text = text, active = true };
		return current;
	}
}
}
