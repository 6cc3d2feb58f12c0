/*
 * Dialog for naming and saving the current dice selection. While fewer than 10 slots are used, it
 * shows a prompt, a text field limited to 24 characters, and Back and Continue buttons. Continue
 * saves the dice under the typed name, closes the dialog and shows an interstitial ad. Once 10 or
 * more slots are used, it shows the max saves message instead, and Continue only closes the
 * dialog. SaveSelection stores the current dice as the last used roll, apart from the dialog.
 */
using UnityEngine;
using SmartLocalization;
using GoogleMobileAds.Api;

public class PopUpMenuSave{

	//used to hold the buttons that are to be displayed, there values, and where
	private string button1;
	private string button2;
	private string alert;
	private string textString=string.Empty;
	private float windowWidth;
	private float windowHeight; 
	private Rect windowContainer;
	private Rect textContainer;
	private float buttonWidth;
	private float buttonHeight;
	private InputController input;
	private DiceDataController dataController;
	private Texture backDrop;
	/// <summary>
	/// Makes the on-screen keyboard open only on the first draw of a showing. Back and Continue set
	/// it to true again, so the next showing opens the keyboard again.
	/// </summary>
	private bool isFirstRun;
	private TouchScreenKeyboard keyboard;
	private BBAdController adController;

	//constructor for the class, instantiates objects and sets variables
	public PopUpMenuSave(InputController inputIn){
		adController=BBAdController.GetInstance();
		input=inputIn;
		dataController=new DiceDataController();
		alert=LanguageManager.Instance.GetTextValue(InputController.keyEnterAName);
		button1= LanguageManager.Instance.GetTextValue(InputController.keyContinue);
		button2= LanguageManager.Instance.GetTextValue(InputController.keyBack);
		windowWidth	= Screen.width*0.8f;
		windowHeight= windowWidth*0.6f;
		buttonWidth=windowWidth/2f;
		buttonHeight=windowHeight*0.2f;
		windowContainer = new Rect (Screen.width/2f-(windowWidth/2f),Screen.height/2f-windowHeight/2f,windowWidth,windowHeight);
		// Leaves room for two rows: the text field and the button row. At width 800 the window is
		// 480 tall, each row is 96 and the prompt area is 288.
		textContainer= new Rect(0,0,windowWidth,windowHeight-buttonHeight*2);
		backDrop=GameObject.Find("TextureController").GetComponent<MenuTextureController>().blankButtonWide;
		isFirstRun=true;
	}

	public void SaveSelection(){
		dataController.SaveLastUsedRoll(input.GetDice());
	}

	public void RunGUI(){
		GUI.Window (0, windowContainer, RunWindow, string.Empty);
	}

	public void RunWindow(int windowID){
		// The slot count is read again on every GUI event, so the dialog switches branches as soon
		// as the count reaches 10.
		if(dataController.GetUsedSlots()<10){
			// Continue sits in the right half and Back in the left half, both on the row below the
			// text field.
			Rect r1= new Rect(windowWidth/2f,textContainer.height+buttonHeight,buttonWidth,buttonHeight);
			Rect r2= new Rect(0,textContainer.height+buttonHeight,buttonWidth,buttonHeight);
			Rect textArea= new Rect(0,textContainer.height,buttonWidth*2,buttonHeight);
			GUI.DrawTexture(textContainer,backDrop);
			GUI.DrawTexture(textArea,backDrop);
			GUI.DrawTexture(r2,backDrop);
			GUI.DrawTexture(r1,backDrop);
			GUI.skin.label.fontSize=BBUtility.GetFontSize(textContainer,alert);
			GUI.Label(textContainer, alert);

			GUI.skin.textArea.fontSize=BBUtility.GetFontSize(textArea,textString);
			// While the on-screen keyboard is active, its text replaces the field's contents, so
			// typing on the keyboard overrides edits made in the text area.
			if(keyboard!=null&&keyboard.active){
				textString = keyboard.text;
			}
			textString=GUI.TextArea(textArea, textString, 24);
			if(isFirstRun){
				// Opens the keyboard after the field has been drawn, seeded with the current text,
				// which is empty on the first showing.
				keyboard=TouchScreenKeyboard.Open(textString,TouchScreenKeyboardType.Default);
				isFirstRun=false;
			}
			GUI.skin.button.fontSize=BBUtility.GetFontSize(r2,button2.Length);
			if (GUI.Button (r2, button2)) {
				input.CancelPopUp ();
				isFirstRun=true;
			}

			GUI.skin.button.fontSize=BBUtility.GetFontSize(buttonWidth,buttonHeight,button1.Length);
			if (GUI.Button (r1, button1)) {
				// Saves first, then closes the pop-up, then shows the ad, so the dice are stored
				// before the ad takes over the screen.
				dataController.SaveDice(textString,input.GetDice());
				input.CancelPopUp ();
				isFirstRun=true;
				adController.ShowInterstitial();
			}
		}else{
			Rect r1= new Rect(0,textContainer.height+buttonHeight,buttonWidth*2,buttonHeight);
			Rect textArea= new Rect(0,textContainer.height,buttonWidth*2,buttonHeight);
			GUI.DrawTexture(textContainer,backDrop);
			GUI.DrawTexture(textArea,backDrop);
			GUI.DrawTexture(r1,backDrop);
			alert=LanguageManager.Instance.GetTextValue(InputController.keyMaxSaves);
			GUI.skin.label.fontSize=BBUtility.GetFontSize(textContainer.width,textContainer.height,(int)(alert.Length*0.5f));
			GUI.Label(textContainer, alert);
			GUI.skin.button.fontSize=BBUtility.GetFontSize(buttonWidth*2,buttonHeight,button1.Length);
			if (GUI.Button (r1, button1)) {
				input.CancelPopUp ();
			}
		}
	}
}
