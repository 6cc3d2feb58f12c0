/*
 * Base class with empty virtual RunGUI and RunWindow hooks.
 */
using UnityEngine;

/*
 * A base class I was playing around with
 * */
public class PopUp {

	public virtual void RunGUI(){

	}

	public virtual void RunWindow(int windowID){
	}
}
