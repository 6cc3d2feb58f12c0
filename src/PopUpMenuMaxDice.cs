/*
 * Shows a centered notice that the dice limit has been reached, with one Continue button that
 * closes it through input.PopMaxDiceOff. It uses the same geometry as the exit pop-up: width is
 * 0.8 of the screen, height is 0.6 of that width, and the button row is 0.2 of the height.
 */
using UnityEngine;
using SmartLocalization;

public class PopUpMenuMaxDice {

	//used to hold the buttons that are to be displayed, there values, and where
	private string button1;
	private string alert;
	private float windowWidth;
	private float windowHeight; 
	private Rect windowContainer;
	private Rect textContainer;
	private float buttonWidth;
	private float buttonHeight;
	private InputController input;
	private Texture backDrop;

	//constructor for the class, instantiates objects and sets variables
	public PopUpMenuMaxDice(InputController inputIn){
		input=inputIn;
		button1= LanguageManager.Instance.GetTextValue(InputController.keyContinue);
		alert= LanguageManager.Instance.GetTextValue(InputController.keyMaxDice);
		windowWidth	= Screen.width*0.8f;
		windowHeight= windowWidth*0.6f;
		buttonHeight=windowHeight*0.2f;
		windowContainer = new Rect (Screen.width/2f-(windowWidth/2f),Screen.height/2f-windowHeight/2f,windowWidth,windowHeight);
		textContainer= new Rect(0,0,windowWidth,windowHeight-buttonHeight);
		backDrop=GameObject.Find("TextureController").GetComponent<MenuTextureController>().blankButtonWide;
	}

	public void RunGUI(){
		GUI.Window (9, windowContainer, RunWindow, string.Empty);
	}

	public void RunWindow(int windowID){
		// The single button spans the full window width below the text area.
		Rect r = new Rect(0,textContainer.height,windowWidth,buttonHeight);
		GUI.DrawTexture(r,backDrop);
		GUI.DrawTexture(textContainer,backDrop);
		// As in the exit pop-up, the font is sized for half the alert length.
		GUI.skin.label.fontSize=BBUtility.GetFontSize(textContainer.width,textContainer.height,(int)(alert.Length*0.5f));
		GUI.Label(textContainer, alert);
		GUI.skin.button.fontSize=BBUtility.GetFontSize(r,button1);
		if(GUI.Button (r, button1)){
			input.PopMaxDiceOff();
		}

	}
}
