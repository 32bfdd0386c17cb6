/*
 * OnClick switches on the GameObject's name; its only case, "startButton", takes no action.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31.GoKitLite;
using Prime31;

public class ButtonEvent : MonoBehaviour 
{
	static Dictionary<string, int> bv;
	
    public void OnClick() 
	{
		switch(gameObject.name) {
			case "startButton":
				break;
		}
	}
}
