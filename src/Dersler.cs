/*
 * Drives the lessons screen: activateMenu slides it in, shows its info dialog and registers
 * deactivateMenu as the back action, and deactivateMenu returns to the main menu. The lesson and
 * example lists open through derslerList. When closeDerslerList(true) reports a loaded song, the
 * inner panel slides out and the play button is enabled. setParts splits the loaded song into
 * parts, and play hands Player the index range of the selected part. SceneManager.state and the
 * back-button actions are shared with the other menus, so each open and close updates them.
 */
using UnityEngine;

public class Dersler : MonoBehaviour
{

	public MainMenu mainMenu;
	public TweenPosition menu;
	public TweenPosition InnerTween;

	public UILabel partsLabel, speedLabel;
	public UISlider speed;
	public UISprite openBut;

	/// <summary>
	/// Length of each part, counted in Player.songArray entries; currentPart 0 means the whole
	/// song, and 1 to partsTotal select a single part.
	/// </summary>
	int[] parts;
	int partsTotal;
	int currentPart;
	int startPoint;
	int endPoint;

	public DerslerMenu derslerList;
	public UIButton playBut;

	public GameObject videoBut;
	public GameObject sheetBut;
	
	/// <summary>
	/// Play stays disabled until closeDerslerList(true) enables it after a song has loaded.
	/// </summary>
	void Start(){
		playBut.isEnabled = false;
	}

	public void activateMenu ()
	{
		NGUITools.SetActive (this.gameObject, true);
		menu.PlayForward ();
		InnerTween.PlayReverse ();
		SceneManager.state = States.Dersler;
		// Player calls finishedHandler when playback ends on its own, so the button sprite goes
		// back to "play".
		Player.setFinishedHandler (finishedHandler);
		SceneManager.gav.LogScreen ("Dersler");
		SceneManager.addBackButtonAction (deactivateMenu);
		showInfo ();
	}
	
	public void showInfo(){
		InfoDialog.open (INFO.dersler);
	}
	public void showInfoForced(){
		InfoDialog.open (INFO.dersler,true);
	}

	public void deactivateMenu ()
	{
		menu.PlayReverse ();
		mainMenu.activate ();
		SceneManager.state = States.Playing;

		stopPlaying ();
		playInner(false);


		if (!SceneManager.isPro) {
			AdmobCall.ShowBannerAd ();
			SceneManager.showStartAppAdd();
		}


		// The object is switched off half a second after menu.PlayReverse starts rather than at
		// once, so it is still active while the reverse tween runs.
		Invoke ("disable", 0.5f);

		SceneManager.gav.LogScreen ("Playing");

		SceneManager.removeBackButtonAction (1);
	}

	public void disable ()
	{
		NGUITools.SetActive (this.gameObject, false);
	}

	// DERSLER LIST KODLARI
	
	public void openDerslerList ()
	{
		NGUITools.SetActive (derslerList.gameObject, true);
		derslerList.openAsEserler ();
		menu.PlayReverse ();
		stopPlaying ();
		if (!SceneManager.isPro) {
			AdmobCall.HideBannerAd ();
		}

		SceneManager.addBackButtonAction (closeDerslerList2);
	}

	public void openExamplesList ()
	{
		NGUITools.SetActive (derslerList.gameObject, true);
		derslerList.openAsExamples ();
		menu.PlayReverse ();
		stopPlaying ();
		if (!SceneManager.isPro) {
			AdmobCall.HideBannerAd ();
		}
		
		SceneManager.addBackButtonAction (closeDerslerList2);
	}
	
	public void closeDerslerList2(){
		closeDerslerList (false);
	}
	
	/// <summary>
	/// Closing the list after a song loads (isSongload true) makes the inner panel tween forward
	/// from x 432.5 after a 0.4 s delay, flips openBut and enables play; closing without a song
	/// leaves the panel and button as they were.
	/// </summary>
	public void closeDerslerList (bool isSongload)
	{
		
		derslerList.close ();
		menu.PlayForward ();
		if (isSongload) {
			InnerTween.from = new Vector3(432.5f,0);
			playInner(true,0.4f);
			openBut.transform.localScale = new Vector3 (-1f, 1f, 1f);
			playBut.isEnabled = true;
		} 


		AdmobCall.InitBannerAd ("YOUR_ADMOB_BANNER_ID", AdSize.BANNER, AdPosition.BOTTOM_LEFT);
		SceneManager.showStartAppAdd ();
		// The list is deactivated half a second later, after derslerList.close has started.
		Invoke ("disableDerslerList", 0.5f);
		SceneManager.removeBackButtonAction (2);
	}
	
	public void disableDerslerList ()
	{
		NGUITools.SetActive (derslerList.gameObject, false);
	}
	
	// --DERSLER LIST KODLARI--
	
	
	// Test
	
	public void test ()
	{
		StartCoroutine (FileManage.read ("https://lessons.example/", "notatest.txt", true,SceneManager.isPro,false,(s) => {
			DerslerMenu.inst.onSongLoaded (s);
		}));
		
	}
	
	/// <summary>
	/// Toggles playback; starting works out the entry range of currentPart. Example with parts
	/// {10,20,30} and currentPart 2: the loop gives startPoint 0 at i=0, then 10 at i=1, and leaves
	/// i at 2, so endPoint is 10+parts[1]=30 and Player plays entries 10 to 30. With currentPart 0
	/// the range is 0 to the end of songArray.
	/// </summary>
	public void play ()
	{
		if (Player.isPlaying ()) {
			stopPlaying ();
		} else {
			startPoint = 0;
			endPoint = 0;

			int i = 0;
			for (; i < currentPart; i++) {
				if (i == 0) {
					startPoint = 0;
				} else {
					startPoint += parts [i - 1];
				}
			}

			if (currentPart == 0) {
				endPoint = Player.songArray.Count;
			} else {
				endPoint = startPoint + parts [i - 1];
			}


			Player.start (startPoint, endPoint);
			playBut.normalSprite = "stop";

			SceneManager.gav.LogEvent ("Dersler", "Play", DerslerMenu.songName,currentPart);
			// In the non-pro build the inner panel folds away once playback starts, which also
			// shows the banner again.
			if(!SceneManager.isPro){
				playInner(false);
			}

		}
	}

	void stopPlaying ()
	{
		Player.stop ();
		// The sprite is changed only while play is enabled, so it still shows its initial state
		// before any song has loaded.
		if (playBut.isEnabled) {
			playBut.normalSprite = "play";
		}

		SceneManager.showStartAppAdd ();
	}

	void finishedHandler ()
	{
		playBut.normalSprite = "play";
		SceneManager.showStartAppAdd ();
	}
	
	// --larca parca--
	public void nextPart ()
	{
		// currentPart may reach partsTotal but never go past it; prePart stops at 0, which means
		// the whole song.
		if (currentPart + 1 <= partsTotal) {
			currentPart ++;
			updateParts();
		}
	}
	
	public void prePart ()
	{

		if (currentPart - 1 >= 0) {
			currentPart --;
			updateParts();
		}
	}
	// --larca parca--

	public void changeSpeed ()
	{
		// The slider value (0 to 1) maps linearly onto 2.5 down to 0.5. The label shows the
		// reciprocal, truncated to two decimals: value 0 gives speed 2.5 and "0.4x", value 0.75
		// gives 1.0 and "1x", value 1 gives 0.5 and "2x".
		Player.speed = 2 - (speed.value * 2) + 0.5f;

		int a = (int)((1 / Player.speed) * 100);
		speedLabel.text = (a / 100f) + "x";
	}

	public void showSheet ()
	{
		NativeImageView.openImage (Item.imageUrl + DerslerMenu.selectedSongId + ".jpg", DerslerMenu.songName);
	}

	public void showVideo ()
	{
		Debug.Log ("showing video:" + DerslerMenu.selectedVideoUrl);
		NativeCalls.openYoutube (DerslerMenu.selectedVideoUrl);
	}

	public void setParts (int[] p)
	{
		// Selection resets to part 0, the whole song, whenever a new part list arrives.
		parts = p;
		partsTotal = p.Length;
		currentPart = 0;

		updateParts ();
	}
	
	void updateParts ()
	{
		partsLabel.text = currentPart + "/" + partsTotal;
	}

	public void open ()
	{
		// Toggles the inner panel: it folds back if it was last played forward and slides out
		// otherwise.
		if (InnerTween.direction == AnimationOrTween.Direction.Forward) {
			playInner (false);
		} else {
			playInner();
		}

	}

	void playInner(){
		playInner (true, 0);
	}
	void playInner(bool forward){
		playInner (forward, 0);
	}
	/// <summary>
	/// Forward slides the panel out, mirrors openBut horizontally and hides the banner in the
	/// non-pro build; reverse undoes all three. The delay is written on every call, so it never
	/// carries over from a previous one.
	/// </summary>
	void playInner(bool forward,float delay){
		InnerTween.delay = delay;
		if (!forward) {
			InnerTween.PlayReverse ();
			openBut.transform.localScale = new Vector3 (1f, 1f, 1f);
			if(!SceneManager.isPro){
				AdmobCall.ShowBannerAd ();
			}
		} else {
			InnerTween.PlayForward ();
			openBut.transform.localScale = new Vector3 (-1f, 1f, 1f);
			if(!SceneManager.isPro){
				AdmobCall.HideBannerAd();
			}
		}
	}

	public void togleInner ()
	{

	}
	

	// ##back
	public void back ()
	{
		deactivateMenu ();
	}

}
