/*
 * Runs a localized first-use tutorial in six steps. Start switches to the system language when it
 * is supported, keeping English otherwise, loads the six prompts and shows the first one in a
 * PopMenuTutorial. It also turns touch off when the "newtut" flag is 0 or missing. Done moves
 * through the steps, changing the prompt, the popup button and touch on the InputController, and
 * step 7 calls DoneWithTutorial. RunTutorial draws the popup on each call unless it has been
 * hidden.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class Tutorial : MonoBehaviour {
	private string tut1;
	private string tut2;
	private string tut3;
	private string tut4;
	private string tut5;
	private string tut6;
	/// <summary>
	/// Steps 1..6 pick the prompt shown; step 7 ends the tutorial.
	/// </summary>
	private int state = 1;
	private bool hideTut;

	InputController input;
	PopMenuTutorial tutorialPopUp;
	private LanguageManager thisLanguageManager;

	void Start () {
		// English is loaded first, so the text still resolves when the system language is missing
		// or unsupported.
		LanguageManager.Instance.defaultLanguage = "en";
		thisLanguageManager = LanguageManager.Instance;
		thisLanguageManager.ChangeLanguage(LanguageManager.Instance.defaultLanguage);
		SmartLocalization.SmartCultureInfo systemLanguage = thisLanguageManager.GetSupportedSystemLanguage();

		if(systemLanguage != null && thisLanguageManager.IsLanguageSupported(systemLanguage))
		{
			thisLanguageManager.ChangeLanguage(systemLanguage);
		}

		tut1 = thisLanguageManager.GetTextValue(InputController.keyTut1);
		tut2 = thisLanguageManager.GetTextValue(InputController.keyTut2);
		tut3 = thisLanguageManager.GetTextValue(InputController.keyTut3);
		tut4 = thisLanguageManager.GetTextValue(InputController.keyTut4);
		tut5 = thisLanguageManager.GetTextValue(InputController.keyTut5);
		tut6 = thisLanguageManager.GetTextValue(InputController.keyTut6);

		tutorialPopUp = new PopMenuTutorial(this);
		tutorialPopUp.SetAlert(tut1);

		// Assumes the InputController sits on this same GameObject.
		input = GetComponent<InputController>();

		// Don't have touch until tutorial is done
		if(PlayerPrefs.GetInt("newtut", 0) == 0){
			input.SetTouch(false);
		}
	}

	/// <summary>
	/// A code equal to the current step, or any negative code, moves forward one step, and code 5
	/// jumps to step 6. Any other code leaves the step as it is but applies that step's prompt
	/// again. For example, at step 3, Done(2) changes nothing and Done(3) shows tut4.
	/// </summary>
	public void Done(int code){
		if(state == code){
			state++;
		}else if(code < 0){
			state++;
		}else if(code == 5){
			state = 6;
		}
	
		if(state == 2){
			tutorialPopUp.SetAlert(tut2);
			tutorialPopUp.SetButton(false);
			// Touch comes back half a second later through TouchWait, not at once.
			StartCoroutine(TouchWait(0.5f));
		}else if(state == 3){
			tutorialPopUp.SetAlert(tut3);
		}else if(state == 4){

			// Step 4 turns touch off and shows the popup button; touch returns only through
			// TouchWait at step 5.
			input.SetTouch(false);
			tutorialPopUp.SetAlert(tut4);
			tutorialPopUp.SetButton(true);
		}else if(state == 5){
			tutorialPopUp.SetAlert(tut5);
			tutorialPopUp.SetButton(false);
			StartCoroutine(TouchWait(0.5f));
		}else if(state == 6){
			tutorialPopUp.SetAlert(tut6);
			tutorialPopUp.SetButton(true);
		}else if(state == 7){
			input.DoneWithTutorial();
		}
	}

	IEnumerator TouchWait(float delay){
		yield return new WaitForSeconds(delay);
		input.SetTouch(true);
	}

	public void RunTutorial () {
		if(!hideTut){
			tutorialPopUp.RunGUI();
		}
	}	

	public void SetHideTutorial(bool hide){
		hideTut = hide;
	}
}
