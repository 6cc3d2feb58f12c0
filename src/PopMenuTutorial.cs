/*
 * Draws the tutorial hint window at the top left, as wide as the screen, with the alert text over
 * a backdrop and an optional Continue button that calls tutorial.Done(-1). The caller sets the
 * text with SetAlert, toggles the button with SetButton and calls RunGUI from OnGUI each frame,
 * and RunWindow is the window callback. On a screen 1000 wide the window is 1000 by 600, the
 * button is 120 tall and the text area is 480.
 */
using UnityEngine;
using SmartLocalization;

public class PopMenuTutorial {

	//used to hold the buttons that are to be displayed, there values, and where
	private string button1;
	private string alert;
	private float windowWidth;
	private float windowHeight; 
	private Rect windowContainer;
	private Rect textContainer;
	private float buttonWidth;
	private float buttonHeight;
	private bool buttonOn=true;
	private Tutorial tutorial;
	private Texture backDrop;

	//constructor for the class, instantiates objects and sets variables
	public PopMenuTutorial(Tutorial inputIn){
		tutorial=inputIn;
		alert=string.Empty;
		windowWidth	= Screen.width*1f;
		windowHeight= windowWidth*0.6f;
		buttonHeight=windowHeight*0.2f;
		windowContainer = new Rect (0,0,windowWidth,windowHeight);
		textContainer= new Rect(0,0,windowWidth,windowHeight-buttonHeight);

		button1= LanguageManager.Instance.GetTextValue(InputController.keyContinue);
		// Needs a scene object named "TextureController" carrying MenuTextureController. Without
		// it, Find returns null and the GetComponent call throws.
		backDrop=GameObject.Find("TextureController").GetComponent<MenuTextureController>().blankButtonWide;
	}

	public void SetButton(bool setValue){
		buttonOn=setValue;
		if(buttonOn){
			windowContainer= new Rect (0,0,windowWidth,windowHeight);
			textContainer= new Rect(0,0,windowWidth,windowHeight-buttonHeight);
		}else{
			// With the button off, both rects lose two button heights, not one. At width 1000 that
			// gives 600 - 240 = 360.
			windowContainer= new Rect(0,0,windowWidth,windowHeight-buttonHeight*2);
			textContainer=new Rect(0,0,windowWidth,windowHeight-buttonHeight*2);
		}
	}

	public void SetAlert(string alertIn){
		alert=alertIn;
	}

	public void RunGUI(){
		// Uses window ID 9, the same ID the exit and max dice pop-ups use.
		GUI.Window (9, windowContainer, RunWindow, string.Empty);
	}

	//used to draw the window of the tutorial and handle input
	public void RunWindow(int windowID){
		// Sizes the font as though the area were twice as wide.
		GUI.skin.label.fontSize=BBUtility.GetFontSize(textContainer.width*2,textContainer.height,alert.Length);
		GUI.DrawTexture(textContainer,backDrop);
		GUI.Label(textContainer, alert);
		if(buttonOn){
			GUI.skin.button.fontSize=BBUtility.GetFontSize(new Rect(0,textContainer.height,windowWidth,buttonHeight),button1);
			Rect r = new Rect(0,textContainer.height,windowWidth,buttonHeight);
			GUI.DrawTexture(r,backDrop);
			if(GUI.Button(r,button1)){
				tutorial.Done(-1);
			}
		}
	}
}
