/*
 * Runs the EventDelegate assigned in the inspector whenever the object is clicked.
 */
using UnityEngine;

public class myButton : MonoBehaviour {

	public EventDelegate action;
	
	void OnClick(){
		action.Execute ();
	}
}
