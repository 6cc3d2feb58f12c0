/*
 * Shows a centered quit confirmation. No closes it through input.PopExitOff, and Yes calls
 * input.SaveOnQuit and then Application.Quit. The caller calls RunGUI from OnGUI each frame, and
 * RunWindow draws the text strip above a row of two buttons.
 */
using UnityEngine;
using SmartLocalization;

public class PopUpMenuExit{

	//used to hold the buttons that are to be displayed, there values, and where
	private string button1;
	private string button2;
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
	public PopUpMenuExit(InputController inputIn){
		input=inputIn;
		button1= LanguageManager.Instance.GetTextValue(InputController.keyNo);
		button2= LanguageManager.Instance.GetTextValue(InputController.keyYes);
		alert= LanguageManager.Instance.GetTextValue(InputController.keyQuitDiceSim3D);
		windowWidth	= Screen.width*0.8f;
		windowHeight= windowWidth*0.6f;
		buttonHeight=windowHeight*0.2f;
		// Centers the window on screen. On a 1000 by 1600 screen it is 800 by 480 at x = 100 and y
		// = 800 - 240 = 560.
		windowContainer = new Rect (Screen.width/2f-(windowWidth/2f),Screen.height/2f-windowHeight/2f,windowWidth,windowHeight);
		textContainer= new Rect(0,0,windowWidth,windowHeight-buttonHeight);
		backDrop=GameObject.Find("TextureController").GetComponent<MenuTextureController>().blankButtonWide;
	}

	public void RunGUI(){
		GUI.Window (9, windowContainer, RunWindow, string.Empty);
	}

	public void RunWindow(int windowID){
		// The button strip is split in half, with No on the left and Yes on the right.
		Rect r1= new Rect(0,textContainer.height,windowWidth*0.5f,buttonHeight);
		Rect r2= new Rect(windowWidth*0.5f,textContainer.height,windowWidth*0.5f,buttonHeight);

		GUI.DrawTexture(textContainer,backDrop);
		GUI.DrawTexture(r1,backDrop);
		GUI.DrawTexture(r2,backDrop);
		// The font is sized as if the alert had half its real length.
		GUI.skin.label.fontSize=BBUtility.GetFontSize(textContainer.width,textContainer.height,(int)(alert.Length*0.5f));
		GUI.Label(textContainer, alert);
		GUI.skin.button.fontSize=BBUtility.GetFontSize(r1,button1.Length);
		if(GUI.Button(r1,button1)){
			input.PopExitOff();
		}
		GUI.skin.button.fontSize=BBUtility.GetFontSize(r2,button2.Length);
		if(GUI.Button(r2,button2)){
			// Saving comes before Application.Quit so the state is stored before the application
			// closes.
			input.SaveOnQuit();
			Application.Quit();
		}

	}


}
