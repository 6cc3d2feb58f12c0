/*
 * Runs the input and on-screen controls of a dice-throwing scene. Start finds the scene objects,
 * sets the language, lays out the HUD and restores the saved table. Each frame, Update turns
 * touch, mouse and tilt into camera moves, into dragging and throwing the dice held in the hand,
 * or into picking up one die and acting on it. OnGUI picks one layer to draw (tutorial, load
 * screen, menu, popups or HUD) from a set of flags that gate each other. The dice array comes from
 * SetDice, and the room controller from SetRoomController; the reroll, bomb and die-removal paths
 * need both. While the menu is open, Time.timeScale is 0 and Update ignores touches.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class InputController : MonoBehaviour {
	public GameObject symbolPrefab;
	/// <summary>
	/// ChangeScene wraps the scene index by the length of backGrounds and uses the same index into
	/// boards, so boards needs at least as many entries.
	/// </summary>
	[SerializeField] private Texture[] backGrounds;
	[SerializeField] private Texture[] boards;
	[SerializeField] private Texture2D textureTabBarButton, textureTabBarReroll, textureTabBarAddDice, textureTabBarBoard,
		textureTabBarCamera, textureTabBarMenu, textureTabBarBomb;
	[SerializeField] private Texture removeDie, rerollDie, unlockDie, lockDie;

	private float buttonHeight;
	private GameObject hand;
	/// <summary>
	/// rolling is true while the dice wait in the hand to be thrown. beginRolling is true from the
	/// moment a touch grabs the hand until it is released in EndTouch.
	/// </summary>
	private bool beginRolling = false, rolling = true;
	/// <summary>
	/// CheckCamBoundaries undoes a frame's camera move if the position ends up outside this box on
	/// any axis.
	/// </summary>
	private Vector3 negativeBounds = new Vector3 (-12f, 30f, -15f), 
					positiveBounds = new Vector3 (12f, 80f, 15f);
	/// <summary>
	/// Light slider value, kept in the range 0 to 5 by the slider in GameHUD.
	/// </summary>
	private float colorValue;
	private float distance; 
	private Vector3 firstPos;
	private Vector3 secondPos;
	private Vector3 deltaPos;
	private Vector3 deltaHandPos;
	private GameObject[] dice;
	private GameObject bomb;
	private int totalAchieved, totalSides;
	private Vector3 previousPos;
	private Vector3 previousHandPos;
	private LightController lightController;
	private RoomController roomController;
	private float lastDistance = 0;
	private Vector3 originalTilt;
	private Vector3 originalCameraTilt;
	private Vector2 deltaTouch;
	private bool menu = false;
	private Rect sliderBox;
	private Rect menuRect;
	private bool popUp = false;
	private PopUpMenuSave popMenu;
	private GameObject board;
	private GameObject ground;
	private int scene;
	private bool showStats = false;
	/// <summary>
	/// Toggled on every frame of a drag. While the hand is dragged, previousHandPos is refreshed
	/// only on alternate frames, so the throw delta in EndTouch can span one or two frames of
	/// movement.
	/// </summary>
	private bool flipFlop = false;
	private bool addingDice = false;
	/// <summary>
	/// MultiTouchZoom sets this each frame. It is true while two or more fingers are down, which
	/// stops TouchControl from picking up a die in the middle of a pinch.
	/// </summary>
	private bool zoomOn;
	private bool tutorialOn = true;
	private Tutorial tutorial;
	/// <summary>
	/// Update handles touch input only while this is true; other code sets it through SetTouch.
	/// </summary>
	private bool allowTouch = true;
	private bool cameraOn;
	private WebCamTexture webcamTexture;
	[SerializeField] private GameObject smallExplosion, sparks;

	// HUD
	private float hudButtonWidth;
	private float hudButtonHeight;
	private AddDiceController addDiceController;
	private Vector3 startingPos;

	// Tab bar
	private BBTabBarItem tabBarReroll, tabBarAddDice, tabBarBoard, tabBarCamera, tabBarMenu, tabBarBomb;
	
	//SmartLocalization
	private LanguageManager thisLanguageManager;
	/// <summary>
	/// Lookup keys passed to LanguageManager.GetTextValue for every visible label.
	/// </summary>
	public static string keyAddDice = "SmartLocalization.AddDice", keyBoard = "SmartLocalization.Board", 
		keyCamera = "SmartLocalization.Camera", keyContinue = "SmartLocalization.Continue", 
		keyEightSided = "SmartLocalization.EightSided", keyFourSided = "SmartLocalization.FourSided", 
		keyLoadDice = "SmartLocalization.LoadDice", keyMenu = "SmartLocalization.Menu", keyQuit = "SmartLocalization.Quit", 
		keyReRoll = "SmartLocalization.ReRoll", keySaveDice = "SmartLocalization.SaveDice", keySixSided = "SmartLocalization.SixSided",
		keySkip = "SmartLocalization.Skip", keyTenSided = "SmartLocalization.TenSided", keyTwelveSided = "SmartLocalization.TwelveSided",
		keyTwentySided = "SmartLocalization.TwentySided", keyBack = "SmartLocalization.Back", keyBomb = "SmartLocalization.Bomb",
		keyEmpty = "SmartLocalization.Empty", keyEnterAName = "SmartLocalization.EnterAName", keyTut1 = "SmartLocalization.Tut1",
		keyTut2 = "SmartLocalization.Tut2", keyTut3 = "SmartLocalization.Tut3", keyTut4 = "SmartLocalization.Tut4",
		keyTut5 = "SmartLocalization.Tut5", keyTut6 = "SmartLocalization.Tut6", keyDelete= "SmartLocalization.Delete",
		keyNo = "SmartLocalization.No", keyYes = "SmartLocalization.Yes", keyMaxDice = "SmartLocalization.MaxDice",
		keyMaxSaves = "SmartLocalization.MaxSaves", keyQuitDiceSim3D = "SmartLocalization.QuitDiceSim3D";

	// Textures
	private Texture backDrop;

	// Die Observation
	private Rect removeDieBounds, lockDieBounds, rerollDieBounds;
	/// <summary>
	/// True from picking up a die until the pointer is released. observedDie is set in the same
	/// step, so GameHUD can read it safely while this is true.
	/// </summary>
	private bool observingDie;
	private GameObject observedDie;
	/// <summary>
	/// Last pointer position in input coordinates, where y counts from the bottom. It is flipped to
	/// GUI coordinates only when the die is released.
	/// </summary>
	private Vector2 mousePos;

	// PopUp
	private PopUpMenuMaxDice popMaxDice;
	private PopUpMenuExit popExit;
	private bool popMaxDiceOn;
	private bool popExitOn;

	// Load Dice
	private bool loadDiceOn;
	private MenuLoadDice loadDice;

	// GUI Skin
	[SerializeField] private GUISkin mySkin;


	// Ad Controller
	private BBAdController adController;
	[SerializeField] private Texture wideMenuButton;


	/// <summary>
	/// The default language is applied first, then the system language if it is supported. This has
	/// to happen before SetUpTabBarItems, because the tab labels are fetched only once.
	/// </summary>
	void Start () {
		LanguageManager.Instance.defaultLanguage = "en";
		thisLanguageManager = LanguageManager.Instance;
		thisLanguageManager.ChangeLanguage(thisLanguageManager.defaultLanguage);
		SmartCultureInfo currentLanguage = thisLanguageManager.GetSupportedSystemLanguage ();


		adController = BBAdController.GetInstance ();


		// Five square tab buttons span the width. For example, a 1080-pixel-wide screen gives
		// 216-pixel buttons.
		hudButtonWidth = Screen.width / 5f;
		hudButtonHeight = hudButtonWidth;

		menuRect = new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, Screen.height * 0.6f);

		// Make sure this language is supported, otherwise change the language on the LanguageManager before initializing UI
		if (currentLanguage != null && thisLanguageManager.IsLanguageSupported(currentLanguage))
		{
			thisLanguageManager.ChangeLanguage(currentLanguage);
		}

		// Simply to the BBTabBar class to do all the hard work
		SetUpTabBarItems ();

		// The slider covers the first three top-row slots and leaves slots 3 and 4 for the stats
		// button and the bomb button.
		sliderBox = new Rect(0, 0, Screen.width - hudButtonWidth * 2, hudButtonWidth);
		tutorial = GetComponent<Tutorial>();


		// Takes the first camera that is not front-facing. If there is none, webcamTexture stays
		// null and the camera tab does nothing.
		foreach (var device in WebCamTexture.devices) 
		{
			if (!device.isFrontFacing)
			{
				webcamTexture = new WebCamTexture(device.name);
				break;
			}

		}

		// Has this been opened before?
		if (PlayerPrefs.GetInt ("hasthisbeendone", 0) == 0) 
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt ("hasthisbeendone", 1);
		}

		// DoneWithTutorial stores this flag. When it is set, the tutorial is skipped and the time
		// scale is restored.
		if (PlayerPrefs.GetInt ("newtut", 0) == 1) 
		{
			tutorialOn = false;
			allowTouch = true;
			Time.timeScale = 1;
		}

		loadDice = GetComponent<MenuLoadDice>();
		popMaxDice = new PopUpMenuMaxDice(this);
		popExit = new PopUpMenuExit(this);


		// The scene objects are found by name. GameObject.Find returns null for a missing name, so
		// the chained GetComponent calls would throw.
		lightController = GameObject.Find ("Exterior Room").
				GetComponent<LightController> ();
		addDiceController = GetComponent<AddDiceController>();
		ground = GameObject.Find ("Ground").gameObject;
		board = GameObject.Find ("Table").gameObject;
		popMenu = new PopUpMenuSave (this);
		startingPos = transform.position;
		hand = GameObject.Find ("Hand").gameObject;
		// Used by IsAwayFromEdges to keep bands at the top and bottom free of camera panning.
		buttonHeight = Screen.height * 0.1f;
		
		// Three equal squares of side Screen.width/3 (integer division, e.g. 1080 gives 360) sit
		// just above the tab bar row: reroll on the left, lock in the middle, remove on the right.
		rerollDieBounds = new Rect (0, Screen.height - Screen.width/3 - hudButtonHeight, Screen.width / 3, Screen.width / 3);
		lockDieBounds = new Rect (Screen.width / 3, Screen.height - Screen.width/3 - hudButtonHeight, Screen.width / 3, Screen.width / 3);
		removeDieBounds = new Rect (((Screen.width / 3) * 2), Screen.height - Screen.width/3 - hudButtonHeight, Screen.width / 3, Screen.width / 3);

		colorValue = 0f;
		// This needs ground and board to be found first, because ChangeScene sets textures on
		// them.
		InitializeScene ();
		backDrop = GameObject.Find ("TextureController").GetComponent<MenuTextureController> ().blankButtonWide;
	}


	/// <summary>
	/// The five main buttons sit in columns 0 to 4 along the bottom edge. The bomb button shares
	/// column 4 but sits in the top row.
	/// </summary>
	private void SetUpTabBarItems()
	{
		tabBarReroll  = new BBTabBarItem(new Rect(hudButtonWidth * 0, Screen.height - hudButtonWidth, hudButtonWidth, hudButtonWidth),
		                                 textureTabBarButton, textureTabBarReroll, thisLanguageManager.GetTextValue(keyReRoll));
		
		tabBarAddDice = new BBTabBarItem(new Rect(hudButtonWidth * 1, Screen.height - hudButtonWidth, hudButtonWidth, hudButtonWidth),
		                                 textureTabBarButton, textureTabBarAddDice, thisLanguageManager.GetTextValue(keyAddDice));
		
		tabBarBoard = new BBTabBarItem(new Rect(hudButtonWidth * 2, Screen.height - hudButtonWidth, hudButtonWidth, hudButtonWidth),
		                               textureTabBarButton, textureTabBarBoard, thisLanguageManager.GetTextValue(keyBoard));
		
		tabBarCamera = new BBTabBarItem(new Rect(hudButtonWidth * 3, Screen.height - hudButtonWidth, hudButtonWidth, hudButtonWidth),
		                                textureTabBarButton, textureTabBarCamera, thisLanguageManager.GetTextValue(keyCamera));
		
		tabBarMenu = new BBTabBarItem(new Rect(hudButtonWidth * 4, Screen.height - hudButtonWidth, hudButtonWidth, hudButtonWidth),
		                              textureTabBarButton, textureTabBarMenu, thisLanguageManager.GetTextValue(keyMenu));
		
		tabBarBomb 	  = new BBTabBarItem(new Rect(hudButtonWidth * 4, 0, hudButtonWidth, hudButtonWidth),
		                                 textureTabBarButton, textureTabBarBomb, thisLanguageManager.GetTextValue(keyBomb));
	}

	void OnGUI()
	{
		// Copying normal over onNormal makes a focused window look the same as an unfocused one.
		mySkin.window.onNormal = mySkin.window.normal;
		GUI.skin = mySkin;	
		// Font sizes scale with screen width, for example 1080/20 = 54. Later calls in the same
		// pass overwrite the button size.
		GUI.skin.textField.fontSize = Screen.width/20;
		GUI.skin.button.fontSize = Screen.width/20;

		// Priority order: the tutorial comes first, then the load screen alone, then the normal
		// game layers.
		if (!tutorialOn && !loadDiceOn) 
		{
			if (!menu)
			{
				GameHUD ();
			}
			// Only one overlay is drawn per pass: the menu when no popup is up, otherwise the
			// save, max-dice or exit popup, checked in that order.
			if (!popUp && !popMaxDiceOn && !popExitOn)
			{
				if (menu) 
				{
					Menu ();
					// Disables every control drawn after the menu in this pass, so nothing behind
					// the menu reacts to clicks.
					GUI.enabled = false;
				}
			} 
			else 
			{
				if (popUp)
				{
					popMenu.RunGUI ();
				} 
				else if (popMaxDiceOn)
				{
					popMaxDice.RunGUI();
				} 
				else if (popExitOn)
				{
					popExit.RunGUI ();
				}
			}
			
			if (addingDice)
			{
				addDiceController.AddDiceHUD();
			}
		} 
		else if (tutorialOn)
		{
			GameHUD ();
			Tutorial ();

			if (popExitOn)
			{
				popExit.RunGUI();
			}
		} 
		else 
		{
			loadDice.RunGUI();
		}
	}


	public void SetDice(GameObject[] dice)
	{
		this.dice = dice;
	}

	public void SetBomb(GameObject bomb)
	{
		this.bomb = bomb;
	}

	public bool GetRolling()
	{
		return rolling;
	}
	
	public void SetRoomController(RoomController roomController)
	{
		this.roomController = roomController;
	}

	public void DoneAddingDice()
	{
		addingDice = false;
	}


	private void GameHUD()
	{		
		// Left / Right when we are pressing on a die
		if (observingDie) 
		{
			GUI.DrawTexture(removeDieBounds, removeDie);

			bool status = observedDie.GetComponent<DieController>().IsLocked();
			GUI.DrawTexture (lockDieBounds, status ? lockDie : unlockDie );

			GUI.DrawTexture(rerollDieBounds, rerollDie);
		}



		// During the tutorial, only the die icons above are drawn from here.
		if (!tutorialOn) {
			if(tabBarReroll.RunGUI())
			{
				// Reroll does nothing unless at least one unlocked die exists. If the camera has
				// moved below its starting height, it is fully reset. Otherwise it keeps its
				// height and only re-centres x and z. For example, with a start height of 50, a
				// camera at 40 goes back to the start, and a camera at 60 goes to (startX, 60,
				// startZ).
				if(CanMakeRoll())
				{
					// Do this first, so that scene traversal wont also unpause time.
					if(startingPos.y > transform.position.y)
					{
						transform.position = startingPos;
					}
					else 
					{
						transform.position = new Vector3(startingPos.x, transform.position.y, startingPos.z);
					}

					roomController.Reset();
					rolling = true;
					hand.transform.position = new Vector3(0, 0, 0);
				}

			}
			
			if(tabBarAddDice.RunGUI())
			{
				// Dice are capped at 20. At the cap, the max-dice popup replaces the add-dice
				// panel toggle.
				if(dice.Length < 20)
				{
					if(!addingDice)
					{
						addingDice = true;
					}
					else 
					{
						addingDice = false;
					}
				}
				else
				{
					popMaxDiceOn = true;
				}
			}
			
			if(tabBarBoard.RunGUI())
			{
				// Moves to the next table. ChangeScene wraps the value, so with 3 backgrounds the
				// index goes 2, then 3, which becomes 0.
				ChangeScene(++scene);
			}
			
			if(tabBarCamera.RunGUI())
			{
				if(webcamTexture != null)
				{
					HandleCamera();
				}
			}
			
			if(tabBarMenu.RunGUI())
			{
				if(addingDice)
				{
					addingDice = false;
				}

				// Opening the menu shows the banner and freezes scaled time. Update stops handling
				// touches while the menu flag is set.
				adController.CreateBannerView();
				Time.timeScale = 0;
				menu = true;
			}



			// Stats Button
			string total = totalAchieved.ToString() + " / " + totalSides.ToString();
			Rect totalBound = new Rect(hudButtonWidth * 3, 0, hudButtonWidth, hudButtonWidth);
			GUI.skin.button.fontSize = BBUtility.GetFontSize(totalBound, total);
			GUI.DrawTexture(totalBound, textureTabBarButton);
			if(GUI.Button(totalBound, total))
			{
				if(showStats)
				{
					showStats = false;
				}
				else 
				{
					showStats = true;
				}
			}
			
			
			
			if(tabBarBomb.RunGUI())
			{
				// A bomb is added only when none is held. If the dice have already been thrown,
				// the bomb is launched with a random force of up to 800 on each axis and starts
				// its Explode coroutine. Otherwise it is parented to the hand and thrown with the
				// dice.
				if(bomb == null)
				{
					bomb = roomController.AddBomb();

					if(!rolling)
					{
						bomb.rigidbody.isKinematic = false;
						bomb.rigidbody.AddForce(new Vector3(Random.Range(-800f, 800f), Random.Range(-800f, 800f), Random.Range(-800f, 800f)));
						bomb.GetComponent<BombController>().StartCoroutine("Explode");
					}
					else 
					{
						bomb.transform.parent = hand.transform;
					}
				}
			}
			
			
			if(showStats)
			{
				ShowStats();
			}
			
			// Change lights
			mySkin.horizontalSliderThumb.fixedWidth = sliderBox.height;
			sliderBox.y = 0;
			colorValue = GUI.HorizontalSlider(sliderBox, colorValue, 0f, 5f);
			lightController.ChangeColor(colorValue);
		}
	}

	

	/// <summary>
	/// Four stacked rows, each a quarter of menuRect, from top to bottom: Continue, Save, Load,
	/// Quit. One font size, the smallest that fits each label in its row, is shared by all four.
	/// Each row uses an empty button for hit testing, with the texture and label drawn over it.
	/// </summary>
	private void Menu()
	{
		// Title
		string loc = string.Empty;
		// Buttons
		Rect reTop = new Rect(menuRect.x, menuRect.y, menuRect.width, menuRect.height * 0.25f);
		Rect bottom = new Rect(menuRect.x, menuRect.y + menuRect.height * 0.75f, menuRect.width, menuRect.height * 0.25f);
		Rect middle = new Rect(menuRect.x, menuRect.y + menuRect.height * 0.25f, menuRect.width, menuRect.height * 0.25f);
		Rect middleTop = new Rect(menuRect.x, menuRect.y + menuRect.height * 0.5f, menuRect.width, menuRect.height * 0.25f);

		int size = BBUtility.GetFontSize(bottom, thisLanguageManager.GetTextValue(keyQuit));
		if(size > BBUtility.GetFontSize(middleTop, thisLanguageManager.GetTextValue(keyLoadDice)))
		{
			size = BBUtility.GetFontSize(middleTop, thisLanguageManager.GetTextValue(keyLoadDice));
		}
		if(size > BBUtility.GetFontSize(middle, thisLanguageManager.GetTextValue(keySaveDice)))
		{
			size = BBUtility.GetFontSize(middle, thisLanguageManager.GetTextValue(keySaveDice));
		}
		
		if(size > BBUtility.GetFontSize(reTop, thisLanguageManager.GetTextValue(keyContinue)))
		{
			size = BBUtility.GetFontSize(reTop, thisLanguageManager.GetTextValue(keyContinue));
		}
		

		GUI.skin.label.fontSize = size;

		if(GUI.Button(reTop, string.Empty))
		{
			adController.DestroyBanner();
			menu = false;
			Time.timeScale = 1;
		}
		GUI.DrawTexture(reTop, wideMenuButton);
		loc = thisLanguageManager.GetTextValue(keyContinue);
		GUI.Label (reTop, loc);


		// menu stays true, so the next OnGUI pass draws the save popup instead of the menu.
		if(GUI.Button(middle, string.Empty))
		{

			adController.DestroyBanner();
			popUp = true;
		}
		GUI.DrawTexture(middle, wideMenuButton);
		loc = thisLanguageManager.GetTextValue(keySaveDice);
		GUI.Label (middle, loc);

		if(GUI.Button(middleTop, string.Empty))
		{
			// With this flag set, OnGUI draws only the load screen until DoneLoading or Escape
			// clears it.
			loadDiceOn = true;

			adController.DestroyBanner();
		}
		GUI.DrawTexture(middleTop, wideMenuButton);
		loc = thisLanguageManager.GetTextValue(keyLoadDice);
		GUI.Label (middleTop, loc);

		if(GUI.Button(bottom, string.Empty))
		{
			popExitOn = true;
			
			adController.DestroyBanner();
		}
		GUI.DrawTexture(bottom, wideMenuButton);
		loc = thisLanguageManager.GetTextValue(keyQuit);
		GUI.Label (bottom, loc);



	}

	/// <summary>
	/// The order matters. previousPos is saved before any move so CheckCamBoundaries can undo zoom
	/// and pan. MultiTouchZoom sets zoomOn before TouchControl reads it. EndTouch runs after
	/// Accelerometer so the throw uses the final hand position. UpdateRoll iterates dice every
	/// frame, so SetDice must have been called first.
	/// </summary>
	void Update()
	{
		if (!menu && !addingDice && allowTouch) 
		{
			previousPos = transform.position;
			MultiTouchZoom ();
			TouchControl ();
			Accelerometer ();
			EndTouch ();
			UpdateRoll ();
			CheckCamBoundaries ();
		}
		
		// Escape closes the innermost open layer first. In the tutorial it toggles the exit popup
		// and hides or shows the tutorial. Otherwise it closes the load screen, the add-dice
		// panel, the save popup, then the menu, and with nothing open it asks to quit.
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			if (tutorialOn)
			{
				if (popExitOn)
				{
					popExitOn = false;
					tutorial.SetHideTutorial(false);
				}
				else 
				{
					tutorial.SetHideTutorial(true);
					popExitOn = true;
				}
			}
			else if (loadDiceOn)
			{
				loadDiceOn = false;
			}
			else if (addingDice) 
			{
				addingDice = false;
			} 
			else if (popUp) 
			{
				popUp = false;
			} 
			else if (menu)
			{
				adController.DestroyBanner();
				menu = false;
				Time.timeScale = 1;
			}
			else 
			{
				popExitOn = true;
			}
		}
		
		// The Menu key closes the save popup or the menu, or opens the menu. Opening it cancels
		// adding dice and pauses time.
		if (Input.GetKeyUp(KeyCode.Menu)) 
		{
			if (popUp)
			{
				popUp = false;
			}
			else if (menu) 
			{
				adController.DestroyBanner();
				menu = false;
				Time.timeScale = 1;
			} 
			else 
			{
				addingDice = false;
				adController.CreateBannerView();
				Time.timeScale = 0;
				menu = true;
			}
		}
	}

	// Sets the zoom amount if two fingers are touching the screen
	private void MultiTouchZoom()
	{
		zoomOn = true;
		if (Input.touches.Length > 1)
		{
			// The zoom step is the distance between the two fingers' per-frame deltas, divided by
			// 3. For example, deltas of (5,0) and (-5,0) give 10, so the camera moves 3.33 units.
			// Fingers spreading apart move the camera forward; otherwise it moves back.
			float amount = Vector2.Distance(Input.touches[0].deltaPosition, Input.touches[1].deltaPosition);
			if(Vector2.Distance(Input.touches[0].position, Input.touches[1].position) > lastDistance)
			{
				transform.position += transform.forward * (amount / 3);
			} 
			else 
			{
				transform.position -= transform.forward * (amount / 3);
			}
			
			// This is stored only while two fingers are down. The first frame of a new pinch
			// compares against the last separation of the previous pinch.
			lastDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
		}
		else 
		{
			zoomOn = false;
		} 
	} 


	
	/// <summary>
	/// There are three modes. While rolling, touching the hand gathers the unlocked dice and the
	/// bomb into it and drags it. After the throw, a touch on a die picks it up, and any other
	/// single touch pans the camera. While a die is held, dragging moves it, and on release the
	/// icon under the pointer decides the action.
	/// </summary>
	private void TouchControl()
	{
		// Do nothing to the camera if one of our dice are being observed
		if (!observingDie) 
		{
			if (Input.touches.Length == 1 || Input.GetMouseButton (0)) 
			{
				float parsedMouseX = Input.mousePosition.x;
				// GUI rectangles measure y from the top and input measures it from the bottom, so
				// y is flipped for the slider test.
				float parsedMouseY = Screen.height - Input.mousePosition.y;
				
				if (rolling) 
				{
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit ray_hit;
					
					// Only a hit on a child of the object named Hand starts a grab. firstPos is
					// the point 20 units along the ray. Later frames place the hand at the offset
					// from that point, and reroll has put the hand at the origin, so it follows
					// the finger without jumping.
					if (Physics.Raycast (ray, out ray_hit) && !beginRolling) 
					{
						// we hit a collider
						if (ray_hit.collider.gameObject.transform.parent != null && 
							ray_hit.collider.gameObject.transform.parent.name.Equals ("Hand")) 
						{
							beginRolling = true;
							firstPos = ray.GetPoint (20);
							
							foreach (GameObject die in dice) 
							{
								if(die != null)
								{
									// Locked dice are not parented, so they stay put while the
									// hand moves.
									if(!die.GetComponent<DieController>().IsLocked())
									{	
										die.transform.parent = hand.transform; 
									} 
								}
							}
							
							if (bomb != null) 
							{
								bomb.transform.parent = hand.transform;
							}

							// Tilt is measured relative to this snapshot in Accelerometer.
							originalTilt = Input.acceleration;
							
							if(tutorialOn)
							{
								tutorial.Done(2);
							}
						}
					} 
					else if (beginRolling) 
					{
						// Reached on every frame after a grab, because the first branch requires
						// that no grab has started.
						secondPos = ray.GetPoint (20);
						deltaPos = secondPos - firstPos;
						
						
						if(!flipFlop)
						{
							previousHandPos = hand.transform.position;
							flipFlop = true;
						}
						else
						{
							flipFlop = false;
						}
						
						hand.transform.position = deltaPos;
					}
				}
				else if(!zoomOn)
				{
					// A die is picked up by hitting a child of an object tagged "die". Its
					// placement is saved so it can be returned. It is made kinematic and lifted to
					// half the camera's height, at the x and z of the ray point that distance
					// along the ray, plus 1 on z.
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit ray_hit;
					
					if (Physics.Raycast (ray, out ray_hit) && !beginRolling) 
					{
						// We hit a collider and it has a unique tag
						if (ray_hit.collider.gameObject.transform.parent != null && ray_hit.collider.transform.parent.tag.Equals("die"))
						{
							observedDie = ray_hit.collider.transform.parent.gameObject;
							
							observedDie.GetComponent<DieController>().SetOriginalPlacement();
							observedDie.rigidbody.isKinematic = true;
							observedDie.transform.position = new Vector3(ray.GetPoint(transform.position.y * 0.5f).x, 
						                                             transform.position.y * 0.5f, 
			                                             ray.GetPoint(transform.position.y * 0.5f).z + 1);
						    firstPos = ray.GetPoint(transform.position.y * 0.5f);
							mousePos = Input.mousePosition;
							observingDie = true;
						}
					}
				}
				
				if(!rolling && !observingDie)
				{
					// Panning happens only outside the slider, away from the top and bottom bands,
					// and only with real touches, since it reads the touch delta. A 40-pixel swipe
					// moves the camera 2 units.
					if(!sliderBox.Contains(new Vector2(parsedMouseX, parsedMouseY)))  
					{
						if (IsAwayFromEdges(parsedMouseY) && Input.touches.Length > 0) 
						{
							transform.position -= transform.up * (Input.touches[0].deltaPosition.y / 20);
							transform.position -= transform.right * (Input.touches[0].deltaPosition.x / 20);
						}
					}
				}
			}
		} 
		else 
		{
			// We are pressing on a die.
			if(Input.touches.Length == 0 && !Input.GetMouseButton(0))
			{
				// Let go
				mousePos = new Vector2(mousePos.x, Screen.height - mousePos.y);
				// Remove: the die is unlocked and an explosion is spawned at its spot. The die is
				// destroyed, the room updates its array, and dice is reloaded by tag. The
				// explosion is destroyed 4 seconds later. This is tutorial step 5.
				if(removeDieBounds.Contains(mousePos))
				{ 
					observedDie.GetComponent<DieController>().SetLocked (false);
					GameObject boom = Instantiate(smallExplosion, observedDie.transform.position , Quaternion.identity) as GameObject;
					Destroy(observedDie);
					roomController.UpdateDiceArray();

					dice = new GameObject[0];
					dice = GameObject.FindGameObjectsWithTag("die");

					if(tutorialOn)
					{
						tutorial.Done(5);
					}

					StartCoroutine(SmallBoom(4, boom));
					

					observedDie = null;
				}
				else if(!tutorialOn && lockDieBounds.Contains(mousePos))
				{
					DieController con = observedDie.GetComponent<DieController>();
					con.ReturnToOriginalPlacement();
					if (con.IsLocked()) 
					{
						con.SetLocked (false);
					} 
					else 
					{
						con.SetLocked (true);
						
						Vector3 keepItSimple = observedDie.transform.position;
						keepItSimple.x++;
						keepItSimple.y += 2;
						keepItSimple.z -= 1;
						
						con.SetSymbol(Instantiate(symbolPrefab, keepItSimple, symbolPrefab.transform.rotation) as GameObject);
						
					}

					observedDie = null;

				}
				else if(!tutorialOn && rerollDieBounds.Contains(mousePos))
				{
					if(observedDie != null)
					{
						// Make sure the die wasnt locked before we overrode it.

						observedDie.GetComponent<DieController>().SetLocked (false);
						GameObject zap = Instantiate(sparks, observedDie.transform.position, Quaternion.identity) as GameObject;
						observedDie.transform.position = new Vector3(100, 100, 100);
						StartCoroutine(Zap(0.5f, zap));
						observedDie = null;
					}
				} 
				else if(observedDie != null)
				{
					// Return to original spot if we didnt click any of our options
					observedDie.GetComponent<DieController>().ReturnToOriginalPlacement ();
					if(!observedDie.GetComponent<DieController>().IsLocked())
					{
						observedDie.rigidbody.isKinematic = false;
					}
				}

				observingDie = false;
			}
			else
			{
				// The die moves by the change in the ray point since the last frame, on x and z
				// only. For example, a point moving from (2,25,3) to (3,25,5) shifts the die by
				// (1,0,2). firstPos is then updated, so the motion is incremental.
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				mousePos = Input.mousePosition;
				
				// Movement Section
				secondPos = ray.GetPoint (transform.position.y * 0.5f);
				deltaPos = secondPos - firstPos;
				deltaPos = new Vector3(observedDie.transform.position.x + deltaPos.x, 0, observedDie.transform.position.z + deltaPos.z);

				if(!flipFlop)
				{
					flipFlop = true;
				}
				else
				{
					flipFlop = false;
				}
				
				firstPos = ray.GetPoint(transform.position.y * 0.5f);

				observedDie.transform.position = new Vector3(deltaPos.x, observedDie.transform.position.y, deltaPos.z);
			}
		}
	}
	
	private void Accelerometer()
	{
		// Control hand movement using accelerometer
		if (beginRolling) 
		{
			// While the hand is grabbed, tilt relative to the grab nudges it by 5 times the change
			// on every frame, and the nudges add up. For example, if acceleration changes by (0.1,
			// -0.2), test is (-0.1, 0.2), dir is (0.1, 0, -0.2), and the hand moves (0.5, 0, -1).
			Vector3 dir = Vector3.zero;
			Vector3 test = originalTilt - Input.acceleration;
			
			dir.x = -test.x;
			dir.z = -test.y;
			
			hand.transform.position += dir * 5;
		}
	}
	
	private void EndTouch()
	{
		// Releasing the grab throws. The hand's movement since previousHandPos scales the force on
		// each die (×800) and its torque (×300). Dice that stay kinematic because they are locked
		// are not moved by these forces.
		if (Input.touches.Length == 0 && !Input.GetMouseButton (0) && rolling && beginRolling) 
		{	
			deltaHandPos = hand.transform.position - previousHandPos;
			
			rolling = false;
			beginRolling = false;
			
			foreach (var single_Die in dice) 
			{
				if(single_Die != null)
				{
					single_Die.transform.parent = null;
					if(!single_Die.GetComponent<DieController>().IsLocked())
					{
						single_Die.rigidbody.isKinematic = false; 
					}
					single_Die.rigidbody.AddForce (deltaHandPos * 800);
					
					single_Die.rigidbody.AddTorque (deltaHandPos * 300);
				}
			}
			if(bomb != null)
			{
				// The bomb always gets physics back, with weaker force (×500) and torque (×200),
				// and its fuse starts.
				bomb.transform.parent = null;
				bomb.rigidbody.isKinematic = false;
				bomb.rigidbody.AddForce (deltaHandPos * 500);
				
				bomb.rigidbody.AddTorque (deltaHandPos * 200);
				
				bomb.GetComponent<BombController>().StartCoroutine("Explode");
			}
			
			// Moves the hand far below the table, out of view and out of raycast reach, until
			// reroll brings it back.
			hand.transform.position = new Vector3(0, -1000, 0);

			if(tutorialOn)
			{
				tutorial.Done(3);
			}
			
		}
		
	}
	
	public bool GetObserving()
	{
		return observingDie;
	}
	
	private void UpdateRoll() 
	{
		// The totals are reset and rebuilt every frame. They are 0 when there are no dice. Null
		// entries and objects without a DieController are skipped.
		totalAchieved = 0; 
		totalSides = 0; 
		
		foreach(GameObject die in dice)
		{
			if(die != null && die.GetComponent<DieController>())
			{
				totalAchieved += die.GetComponent<DieController>().GetNumberAchieved();
				totalSides += die.GetComponent<DieController>().GetNumberSides();
			}
		}
	}
	
	
	private void CheckCamBoundaries()
	{
		// Nothing is clamped. Any axis out of range discards the whole frame's movement. For
		// example, a zoom that takes y to 82 restores the previous position.
		if (transform.position.x > positiveBounds.x ||
			transform.position.x < negativeBounds.x ||
		    transform.position.y > positiveBounds.y ||
			transform.position.y < negativeBounds.y || 
		    transform.position.z > positiveBounds.z ||
			transform.position.z < negativeBounds.z) 
		{
			transform.position = previousPos;
		}
	}


	private void OnApplicationPause(bool pause)
	{
	}
	public void CancelPopUp()
	{
		popUp = false;
	}
	
	public void InitializeScene()
	{
		ChangeScene(PlayerPrefs.GetInt ("scene", 0));
	}

	public void ChangeScene(int index)
	{
		// A running camera feed is stopped before the table texture is replaced.
		if (cameraOn)
		{
			webcamTexture.Stop();
			cameraOn = false;
		}

		// For example, index 5 with 3 backgrounds gives 2. The result is saved under "scene" so
		// InitializeScene can restore it.
		scene = index % backGrounds.Length;
		ground.renderer.material.mainTexture = backGrounds [scene];
		board.renderer.material.mainTexture = boards [scene];

		PlayerPrefs.SetInt ("scene", scene);
	}


	/// <summary>
	/// Dice are grouped by side count (4, 6, 8, 10, 12, 20), and each group shows the sum of its
	/// rolled values over count × sides. Dice with any other side count are not shown. Only
	/// non-empty groups take a row, stacked from one button-height down. For example, two d6
	/// showing 3 and 5 give "= 8 / 12". Clicking any row hides the breakdown.
	/// </summary>
	public void ShowStats()
	{
		int fourSides = 0;
		int sixSides = 0;
		int eightSides = 0;
		int tenSides = 0;
		int twelveSides = 0;
		int twentySides = 0;
		
		
		int four = 0;
		int six = 0; 
		int eight = 0;
		int ten = 0;
		int twelve = 0;
		int twenty = 0;
		
		foreach (GameObject die in dice) 
		{
			if(die != null && die.GetComponent<DieController>())
			{
				if(die.GetComponent<DieController>().GetNumberSides() == 4)
				{
					four += die.GetComponent<DieController>().GetNumberAchieved();
					fourSides += 4;
				}
				if(die.GetComponent<DieController>().GetNumberSides() == 6)
				{
					six += die.GetComponent<DieController>().GetNumberAchieved();
					sixSides += 6;
				}
				if(die.GetComponent<DieController>().GetNumberSides() == 8)
				{
					eight += die.GetComponent<DieController>().GetNumberAchieved();
					eightSides += 8;
				}
				if(die.GetComponent<DieController>().GetNumberSides() == 10)
				{
					ten += die.GetComponent<DieController>().GetNumberAchieved();
					tenSides += 10;
				}
				if(die.GetComponent<DieController>().GetNumberSides() == 12)
				{
					twelve += die.GetComponent<DieController>().GetNumberAchieved();
					twelveSides += 12;
				}
				if(die.GetComponent<DieController>().GetNumberSides() == 20)
				{
					twenty += die.GetComponent<DieController>().GetNumberAchieved();
					twentySides += 20;
				}
			}
		}
		
		int counter = 1;
		if (fourSides != 0) 		
		{	
			Rect fourBounds = new Rect (0, hudButtonHeight * counter, Screen.width, hudButtonHeight);
			GUI.DrawTexture(fourBounds, GameObject.Find ("TextureController").
			                GetComponent<MenuTextureController> ().blankButtonWide);
			string text = thisLanguageManager.GetTextValue(keyFourSided) + " = " + four.ToString () + " / " + fourSides.ToString ();

			GUI.skin.button.fontSize = BBUtility.GetFontSize (fourBounds, text);
			if (GUI.Button (fourBounds, text)) 
			{
				showStats = false;
			}
			counter++;
		}
		if (sixSides != 0) 
		{
			Rect sixBounds = new Rect (0, hudButtonHeight * counter, Screen.width, hudButtonHeight);
			GUI.DrawTexture(sixBounds, GameObject.Find ("TextureController").
			                GetComponent<MenuTextureController> ().blankButtonWide);
			string text = thisLanguageManager.GetTextValue(keySixSided) + " = " + six.ToString () + " / " + sixSides.ToString ();

			GUI.skin.button.fontSize = BBUtility.GetFontSize (sixBounds, text);
			if (GUI.Button (sixBounds, text))
			{
				showStats = false;
			}
			counter++;
		}
		if (eightSides != 0) 
		{
			Rect eightBounds = new Rect (0, hudButtonHeight * counter, Screen.width, hudButtonHeight);
			GUI.DrawTexture(eightBounds, GameObject.Find ("TextureController").
			                GetComponent<MenuTextureController> ().blankButtonWide);
			string text = thisLanguageManager.GetTextValue(keyEightSided) + " = " + eight.ToString () + " / " + eightSides.ToString ();

			GUI.skin.button.fontSize = BBUtility.GetFontSize (eightBounds, text);
			if (GUI.Button (eightBounds, text)) 
			{
				showStats = false;
			}
			counter++;
		}
		if (tenSides != 0) 
		{
			Rect tenBounds = new Rect (0, hudButtonHeight * counter, Screen.width, hudButtonHeight);
			GUI.DrawTexture(tenBounds, GameObject.Find ("TextureController").
			                GetComponent<MenuTextureController> ().blankButtonWide);
			string text = thisLanguageManager.GetTextValue(keyTenSided) + " = " + ten.ToString () + " / " + tenSides.ToString ();
			GUI.skin.button.fontSize = BBUtility.GetFontSize (tenBounds, text);
			if (GUI.Button (tenBounds, text)) 
			{
				showStats = false;
			}
			counter++;
		}
		if (twelveSides != 0) 
		{
			Rect twelveBounds = new Rect (0, hudButtonHeight * counter, Screen.width, hudButtonHeight);
			GUI.DrawTexture(twelveBounds, GameObject.Find ("TextureController").
			                GetComponent<MenuTextureController> ().blankButtonWide);
			string text = thisLanguageManager.GetTextValue(keyTwelveSided) + " = " +
				twelve.ToString () + " / " + twelveSides.ToString ();
			GUI.skin.button.fontSize = BBUtility.GetFontSize (twelveBounds, text);
			if (GUI.Button (twelveBounds, text)) 
			{
				showStats = false;
			}
			counter++;
		}
		if (twentySides != 0) 
		{
			Rect twentyBounds = new Rect (0, hudButtonHeight * counter, Screen.width, hudButtonHeight);
			GUI.DrawTexture(twentyBounds, GameObject.Find ("TextureController").
			                GetComponent<MenuTextureController> ().blankButtonWide);
			string text = thisLanguageManager.GetTextValue(keyTwentySided) + " = " + twenty.ToString () + " / " + twentySides.ToString ();
			GUI.skin.button.fontSize = BBUtility.GetFontSize (twentyBounds, text);
			if (GUI.Button (twentyBounds, text)) 
			{
				showStats = false;
			}
			counter++;
		}
	}


	public void SetTouch(bool touch)
	{
		allowTouch = touch;
	}

	/// <summary>
	/// The stored flag makes Start skip the tutorial on later runs. Level 1 is then reloaded.
	/// </summary>
	public void DoneWithTutorial()
	{
		tutorialOn = false;
		PlayerPrefs.SetInt("newtut", 1);
		Application.LoadLevel(1);
	}

	private void Tutorial()
	{
		tutorial.RunTutorial ();

		

		// The skip button takes the bottom tenth of the screen.
		Rect skip = new Rect (0, Screen.height * 0.9f, Screen.width, Screen.height * 0.1f);
		GUI.skin.button.fontSize = BBUtility.GetFontSize (skip, thisLanguageManager.GetTextValue (keySkip));

		GUI.DrawTexture(skip, backDrop);
		if(GUI.Button(skip, thisLanguageManager.GetTextValue(keySkip)))
		{
			DoneWithTutorial();
		}
	}


	public void DoneLoading()
	{
		loadDiceOn = false;
	}

	public void PopMaxDiceOff()
	{
		popMaxDiceOn = false;
	}
	
	
	/// <summary>
	/// Restores the tutorial that Escape hid when it opened the exit popup.
	/// </summary>
	public void PopExitOff()
	{
		popExitOn = false;
		
		if (tutorialOn)
		{
			tutorial.SetHideTutorial(false);
		}
	}
	
	public GameObject[] GetDice()
	{
		return dice;
	}

	public void SaveOnQuit()
	{
		popMenu.SaveSelection ();
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so while the menu holds timeScale at 0 the effect is not
	/// destroyed.
	/// </summary>
	private IEnumerator Zap(float delay, GameObject spark)
	{
		yield return new WaitForSeconds (delay);

		Destroy (spark);
	}

	private IEnumerator SmallBoom(float delay, GameObject explosion)
	{
		yield return new WaitForSeconds (delay);
		Destroy (explosion);
	}

	/// <summary>
	/// Switches the table surface between the live rear-camera feed and the current scene's board
	/// texture. Called only when a camera was found.
	/// </summary>
	private void HandleCamera()
	{
		if (cameraOn)
		{
			webcamTexture.Stop();
			board.renderer.material.mainTexture = boards [scene];
			cameraOn = false;
		} 
		else 
		{
			board.renderer.material.mainTexture = webcamTexture;
			webcamTexture.Play();
			cameraOn = true;
		}
	}


	/// <summary>
	/// parsedMouseY is in GUI coordinates. Touches within 2 × buttonHeight (20% of screen height)
	/// of the top or bottom are rejected. For example, on a 1920-pixel-high screen, y from 384 to
	/// 1536 is accepted.
	/// </summary>
	private bool IsAwayFromEdges(float parsedMouseY)
	{
		if (parsedMouseY < buttonHeight * 2) 
		{
			return false;
		} 
		
		else if(parsedMouseY > Screen.height - buttonHeight * 2) 
		{ 
			return false; 
		}
		
		return true;
	}

	/// <summary>
	/// If someone shoots the bomb, tells the dice to fly away.
	/// </summary>
	public void Boom(Vector3 position)
	{
		foreach (GameObject die in dice) 
		{
			if(die != null)
			{
				// The push points away from the blast on x and z with a fixed -25 on y, scaled by
				// 2500 over the distance. For example, a die 5 units away on x gets (5, -25, 0) ×
				// 500 = (2500, -12500, 0).
				die.rigidbody.AddForce(new Vector3(die.transform.position.x - position.x, -25,
			                                           die.transform.position.z - position.z) * (2500 / Vector3.Distance(position, die.transform.position)));
			}
		}
	}

	public bool CanMakeRoll()
	{
		// True as soon as one non-null unlocked die is found. An empty array or all-locked dice
		// give false, so the reroll button does nothing.
		foreach (GameObject die in dice) 
		{
			if(die != null && !die.GetComponent<DieController>().IsLocked())
			{
				return true;
			}
		}
		return false;
	}

	public bool IsTutorialOn()
	{
		return tutorialOn;
	}
}
