/*
 * Maps one float, such as a slider value, onto a gradient running white, yellow, green, cyan,
 * blue, red and applies it to the light on the scene object named "Floor Light". Start must run
 * before ChangeColor, because it fills the palette and finds the light.
 */
using UnityEngine;

public class LightController : MonoBehaviour {
	Light floorLight;
	Color[] colors;

	void Start() {
		floorLight = GameObject.Find("Floor Light").GetComponent<Light>();
		colors = new Color[6];
		colors[0] = Color.white;
		colors[1] = Color.yellow;
		colors[2] = Color.green;
		colors[3] = Color.cyan;
		colors[4] = Color.blue;
		colors[5] = Color.red;
	}

	/// <summary>
	/// The integer part of value picks the pair of palette colours and the fraction blends them:
	/// 2.5 mixes green and cyan half and half. Color.Lerp clamps its t, so values below 0 give
	/// white and values of 5 or more give red.
	/// </summary>
	public void ChangeColor(float value){
		Color newColor = Color.white;
		if(value < 1){
			newColor = Color.Lerp(colors[0], colors[1], value);
		}else if(value < 2){
			newColor = Color.Lerp(colors[1], colors[2], value - 1.0f);
		}else if(value < 3){
			newColor = Color.Lerp(colors[2], colors[3], value - 2.0f);
		}else if(value < 4){
			newColor = Color.Lerp(colors[3], colors[4], value - 3.0f);
		}else{
			newColor = Color.Lerp(colors[4], colors[5], value - 4.0f);
		}
		floorLight.color = newColor;
	}
}
