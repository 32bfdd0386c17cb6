/*
 * Modal help dialog, one panel per INFO value. The static open calls route through the single
 * dialog instance, which must be set before use. openDialog shows the matching panel unless the
 * user has already chosen "don't show again" for it, switches SceneManager.state to Info and
 * registers close as the back action. close stores that choice, shrinks the sprite and then calls
 * disable, which hides everything, restores the earlier state and dispatches DISMISSED.
 */
using UnityEngine;

public class InfoDialog : EventDispatcher {

	public static InfoDialog dialog;
	
	public GameObject mainInfo;
	public GameObject derslerInfo;
	public GameObject proInfo;
	public GameObject positionInfo;
	public GameObject acordInfo;
	GameObject infoContainer;
	public UIToggle  again;
	string infostr;
	/// <summary>
	/// State that was active before the dialog opened; disable restores it.
	/// </summary>
	States preState;

	// dispatch events

	public static string DISMISSED = "dismissed";



	public static InfoDialog open (INFO info)
	{
		return open(info,false);
	}

	public static InfoDialog open (INFO info,bool force)
	{
		dialog.openDialog (info,force);
		return dialog;
	}

	public void openDialog(INFO info,bool force){
		switch (info) {
		case INFO.menu:
			infostr="infomenu";
			infoContainer=mainInfo;
			break;
		case INFO.dersler:
			infostr="infodersler";
			infoContainer=derslerInfo;
			break;
		case INFO.proinfo:
			infostr="infopro";
			infoContainer=proInfo;
			break;
		case INFO.position:
			infostr="infopos";
			infoContainer=positionInfo;
			break;
		case INFO.acord:
			infostr="infoacord";
			infoContainer=acordInfo;
			break;
		}

		// A PlayerPrefs value of 1 under the panel's key means it was dismissed for good; force
		// shows it anyway.
		if(force || PlayerPrefs.GetInt (infostr, 0)==0) {
			NGUITools.SetActive (this.gameObject, true);
			NGUITools.SetActive (infoContainer, true);
		} else {
			// When the panel is skipped, the state, the back action and the animation are all left
			// untouched.
			return;
		}

		preState = SceneManager.state;
		SceneManager.state = States.Info;


		// Forced dialogs hide the "don't show again" toggle. Normal ones show it unchecked, so a
		// stale value never carries over.
		if(force){

			NGUITools.SetActive (again.gameObject, false);
		}else{
			NGUITools.SetActive (again.gameObject, true);
			again.value=false;
		}
		
		transform.FindChild ("Sprite").GetComponent<TweenScale> ().ResetToBeginning ();
		transform.FindChild ("Sprite").GetComponent<TweenScale> ().PlayForward ();
		
		SceneManager.addBackButtonAction(close);
	}

	public void close(){

		
		// Only a checked toggle writes the key, so the panel stops showing on later non-forced
		// opens.
		if (again.value) {
			
			PlayerPrefs.SetInt (infostr, 1);
			PlayerPrefs.Save ();
		}
		
		Transform t = transform.FindChild ("Sprite");

		// Shrinks the sprite to half scale over 0.25 s with a back ease, then disable hides the
		// dialog.
		Prime31.GoKitLite.GoKitLite.instance
			.scaleTo (t, 0.25f, Vector3.one * 0.5f, 0.0f, Prime31.GoKitLite.GoKitLiteEasing.Back.EaseIn, false)
			.setCompletionHandler ((transform) => {
			disable ();
			});

		SceneManager.removeBackButtonAction (20);
	}
	
	public void disable ()
	{

		
		NGUITools.SetActive (this.gameObject, false);
		NGUITools.SetActive (infoContainer, false);
		
		SceneManager.state = preState;

		dispatchEvent (DISMISSED);
	}

	public void visitTSMSevenler ()
	{

		Application.OpenURL ("http://musikisevenler.com/");
		SceneManager.gav.LogEvent ("Info", "Visit", "musikisevenler.com", 0L);
	
	}
	
	public void downloadPro ()
	{
		NativeCalls.openMarketApp (Social.proId);
	}

}
