/*
 * A single immediate-mode tab-bar button made of a background rect with an optional texture, an
 * optional icon and a text label, all laid out as fractions of the background rect. RunGUI draws
 * the parts and reports a press, so it has to run inside a Unity GUI pass. SetYPosition moves all
 * three rects together.
 */
using UnityEngine;

public class BBTabBarItem {
	private Rect backgroundRect;
	private Rect labelRect;
	private Rect iconRect;
	private Texture2D backgroundTexture;
	private Texture2D iconTexture;
	private string text;
	
	public BBTabBarItem(Rect myBackgroundRect, Texture2D myBackgroundTexture, Texture2D myIconTexture, string myText) {
		backgroundRect = new Rect(myBackgroundRect);
		backgroundTexture = myBackgroundTexture;
		iconTexture = myIconTexture;
		text = myText;
		// The label is inset 5% and 90% wide, from 15% to 35% down; the icon is centred and 40%
		// wide, from 40% to 80% down. A background of (0, 0, 100, 80) gives label (5, 12, 90, 16)
		// and icon (30, 32, 40, 32).
		labelRect = new Rect(backgroundRect.x + (backgroundRect.width * .05f), backgroundRect.y + (backgroundRect.height * .15f), backgroundRect.width * .9f, backgroundRect.height * .2f);
		iconRect = new Rect(backgroundRect.x + (backgroundRect.width * .30f), backgroundRect.y + (backgroundRect.height * .40f), backgroundRect.width * .4f, backgroundRect.height * .4f);
	}
	
	public bool RunGUI() {
		// The button is drawn first, with empty text, so the icon and label are painted over it.
		bool pressed = DrawButton();
		DrawIcon();
		DrawLabel();
		return pressed;
	}
	
	private bool DrawButton() {
		if(backgroundTexture!= null) {
			GUI.DrawTexture(backgroundRect, backgroundTexture);
			return GUI.Button(backgroundRect, string.Empty);
		}
		return GUI.Button(backgroundRect, string.Empty);
	}
	
	private void DrawLabel() {
		// Changes the shared skin's label font size, and that size stays in effect for labels
		// drawn later by other code.
		GUI.skin.label.fontSize = BBUtility.GetFontSize(labelRect, text);
		GUI.Label(labelRect, text);
	}
	
	private void DrawIcon() {
		if(iconTexture != null) {
			GUI.DrawTexture(iconRect, iconTexture);
		}	
	}

	public void SetIcon(Texture2D newIconTexture){
		iconTexture = newIconTexture;
	}
	
	public Rect GetRect() {
		return backgroundRect;
	}

	/// <summary>
	/// Only y changes; x and the sizes keep their constructor values.
	/// </summary>
	public void SetYPosition(float yPos) {
		backgroundRect.y =0.0f + yPos;
		labelRect.y = backgroundRect.y + (backgroundRect.height * .15f);
		iconRect.y = backgroundRect.y + (backgroundRect.height * .40f);
	}
}
