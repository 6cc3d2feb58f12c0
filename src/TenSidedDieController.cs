/*
 * Reads a ten-sided die each frame: the child with the greatest world y is taken as the top face,
 * and its name, "One" to "Ten", becomes numberAchieved, which starts at 0 in Start.
 */
using UnityEngine;

public class TenSidedDieController : DieController {

	void Start () {
		numberAchieved = 0;
		numberSides = 10;		
		sides = "tenSided";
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
		
		// Example: if child "Seven" is at y 1.4 and every other child is lower, numberAchieved
		// becomes 7 this frame.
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
		} else if (topSide.name.Equals("Seven")) {
			numberAchieved = 7;
		} else if (topSide.name.Equals("Eight")) {
			numberAchieved = 8;
		} else if (topSide.name.Equals("Nine")) {
			numberAchieved = 9;
		} else if (topSide.name.Equals("Ten")) {
			numberAchieved = 10;
		}
	}	
}
