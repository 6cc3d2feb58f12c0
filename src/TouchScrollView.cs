/*
 * Wraps a GUI scroll view whose content is drawn by the caller's delegate between BeginScrollView
 * and EndScrollView. The scroll position is kept in a field, so it carries over between
 * RunScrollList calls. While SetMoving(true) is in effect, the content is drawn with controls
 * disabled and the color alpha raised to 2.
 */
using UnityEngine;

/*
 *Used to handle a scroll view that is touch based 
 * you pass a function to the constructor, and in the 
 * run gui it will call the function
 * good for iterating databases
 * */
public class TouchScrollView {

	private bool moving;
	private Rect scrollWindow;
	private Vector2 scrollPosition;
	private Rect scrollView;
	private MyFunction function;

	public delegate void MyFunction();

	//constructor for object, instantiates rect's used to define window dimensions and view port and sets the function
	public TouchScrollView(Rect scrollWindow,Vector2 scrollPosition, Rect scrollView, MyFunction function){
		this.scrollWindow=scrollWindow;
		this.scrollPosition=scrollPosition;
		this.scrollView=scrollView;
		this.function=function;
	}
	
	//run this in the onGUI function to start the list
	public void RunScrollList(){
		if(moving){
			GUI.enabled=false;
			GUI.color=new Color(1f,1f,1f,2f);
		}
		scrollPosition=GUI.BeginScrollView(scrollWindow, scrollPosition, scrollView);
		function.Invoke();
		GUI.EndScrollView();
		// Restores enabled and plain white, not whatever values were set before the call.
		if(moving){
			GUI.enabled=true;
			GUI.color=new Color(1f,1f,1f,1f);
		}
	}

	public void SetMoving(bool b){
		moving=b;
	}

}
