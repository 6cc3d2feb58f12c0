/*
 * Reads a four-sided die from its highest child, named "One" to "Four". Start sets the side count
 * and type before applying textures.
 */
using UnityEngine;

public class FourSidedDieController : DieController {

	void Start () {
		numberAchieved = 0;
		numberSides = 4;		
		sides = "fourSided";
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
		
		// A top face with any other name leaves numberAchieved at its previous value.
		if (topSide.name.Equals("One")) {
			numberAchieved = 1;
		} else if (topSide.name.Equals("Two")) {
			numberAchieved = 2;
		} else if (topSide.name.Equals("Three")) {
			numberAchieved = 3;
		} else if (topSide.name.Equals("Four")) {
			numberAchieved = 4;
		}	
	}
}
