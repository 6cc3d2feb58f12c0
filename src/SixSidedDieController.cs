/*
 * Reads a six-sided die: Start records 6 sides and the "sixSided" type before SetTexture, and
 * Update takes the highest child's name, "One" to "Six", as the roll.
 */
using UnityEngine;

public class SixSidedDieController : DieController {

	public Texture2D black;

	void Start () {
		numberAchieved = 0;
		numberSides = 6;		
		sides = "sixSided";
		this.SetTexture ();
	}
	void Update () {

		Transform topSide = null;
		foreach (Transform face in transform) {
			if (topSide == null) {
				topSide = face;
			} else if (topSide.transform.position.y < face.transform.position.y) {
				topSide = face;
			}
		}
		
		if (topSide.name.Equals("One")) {
			numberAchieved = 1;
		} else if (topSide.name.Equals("Two")) {
			numberAchieved = 2;
		} else if (topSide.name.Equals("Three")) {
			numberAchieved = 3;
		} else if (topSide.name.Equals("Four")) {
			numberAchieved = 4;
		} else if (topSide.name.Equals("Five")) {
			numberAchieved = 5;
		} else if (topSide.name.Equals("Six")) {
			numberAchieved = 6;
		}
	}
}
