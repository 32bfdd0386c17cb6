/*
 * Main in-game menu: a group of buttons under "Container" that fan out from the container origin
 * and fold back. toggle, showButtons and hideButtons switch SceneManager.state between Menu and
 * Playing. While the buttons are shown, a click anywhere that misses them folds them. The
 * activate* methods fold this menu and hand over to the lessons, settings or recording screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

	/// <summary>
	/// Set in Start, so other scripts can reach it only after this object has started.
	/// </summary>
	public static MainMenu instance;

	public TweenPosition innerTween;
	public Menu1 menuWindow;
	public Dersler derslerMenu;
	public RecordMenu recordMenu;
	bool isButtonsShown;
	
	void Start ()
	{
		instance = this;
		
		// Each child tween ends at the position the child has in the scene and starts at the
		// container origin, so the buttons begin collapsed and showButtons fans them out.
		foreach (Transform child in transform.FindChild("Container")) {
			TweenPosition tp = child.GetComponent<TweenPosition> ();
			if (tp != null) {
				tp.to=tp.transform.localPosition;
				tp.from=Vector3.zero;
				tp.ResetToBeginning ();
			}
		}
	}

	void Update ()
	{

		// Ignored while an info dialog is up. Otherwise a press that hits no collider whose name
		// contains "Menu" folds the buttons.
		if (SceneManager.state != States.Info && isButtonsShown) {
			if (Input.GetMouseButtonDown(0)) {

				
				Ray ray = SceneManager.instance.NGUICam.ScreenPointToRay (Input.mousePosition);
				bool touchedMenuBut =false;
				
				RaycastHit[] raycastHits;
				raycastHits =  Physics.RaycastAll(ray,Mathf.Infinity);
				foreach (RaycastHit raycasthit in raycastHits) {
					if(raycasthit.collider.name.Contains("Menu")){
						touchedMenuBut=true;
						break;
					}
				}

				if(!touchedMenuBut){
					hideButtons ();
				}
			}
		}

	}

	public void activate ()
	{
		
		this.gameObject.SetActive (true);
		innerTween.PlayForward ();
	}

	public void deactivate ()
	{
		hideButtons ();

		innerTween.PlayReverse ();
	}

	public void toggle ()
	{
		if (isButtonsShown) {
			hideButtons ();
		} else {
			showButtons ();
		}

	}

	public void showButtons ()
	{
		SceneManager.state = States.Menu;
		isButtonsShown = true;
		foreach (Transform child in transform.FindChild("Container")) {
			TweenPosition tp = child.GetComponent<TweenPosition> ();
			if (tp != null) {
				tp.PlayForward ();
			}
		}
	}

	public void hideButtons ()
	{
		SceneManager.state = States.Playing;
		isButtonsShown = false;
		foreach (Transform child in transform.FindChild("Container")) {
			TweenPosition tp = child.GetComponent<TweenPosition> ();
			if (tp != null) {
				tp.PlayReverse ();
			}
		}
	}

	public void activateDersler ()
	{
		deactivate ();
		derslerMenu.activateMenu ();
	}
	public void activateMenuWindow ()
	{
		deactivate ();
		menuWindow.activateMenu ();
	}

	public void activateRecordMenu ()
	{
		// On devices without recording support, a localized message is shown and logged instead of
		// opening the record screen.
		if (Everyplay.IsRecordingSupported ()) {
			deactivate ();
			recordMenu.activateMenu ();
		} else {
			MessageDialog.create (string.Empty, Localization.Get ("norecord"), Localization.Get ("ok"));
			SceneManager.gav.LogEvent ("Warning", "Recording", "NoSuppor", 0L);
		}

	}

	public void openInfo ()
	{
		InfoDialog.open(INFO.menu,true);
	}
}
