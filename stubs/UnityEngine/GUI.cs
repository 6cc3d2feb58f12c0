/*
 * Plain stand-in for the Unity engine: the immediate-mode GUI. Nothing is painted; every control,
 * label and texture is recorded with its on-screen rect (and text its font size) for the host to
 * read. A button is pressed on the frame the finger is released inside it, if it went down inside
 * it too, while enabled, for the first such control of a behaviour's OnGUI pass.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum ScaleMode { StretchToFill, ScaleToFit }

public static class GUI {
	public delegate void WindowFunction(int id);

	public static bool enabled = true;
	public static Color color = Color.white;
	public static GUISkin skin = GUISkin.standard;
	static Vector2 offset;
	static Stack<Vector2> offsets = new Stack<Vector2>();
	static bool used;

	internal static void BeginPass() {
		enabled = true;
		color = Color.white;
		skin = GUISkin.standard;
		offset = Vector2.zero;
		offsets.Clear();
		used = false;
		GUILayout.BeginPass();
	}

	// The finger in GUI space, origin at the top left.
	static Vector2 Pointer { get { return InGui(Input.mousePosition); } }

	static Vector2 InGui(Vector3 point) { return new Vector2(point.x, Screen.height - point.y); }

	static Rect Record(string kind, Rect position, string text, int fontSize = 0) {
		var r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
		Host.drawn.Add(new Host.Drawing { kind = kind, rect = r, text = text, enabled = enabled, fontSize = fontSize });
		return r;
	}

	static string NameOf(Texture image) { return image != null ? image.name : "(none)"; }

	static bool Press(Rect r) {
		if (!enabled || used || !Input.GetMouseButtonUp(0) || !r.Contains(Pointer) || !r.Contains(InGui(Input.pressedAt))) return false;
		used = true;
		return true;
	}

	public static void DrawTexture(Rect position, Texture image) { Record("texture", position, NameOf(image)); }
	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
	public static void Label(Rect position, string text) { Record("label", position, text, skin.label.fontSize); }
	public static bool Button(Rect position, string text) { return Press(Record("button", position, text, skin.button.fontSize)); }
	public static bool Button(Rect position, Texture image) { return Press(Record("button", position, NameOf(image), skin.button.fontSize)); }

	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
		Rect r = Record("slider", position, null);
		if ((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) && r.Contains(Pointer)) {
			value = leftValue + Mathf.Clamp01((Pointer.x - r.x) / r.width) * (rightValue - leftValue);
		}
		Host.drawn[Host.drawn.Count - 1].text = value.ToString("0.00");
		return value;
	}

	public static string TextArea(Rect position, string text, int maxLength) {
		if (text.Length > maxLength) text = text.Substring(0, maxLength);
		Record("textarea", position, text, skin.textArea.fontSize);
		return text;
	}

	// The window's function runs at once, its coordinates offset to the window.
	public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
		Record("window", clientRect, text);
		Push(clientRect.x, clientRect.y);
		func(id);
		Pop();
		return clientRect;
	}
	public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
		return Window(id, clientRect, func, text);
	}

	public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
		scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
		scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
		Push(position.x - scrollPosition.x, position.y - scrollPosition.y);
		return scrollPosition;
	}
	public static void EndScrollView() { Pop(); }

	static void Push(float x, float y) {
		offsets.Push(offset);
		offset = new Vector2(offset.x + x, offset.y + y);
	}
	static void Pop() { offset = offsets.Pop(); }
}

// Items placed one after another: rows down, horizontal groups across, sized from their text.
public static class GUILayout {
	const float charWidth = 6, padding = 8, itemHeight = 30;
	static float x, y, rowHeight;
	static bool horizontal;

	internal static void BeginPass() { x = y = rowHeight = 0; horizontal = false; }

	static Rect Next(float width, float height) {
		var r = new Rect(x, y, width, height);
		if (horizontal) {
			x += width;
			rowHeight = Math.Max(rowHeight, height);
		} else {
			y += height;
		}
		return r;
	}

	static Rect Sized(string text) { return Next(text.Length * charWidth + padding, itemHeight); }

	public static void BeginHorizontal() { horizontal = true; x = 0; rowHeight = 0; }
	public static void EndHorizontal() { horizontal = false; x = 0; y += rowHeight; }
	public static void Label(string text) { GUI.Label(Sized(text), text); }
	public static bool Button(string text) { return GUI.Button(Sized(text), text); }
	public static void Space(float pixels) { Next(horizontal ? pixels : 0, horizontal ? 0 : pixels); }
	public static void FlexibleSpace() { }
}

public class GUIStyleState {
}

public class GUIStyle {
	public int fontSize;
	public float fixedWidth;
	public GUIStyleState normal = new GUIStyleState(), onNormal = new GUIStyleState();

	public GUIStyle() { }
	public GUIStyle(GUIStyle other) {
		fontSize = other.fontSize;
		fixedWidth = other.fixedWidth;
		normal = other.normal;
		onNormal = other.onNormal;
	}
}

public class GUISkin : Object {
	internal static GUISkin standard = new GUISkin();
	public GUIStyle window = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(),
		textField = new GUIStyle(), textArea = new GUIStyle(), horizontalSliderThumb = new GUIStyle();

	public GUIStyle GetStyle(string styleName) {
		switch (styleName.ToLowerInvariant()) {
			case "window": return window;
			case "label": return label;
			case "button": return button;
			default: return null;
		}
	}
}
}
