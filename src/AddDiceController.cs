/*
 * Draws a two-row picker near the bottom of the screen: the lower row offers six die types and the
 * row above it offers colors from the unlocked packs. AddDiceHUD must run inside an OnGUI pass. It
 * reads the mouse to scroll whichever row is under the pointer, then opens two GUI windows whose
 * callbacks, ShowDice and ShowColor, draw the buttons. A color click stores the choice in
 * selectedColor and in PlayerPrefs. A die click hands the side count and that color to
 * RoomController and ends adding through InputController, as does a press above both rows.
 */
using UnityEngine;
using SmartLocalization;

public class AddDiceController : MonoBehaviour {

	private InputController inputController;
	private bool moving; // Nos indica si estamos moviendo la vista de los dados a añadir, en tal caso no se puede pinchar sobre ellos
	private string selectedDice; // Nos indica el tipo de dado que se ha seleccionado
	private string selectedColor; // Nos indica el color seleccionado
	private int numberOfDice; // Número de tipos de dados
	private int amountOfColors; // Número de colores activos
	private float buttonHeight; // Altura de cada botón
	private float buttonWidth; // Anchura de cada botón
	private float buttonSpacing; // Espacio entre botones
	private float beginButtonHeight; // Altura del botón "Comenzar"
	private float beginButtonWidth; // Anchura del botón "Comenzar"
	private float windowGap; // Espacio entre una ventana y otra
	/// <summary>
	/// Last pointer position in GUI coordinates, with y measured from the top of the screen.
	/// </summary>
	private float x = 0f;
	private float y = 0f;
	/// <summary>
	/// Horizontal pointer movement since the previous frame while the button is held.
	/// </summary>
	private float deltaX;
	
	private Rect windowContainer1;
	private Rect windowContainer2;
	/// <summary>
	/// Visible area inside each window, taller than a button by windowGap.
	/// </summary>
	private Rect scrollWindows;
	/// <summary>
	/// Content width is item count times buttonWidth, so the row scrolls once it is wider than the
	/// screen.
	/// </summary>
	private Rect scrollView1;
	private Rect scrollView2;
	private Vector2 scrollPosition1;
	private Vector2 scrollPosition2;
	private MenuTextureController textures;
	private string[] packs;
	private GUIStyle style;
	private RoomController roomController;

	void Awake() {
		inputController = GetComponent<InputController>();
		roomController = GameObject.Find("Room").GetComponent<RoomController>();
		packs = new string[6] { "leopardPack", "swirlPack", "mudPack", "stonePack", "fogPack", "leatherPack"};
		textures = GameObject.Find("TextureController").GetComponent<MenuTextureController>();
		selectedColor = PlayerPrefs.GetString("lastusedcolor", "leopardBlue");
		// Reset to zero because CheckPlayerPrefs adds onto this value instead of assigning it.
		amountOfColors = 0;
		numberOfDice = 6;
		// Must run before scrollView2 is built, since its width depends on amountOfColors.
		CheckPlayerPrefs();
		scrollPosition1 = Vector2.zero;
		scrollPosition2 = Vector2.zero;
		// About 5.3 buttons fit across the screen: at 1060 px wide each square button is 200 px,
		// so the six dice span 1200 px and must scroll.
		buttonWidth = Screen.width/5.3f;
		buttonHeight = buttonWidth;
		windowGap = buttonHeight * 0.2f;
		windowContainer1 = new Rect(0, Screen.height - buttonHeight*2, Screen.width, buttonHeight);
		windowContainer2 = new Rect(0, Screen.height - buttonHeight*3, Screen.width, buttonHeight);
		scrollWindows = new Rect(0, 0, Screen.width, buttonHeight + windowGap);
		scrollView1 = new Rect(0, 0, numberOfDice * buttonWidth, buttonHeight);
		scrollView2 = new Rect(0, 0, amountOfColors * buttonWidth, buttonHeight);

	}


	public void AddDiceHUD() {
		style = new GUIStyle(GUI.skin.GetStyle("Window"));
		style.fontSize = 24;
		GUI.skin.textField.fontSize = Screen.width/20;
		GUI.skin.button.fontSize = Screen.width/20;
		style.onNormal = style.normal;
		if (Input.GetMouseButtonDown(0)) {
			x = Input.mousePosition.x;
			// Input.mousePosition starts at the bottom-left, while GUI rects start at the
			// top-left, so y is flipped.
			y = Screen.height - Input.mousePosition.y;
			// A press above the color row, the higher of the two, closes the picker.
			if(y < windowContainer2.y) {
				inputController.DoneAddingDice();
			}
		}else if(Input.GetMouseButton(0)) {
			deltaX = Input.mousePosition.x - x;
			if(!moving) {
				// A drag of more than 10 px in one frame counts as scrolling, and the buttons are
				// disabled so the drag does not also click one.
				if(Mathf.Abs(deltaX) > 10) {
					moving = true;
					GUI.color = new Color(1, 1, 1, 2f);
				}
			}
			x = Input.mousePosition.x;
			y = Screen.height - Input.mousePosition.y;
			if(windowContainer1.Contains(new Vector2(x, y))) {
				// Subtracting makes the content follow the pointer: a 30 px drag to the right
				// lowers the scroll offset by 30.
				scrollPosition1.x -= deltaX;
			}else if(windowContainer2.Contains(new Vector2(x, y))) {
				scrollPosition2.x -= deltaX;
			}
		}else if(Input.GetMouseButtonUp(0)) {
			print("mouse up");

		}else {
			// Scrolling ends only on a frame with no press, hold or release.
			if(moving) moving = false;
		}
		GUI.Window(0, windowContainer1, ShowDice, string.Empty, style);
		GUI.Window(2, windowContainer2, ShowColor, string.Empty, style);
	}


	private void ShowDice(int windowID) {
		if (moving) {
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2f);
		}
		// Buttons sit at index times buttonWidth in content coordinates, and the scroll offset
		// shifts them.
		scrollPosition1 = GUI.BeginScrollView(scrollWindows, scrollPosition1, scrollView1);
		// Each die button adds a die with that many sides in the current color and then closes the
		// picker.
		if(GUI.Button(new Rect(0*buttonWidth, 0, buttonWidth, buttonHeight), textures.fourSidedButton)) {
			roomController.AddDice(4, selectedColor);
			inputController.DoneAddingDice();
		}
		string label = LanguageManager.Instance.GetTextValue(InputController.keyFourSided);
		// The caption fills the bottom 20% of its button, and its font size is fitted to the
		// caption length.
		GUI.skin.label.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight*0.2f, label.Length);
		GUI.Label(new Rect(0*buttonWidth, buttonHeight*0.8f, buttonWidth, buttonHeight*0.2f), label);
		if(GUI.Button(new Rect(1*buttonWidth, 0, buttonWidth, buttonHeight), textures.sixSidedButton)) {
			roomController.AddDice(6, selectedColor);
			inputController.DoneAddingDice();
		}
		label = LanguageManager.Instance.GetTextValue(InputController.keySixSided);
		GUI.skin.label.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight*0.2f, label.Length);
		GUI.Label(new Rect(1*buttonWidth, buttonHeight*0.8f, buttonWidth, buttonHeight*0.2f), label);
		if(GUI.Button(new Rect(2*buttonWidth, 0, buttonWidth, buttonHeight), textures.eightSidedButton)) {
			roomController.AddDice(8, selectedColor);
			inputController.DoneAddingDice();
		}
		label = LanguageManager.Instance.GetTextValue(InputController.keyEightSided);
		GUI.skin.label.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight*0.2f, label.Length);
		GUI.Label(new Rect(2*buttonWidth, buttonHeight*0.8f, buttonWidth, buttonHeight*0.2f), label);
		if(GUI.Button(new Rect(3*buttonWidth, 0, buttonWidth, buttonHeight), textures.tenSidedButton)) {
			roomController.AddDice(10, selectedColor);
			inputController.DoneAddingDice();
		}
		label = LanguageManager.Instance.GetTextValue(InputController.keyTenSided);
		GUI.skin.label.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight*0.2f, label.Length);
		GUI.Label(new Rect(3*buttonWidth, buttonHeight*0.8f, buttonWidth, buttonHeight*0.2f), label);
		if(GUI.Button(new Rect(4*buttonWidth, 0, buttonWidth, buttonHeight), textures.twelveSidedButton)) {
			roomController.AddDice(12, selectedColor);
			inputController.DoneAddingDice();
		}
		label = LanguageManager.Instance.GetTextValue(InputController.keyTwelveSided);
		GUI.skin.label.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight*0.2f, label.Length);
		GUI.Label(new Rect(4*buttonWidth, buttonHeight*0.8f, buttonWidth, buttonHeight*0.2f), label);
		if(GUI.Button(new Rect(5*buttonWidth, 0, buttonWidth, buttonHeight), textures.twentySidedButton)) {
			roomController.AddDice(20, selectedColor);
			inputController.DoneAddingDice();
		}
		label = LanguageManager.Instance.GetTextValue(InputController.keyTwentySided);
		GUI.skin.label.fontSize = BBUtility.GetFontSize(buttonWidth, buttonHeight*0.2f, label.Length);
		GUI.Label(new Rect(5*buttonWidth, buttonHeight*0.8f, buttonWidth, buttonHeight*0.2f), label);

		GUI.EndScrollView();
		// Undoes the disabled, tinted state set at the top so later GUI calls draw normally.
		if (moving) {
			GUI.enabled = true;
			GUI.color = new Color(1, 1, 1, 1);
		}


	}

	private void ShowColor(int windowID) {
		if (moving) {
			GUI.enabled = false;
			GUI.color = new Color(1, 1, 1, 2f);
		}
		MenuTextureController.DieColor[] colors;
		// j counts the buttons drawn across all packs, so each color gets the next slot along the
		// row.
		int j = 0;
		scrollPosition2 = GUI.BeginScrollView(scrollWindows, scrollPosition2, scrollView2);
		for (int i = 0; i < packs.Length; i++) {
			// A pack is shown only when its PlayerPrefs flag equals 1.
			if (PlayerPrefs.GetInt(packs[i], 0) == 1) {
				
				if(packs[i].Equals("leopardPack")) colors = textures.GetLeopardPack();
				else if(packs[i].Equals("swirlPack")) colors = textures.GetSwirlPack();
				else if(packs[i].Equals("mudPack")) colors = textures.GetMudPack();
				else if(packs[i].Equals("fogPack")) colors = textures.GetFogPack();
				else if(packs[i].Equals("leatherPack")) colors = textures.GetLeatherPack();
				else if(packs[i].Equals("stonePack")) colors = textures.GetStonePack();
				else return;
				for (int k = 0; k < colors.Length; k++) {
					if(GUI.Button(new Rect(j*buttonWidth, 0, buttonWidth, buttonHeight), colors[k].GetColor())) {
						// The choice is also stored under "lastusedcolor", so Awake restores it
						// the next time this component loads.
						selectedColor = colors[k].GetName();
						PlayerPrefs.SetString("lastusedcolor", selectedColor);
					}
					// The selection overlay is drawn on whichever button's name matches
					// selectedColor.
					if(colors[k].GetName().Equals(selectedColor)) {
						GUI.DrawTexture(new Rect(j*buttonWidth, 0, buttonWidth, buttonHeight), textures.selected);
					}
					j++;
				}
			}
			 
		}
		GUI.EndScrollView();
		if (moving) {
			GUI.enabled = true;
			GUI.color = new Color(1, 1, 1, 1);
		}
	}


	/// <summary>
	/// Adds five colors for each unlocked pack. Because it adds rather than assigns, calling it
	/// again without a reset counts the packs twice.
	/// </summary>
	public void CheckPlayerPrefs() {
		for (int i = 0; i < packs.Length; i++) {
			if (PlayerPrefs.GetInt(packs[i], 0) == 1) amountOfColors+=5;
		}
	}
}
