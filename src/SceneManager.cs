/*
 * Sets up the scene and holds global state. It builds matrices between the 800×480 design size and
 * the real screen, and publishes statics (instance, gav, dialogs, the Sap found on "Ud") used by
 * other classes. The static state enum is what Sap's Update switches on. startPlay and gotoStart
 * move between the start menu and play, fading music and calling Sap. Escape runs the most
 * recently pushed back action; with none pushed, the app quits, giving StartApp a chance first
 * when not pro.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Prime31.GoKitLite;
using StartApp;

using ArabicSupport;



public class SceneManager : MonoBehaviour,StartApp.StartAppWrapper.AdEventListener {
	
	private string admobBannerId;
	/// <summary>
	/// Static and false here; it gates ads, the discount check and saving in Sap.endAcording.
	/// </summary>
	public static bool isPro = false;
	
	/// <summary>
	/// Multiplies design units up to screen pixels. unscaleMatrix does the reverse; for example,
	/// 1600×960 gives scale 2 and 0.5.
	/// </summary>
	public static Matrix4x4 scaleMatrix;
	public static Matrix4x4 unscaleMatrix;
	private Vector3 scale = new Vector3();
	
	public static float originalWidth = 800f;
	public static float originalHeight = 480f;
	
	public Camera NGUICam;
	private static Sap udSap;
	public static SceneManager instance;

	public GameObject proAd;
	public GameObject messageDialog;
	public InfoDialog infoDialog;
	public GameObject startMenu;
	public MainMenu mainMenu;
	private int sceneMusicTween;
	private ResourceRequest req;
	
	public static States state = States.WaitingStart;
	
	/// <summary>
	/// The index plus 1 becomes each name's id in dicMakam; id 0 is kept for the all entry.
	/// </summary>
	private string[] makamlar = {"Muhayyer Kürdi",
		"Kürdili Hicazkar",
		"Nihavend",
		"Hüzzam",
		"Segah",
		"Hicazkar",
		"Muhayyer",
		"Hicaz",
		"Rast",
		"Uşşak",
		"Hüseyni",
		"Acem Kürdi",
		"Bayati",
		"Kürdi",
		"Karciğar",
		"Acem Aşiran",
		"Buselik",
		"Sultani Yegah",
		"Nikriz",
		"Saba"};
	
	private Dictionary<string,int> dicMakam = new Dictionary<string, int>();
	public UIToggle musicTogleBut;
	public GoogleAnalyticsV3 googleAnalytics;
	public static GoogleAnalyticsV3 gav;

	public MakamListPopup makamLP;
		

	/// <summary>
	/// Used as a stack: addBackButtonAction pushes, and Escape runs the last one pushed.
	/// </summary>
	static List<Action> backButtonActionList = new List<Action>();
	public static float adShowedTime = 0f;
	/// <summary>
	/// Minimum seconds between ads in showStartAppAdd. It grows by 120 after each show: 180, 300,
	/// 420…
	/// </summary>
	private static float adRateTime = 60f*3f;



	void Awake(){
		// -1 is SleepTimeout.NeverSleep, so the screen stays on.
		Screen.sleepTimeout = -1;
		// Stored 1 means music on, while a toggle value of true means music off.
		musicTogleBut.value = PlayerPrefs.GetInt("musicIsOn",1)==1?false:true;
	}

	// Use this for initialization
	void Start () {
		gav = googleAnalytics;
		gav.LogScreen("Main");
		instance = this;
		
		MessageDialog.prefab = messageDialog;
		InfoDialog.dialog = infoDialog;

		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1f;
		
		
		scaleMatrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,scale);
		
		
		scale.x = originalWidth/Screen.width;
		scale.y = originalHeight/Screen.height;
		scale.z = 1f;
		
		unscaleMatrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,scale);
		
		

		// Requires a scene object named "Ud" with a Sap component.
		udSap = GameObject.Find("Ud").GetComponent<Sap>();
		
		
		createMakamGrid();
		MakamListPopup.ins = makamLP;

		if(isPro){
			NGUITools.SetActive(proAd,false);
		}
		else{
			checkDiscount();
			StartApp.StartAppWrapper.loadAd(this);
			AdmobCall.AddTestDevice("YOUR_TEST_DEVICE_ID");
			string uid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
			AdSize size = AdSize.BANNER;
			// Screens wider than 5 inches (pixels/dpi) get the wide banner.
			if(Screen.width/Screen.dpi>5f){
				size = AdSize.WIDE;
			}
			AdmobCall.InitBannerAd(uid,size,AdPosition.BOTTOM_LEFT);
			Invoke("showBannerAd",3f);
			
		}
	}
	void showBannerAd(){
		AdmobCall.ShowBannerAd();
	}
	public void checkDiscount(){
		StartCoroutine(FileManage.read("https://files.example/udpro/","discount.txt", true,false,false, s=>onCheckDiscount(s)));
	}
	
	/// <summary>
	/// Text containing "error" counts as a failed fetch. Otherwise the integer selects: 0 hides the
	/// badge, 100 shows the free label, and any other value shows it as a percent.
	/// </summary>
	void onCheckDiscount(string data){
		Debug.Log(data);
		if(data.Contains("error")){
			Debug.Log("Error:Discount Check");
			return;
		}
		int discRate = int.Parse(data);
		GameObject disc = proAd.transform.FindChild("Discount").gameObject;
		if(discRate==0){
			NGUITools.SetActive(disc,false);
		}
		else if(discRate==100){
			NGUITools.SetActive((disc.transform.FindChild("Label1")).gameObject,false);
			NGUITools.SetActive((disc.transform.FindChild("RedIcon")).gameObject,true);
			(disc.transform.FindChild("RedIcon").FindChild("Label2")).gameObject.GetComponent<UILabel>().text = Localization.Get("free");
			(disc.transform.FindChild("RedIcon")).GetComponent<TweenScale>().duration = 0.4f;
		}
		else{
			NGUITools.SetActive((disc.transform.FindChild("Label1")).gameObject,true);
			NGUITools.SetActive((disc.transform.FindChild("RedIcon")).gameObject,true);
			(disc.transform.FindChild("RedIcon").FindChild("Label2")).gameObject.GetComponent<UILabel>().text = discRate+"%";
		}
	}	
	
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(backButtonActionList.Count>0){
				backButtonActionList[backButtonActionList.Count-1].Invoke();
			}
			else{
				if(!isPro){
					if(!StartAppWrapper.onBackPressed(gameObject.name)){
						Application.Quit();
					}

					
				}
				else{
					Application.Quit();
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Each push should be matched by removeBackButtonAction, which pops the most recent entry.
	/// </summary>
	public static void addBackButtonAction(Action act){
		backButtonActionList.Add(act);
	}
	public static void removeBackButtonAction(int id){
		backButtonActionList.RemoveAt(backButtonActionList.Count-1);
		
	}
	
	

	public void startPlay(){
		// loadPrefs must come first so gotoPlayPos uses the saved pDistance and ZeroPos.
		udSap.loadPrefs();
		udSap.gotoPlayPos(true);
		
		state = States.GoingToPlay;
		
		startMenu.GetComponent<TweenPosition>().PlayForward();
		startMenu.GetComponent<TweenAlpha>().PlayForward();
		// Fades only if music is on and no fade is running. The fade and stop are skipped if the
		// user has returned to the start screen meanwhile.
		if(musicTogleBut.value==false&&!GoKitLite.instance.isTweenActive(sceneMusicTween)){
			GoKitLite.Tween to = GoKitLite.instance.customAction(transform,3.5f,(trans,t)=>{
				if(state!=States.WaitingStart&&state!=States.GoingToStart){
					audio.volume = 1f-t;
				}
			},0,GoKitLiteEasing.Linear.EaseNone);
			sceneMusicTween = to.getId();

			to.setCompletionHandler((t)=>{
				if(state!=States.WaitingStart&&state!=States.GoingToStart){
					audio.Stop();
				}
			});
		}
		gav.LogScreen("Playing");
		if(!isPro){
			AdmobCall.ShowBannerAd();
		}
		// Escape during play goes back to the start screen; gotoStart pops this entry.
		addBackButtonAction(gotoStart);
	}
	
	public void toggleMusic(){
		PlayerPrefs.SetInt("musicIsOn",musicTogleBut.value==true?0:1);
		
		// A true value means off: fade out over 1 s, then stop. Off→on cancels any fade and plays
		// at full volume.
		if(musicTogleBut.value==true){
			sceneMusicTween = GoKitLite.instance.customAction(transform,1f,(trans,t)=>{
				audio.volume = 1f-t;
			},0,GoKitLiteEasing.Linear.EaseNone).setCompletionHandler((t)=>{
				audio.Stop();
			}).getId();
		}
		else{
			GoKitLite.instance.stopTween(sceneMusicTween,false);
			audio.volume = 1f;
			audio.Play();			
		}
	}
	
	public void gotoStart(){
		NGUITools.SetActive(startMenu,true);
		if(musicTogleBut.value==false){
			audio.volume = 1f;
			audio.Play();			
		}
		
		// Reverses the tweens that startPlay played forward.
		startMenu.GetComponent<TweenPosition>().PlayReverse();
		startMenu.GetComponent<TweenAlpha>().PlayReverse();
		udSap.gotoStartPos();
		
		mainMenu.deactivate();
		
		state = States.GoingToStart;

		gav.LogScreen("Main");
		removeBackButtonAction(7);
	}
	
	public void createMakamGrid(){
		// Ids follow the original array order. Display order comes from sort, reverse, append the
		// all entry, reverse again, which puts all first, then names ascending.
		for(int i=1;i<=makamlar.Length;i++){
			dicMakam.Add(makamlar[i-1],i);
			
		}
		List<string> list = new List<string>(makamlar);
		list.Sort();
		list.Reverse();
		string allS = Localization.Get("hepsi");
		if(Localization.language.Equals("Arabic")){
			allS = ArabicFixer.Fix(allS);
		}
		list.Add(allS);
		list.Reverse();
		
		for(int i=0;i<list.Count;i++){
			if(i==0){
				makamLP.addItem(0,list[i]);
			}
			else{
				makamLP.addItem(dicMakam[list[i]],list[i]);
			}
		}
		makamLP.reposition();	
		makamLP.scrollView.ResetPosition();
		NGUITools.SetActive(makamLP.gameObject,false);
	}
	
	public void openProInfo(){
		InfoDialog.open(INFO.proinfo,true);

	}

	public void changeLang(){
		string[] languages = Localization.knownLanguages;
		int curLangIndex=0;
		for(;curLangIndex<languages.Length;curLangIndex++) {
			if(languages[curLangIndex].Equals(Localization.language)){
				break;
			}
		}
		// Wraps to the first language after the last. If the current language is not found, the
		// index equals Length, so the next index is 1 % Length.
		int nextLangIndex = (curLangIndex+1)%languages.Length;
		
		Localization.language = languages[nextLangIndex];

		string allS = Localization.Get("hepsi");
		if(Localization.language.Equals("Arabic")){
			allS = ArabicFixer.Fix(allS);
		}
		makamLP.getItem(0).setLabel(allS);

	}

	public void onReceiveAd(){
		StartApp.StartAppWrapper.showAd();
		StartApp.StartAppWrapper.loadAd();

	}
	public void onFailedToReceiveAd(){
	}
	public static void showStartAppAdd(){
		// Shows an ad only when not pro and when more than adRateTime has passed since the last
		// one.
		if(!isPro&&Time.time-adShowedTime>adRateTime){
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
			adRateTime+=120f;
			adShowedTime = Time.time;
		}
	}
}
