/*
 * Draws a background, a name image and a logo, then loads scene index 1 after three seconds
 * through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {


	[SerializeField] private Texture2D splashBackGround;
	[SerializeField] private Texture2D splashLogo;
	[SerializeField] private Texture2D splashName;
	private int relativeWidth;
	private float widthModifier;
	private int widthStart;
	
	// Use this for initialization
	void Start () {
		// The name image's aspect ratio: a 512 by 256 image gives 2, and a 300 by 200 image gives 1.5.
		widthModifier=(float)splashName.width/splashName.height;
		relativeWidth=(int)((Screen.width)*widthModifier);
		// Centers the name image. With a ratio of 2 on a screen 1000 wide, the image is 2000 wide
		// and starts at -500.
		widthStart=(int)(((Screen.width)-relativeWidth)*0.5f);

		StartCoroutine(MyLoadLevel(3.0f,1));
	}

	IEnumerator MyLoadLevel (float delay, int level){

		yield return new WaitForSeconds(delay);
		Application.LoadLevel(level);

	}

	//Used to draw the textures on the screen
	void OnGUI(){
		GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),splashBackGround,ScaleMode.StretchToFill);
		GUI.DrawTexture(new Rect(widthStart,0,relativeWidth,Screen.height),splashName,ScaleMode.ScaleToFit);
		// The logo is a square, 0.2 of the screen width on each side, with its left edge at 0.6 of
		// the width and its top at 0.3 of the height.
		GUI.DrawTexture(new Rect(Screen.width-(Screen.width*0.4f),Screen.height*0.3f,Screen.width*0.2f,Screen.width*0.2f),splashLogo,ScaleMode.ScaleToFit);
	}
}
