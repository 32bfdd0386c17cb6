/*
 * Settings menu with a top level and sub-menus for tuning, transposition, note and bostel
 * position, plus a makam picker. Each sub-menu opener slides in innerMenu and its own panel, sets
 * level to 1 and registers back. back either finishes the current sub-menu and returns to the top
 * level, or at the top level closes the whole menu and returns to the main menu.
 * SceneManager.state records which adjustment is active, and back reads it.
 */
using UnityEngine;

public class Menu1 : MonoBehaviour
{
	public MainMenu mainMenu;
	public TweenPosition menu,innerMenu,notaDifMenu,bostelMenu,acordMenu;
	TweenPosition currentSubMenu;

	public TweenPosition transpozeMenu;
	public UILabel transpozeLabel;

	public static int selectedMakam;


  
	
	/// <summary>
	/// -1 while closed, 0 at the top level, 1 inside a sub-menu.
	/// </summary>
	int level = -1;

	public static Menu1 ins = null;

	void Start ()
	{
		ins = this;
	}

	// ##back##
	
	public void activateMenu ()
	{
		NGUITools.SetActive (this.gameObject, true);
		menu.PlayForward ();
		SceneManager.state = States.Menu;
		level = 0;
		if (!SceneManager.isPro) {
			AdmobCall.HideBannerAd();
		}

		SceneManager.addBackButtonAction (deactivateMenu);
	}
	
	public void deactivateMenu ()
	{
		menu.PlayReverse ();
		mainMenu.activate ();
		SceneManager.state = States.Playing;
		level = -1;
		Invoke ("disable", 0.5f);

		if (!SceneManager.isPro) {
			AdmobCall.ShowBannerAd();
		}
		
		SceneManager.removeBackButtonAction (9);
	}
	
	public void disable ()
	{
		NGUITools.SetActive (this.gameObject, false);
	}


	public void goAcord ()
	{
		Sap.instance.gotoAcordPos ();
		
		Sap.instance.transform.FindChild ("Burgular").gameObject.SetActive (true);
		
		InfoDialog.open(INFO.acord);

		acordMenu.PlayForward ();
		innerMenu.PlayForward ();
		currentSubMenu = acordMenu;
		level = 1;

		SceneManager.addBackButtonAction (back);
	}

	// Makam sec ekleme icin

	public void makam(){
		
		MakamListPopup.ins.select (selectedMakam);
		MakamListPopup.ins.open (onChangeMakam);
		
	}

	void onChangeMakam(int index){
		// A negative index is ignored and the popup is left as it is.
		if(index < 0){
			
			return;
		}

		Menu1.selectedMakam = index;
		MakamItem item = MakamListPopup.ins.getItem (index);
		Sap.instance.changeMakam (item.value);
		MakamListPopup.ins.close ();
	}

	// Transpoze MENU


	
	public void transpoz ()
	{
		transpozeLabel.text = Note.playingNoteValue.ToString ();
		transpozeMenu.PlayForward ();
		innerMenu.PlayForward ();
		currentSubMenu = transpozeMenu;
		level = 1;

		SceneManager.state= States.Transpoze;
		SceneManager.addBackButtonAction (back);
	}

	public void positiveTranspoze ()
	{
		// Each step changes the shared transposition value and asks every child of Sap to run
		// updatePosition, if it has one.
		Note.playingNoteValue++;
		transpozeLabel.text = Note.playingNoteValue.ToString ();
		Sap.instance.gameObject.BroadcastMessage ("updatePosition", SendMessageOptions.DontRequireReceiver);
	
	}

	public void negativeTranspose ()
	{
		Note.playingNoteValue--;
		transpozeLabel.text = Note.playingNoteValue.ToString ();
		Sap.instance.gameObject.BroadcastMessage ("updatePosition", SendMessageOptions.DontRequireReceiver);
	}

	// --Transpoze MENU--




	public void changePosition ()
	{
		SceneManager.state = States.Adjusting;
		InfoDialog.open(INFO.position);
		
		innerMenu.PlayForward ();
		level = 1;
		

		SceneManager.addBackButtonAction (back);
	}



	public void changeNotePos ()
	{
		notaDifMenu.PlayForward ();
		innerMenu.PlayForward ();
		currentSubMenu = notaDifMenu;
		level = 1;

		SceneManager.addBackButtonAction (back);
	}
	
	public void changeBostelPos ()
	{
		bostelMenu.PlayForward ();
		innerMenu.PlayForward ();
		currentSubMenu = bostelMenu;
		level = 1;
		
		SceneManager.addBackButtonAction (back);
	}

	/// <summary>
	/// At level 1, back first finishes the adjustment named by SceneManager.state, then returns to
	/// the Menu state and folds innerMenu and any open sub-menu. At level 0 it closes the whole
	/// menu.
	/// </summary>
	public void back ()
	{
		if (level == 1) {
			SceneManager.removeBackButtonAction(10);
			if(SceneManager.state == States.Adjusting){
				Sap.instance.endAdjustPosition ();
				Sap.instance.gotoPlayPos(false);
			}else if(SceneManager.state == States.Acording){
				
				Sap.instance.endAcording();

			}else if(SceneManager.state == States.Transpoze){
				//if transtpozing add to prefs
				if(SceneManager.isPro){
					PlayerPrefs.SetInt("transpoze",Note.playingNoteValue);
					SceneManager.gav.LogEvent("Settings","Set","Transpose",Note.playingNoteValue);
				}else{
					MessageDialog.create(string.Empty,Localization.Get("onlypro"));
					Note.playingNoteValue = 0;
					Sap.instance.gameObject.BroadcastMessage ("updatePosition", SendMessageOptions.DontRequireReceiver);
				}
			}

			SceneManager.state = States.Menu;

			innerMenu.PlayReverse ();
			// Cleared after reversing so a later back with no sub-menu, such as after
			// changePosition, does not reverse it again.
			if (currentSubMenu != null) {
				currentSubMenu.PlayReverse ();currentSubMenu=null;
				

			}
			
			level = 0;

		} else if (level == 0) {
			deactivateMenu ();
		}
	}
}
