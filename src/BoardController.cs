/*
 * MonoBehaviour whose Start, Update and RunGUI methods are all empty.
 */
using UnityEngine;

public class BoardController : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
		
	}

	public void RunGUI() {
	}
	
	
}
