/*
 * Draws the load menu, ten save slots plus a Back button, with Unity's immediate-mode GUI. A
 * filled slot shows its saved name as a load button next to a delete button; an empty slot shows a
 * localized placeholder, and Back calls InputController.DoneLoading. Slot status is an array from
 * DiceDataController.GetSaves where 1 marks a filled slot. It is fetched again after a delete or
 * replaced through setSaves. Start must run before RunGUI, because it sizes the buttons and finds
 * the controllers.
 */
using UnityEngine;
using SmartLocalization;

public class MenuLoadDice : MonoBehaviour {
	private DiceDataController dataController;
	private MenuTextureController textures;
	private InputController input;
	private int[] slotsLoaded;
	private float buttonHeight, buttonWidth;
	private float beginButtonHeight;  // First drawn button
	private BBAdController adController;

	void Start() {
		input = GameObject.Find("Main Camera").GetComponent<InputController>();
		textures = GameObject.Find("TextureController").GetComponent<MenuTextureController>();
		dataController = new DiceDataController();
		slotsLoaded = dataController.GetSaves();

		// Setup size of menu buttons
		buttonWidth = Screen.width * .5f;
		// Buttons keep a 4:1 ratio; an 800-pixel-wide screen gives 400 by 100.
		buttonHeight = buttonWidth / 4;
		beginButtonHeight = 2; // First drawn button

		// Resize if beyond size of screen.  This shouldn't need to happen.
		if((buttonHeight + beginButtonHeight) * 11 > Screen.height){
			buttonHeight = Screen.height * .08f;
			buttonWidth = buttonHeight * 4;  // maintain ratio
		}

		adController = BBAdController.GetInstance();
	}

	public int RunGUI(){
		GUI.skin.textField.fontSize = Screen.width / 20;
		GUI.skin.button.fontSize = Screen.width / 20;
		string text = string.Empty;
		// Row y is (2 + buttonHeight) * buttonRow, so rows are spaced by the button height plus 2
		// pixels, and the first row starts one step down.
		int buttonRow = 1;

		for (int i = 0; i < 10; i++) {			
			int count = i + 1;
			if(slotsLoaded[i] == 1){
				// Save keys count from 1, while LoadDice and DeleteDice take the index from 0. An
				// unnamed slot i = 2 shows "3".
				text = PlayerPrefs.GetString("save" + count + "name", string.Empty + count);

				// Custom Button
				GUI.DrawTexture(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth, buttonHeight), textures.blankButtonWide);
				GUI.skin.button.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight, text.Length);

				// The texture is drawn first, so the button draws on top of it.
				if(GUI.Button(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth, buttonHeight), text)){
					adController.ShowInterstitial();
					dataController.LoadDice(i);
				}

				GUI.DrawTexture(new Rect(Screen.width / 2 + (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth / 3, buttonHeight), textures.blankButtonWide);
				string deleteText = LanguageManager.Instance.GetTextValue(InputController.keyDelete);
				GUI.skin.button.fontSize = BBUtility.GetFontSize(buttonWidth / 3, buttonHeight, deleteText.Length);

				// The post-increment here moves to the next row only after both of the row's
				// buttons are placed.
				if(GUI.Button(new Rect(Screen.width / 2 + (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow++), buttonWidth / 3, buttonHeight), LanguageManager.Instance.GetTextValue(InputController.keyDelete))){
					dataController.DeleteDice(i);
					// Fetched again at once, so later slots in this same pass already show the
					// deletion.
					slotsLoaded = dataController.GetSaves();
				}
			}else{
				// Custom Button
				GUI.DrawTexture(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth, buttonHeight), textures.blankButtonWide);
				string emptyText = LanguageManager.Instance.GetTextValue(InputController.keyEmpty);
				GUI.skin.button.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight, emptyText.Length);

				if(GUI.Button(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow++), buttonWidth, buttonHeight), emptyText)){
				}	
			}
		}
		// Custom Button
		if(GUI.Button(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth, buttonHeight), string.Empty)){
			input.DoneLoading();
		}
		GUI.DrawTexture(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth, buttonHeight), textures.blankButtonWide);
		string backText = LanguageManager.Instance.GetTextValue(InputController.keyBack);
		GUI.skin.label.fontSize = BBUtility.GetFontSize(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * buttonRow), buttonWidth, buttonHeight), backText.Length);
		GUI.Label(new Rect(Screen.width / 2 - (buttonWidth / 2),((beginButtonHeight + buttonHeight) * (buttonRow++)), buttonWidth, buttonHeight), backText);	
		// Always returns 1.
		return 1;
	}

	/// <summary>
	/// Replaces the slot status without calling GetSaves.
	/// </summary>
	public void setSaves(int[] saves){
		slotsLoaded = saves;
	}
}
