/*
 * Builds the objects that the game scripts expect, with their names and hierarchy, so Commands can
 * find and press them by name. Obj makes each object under a parent at a local position and sets
 * its active flag. Button adds a collider and a UIButton whose onClick calls a named method on a
 * script, and Buttons, Slider, ListItem and DialogSprite are built from these. Build first makes
 * the cameras and the oud, then each menu, filling in the scripts' public fields and the links
 * between them. It ends with Start, which loads the engine and runs one frame; BuildAdmob does the
 * same for a single script.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scene as Unity would load it: the objects, their names and children, and the
/// inspector values and button targets that the scripts are handed. The UI hangs under "UI Root",
/// seen by its own camera; the oud is seen by "Main Camera".
/// </summary>
public static class Scene
{
	public static void Build ()
	{
		new GameObject ("Main Camera").AddComponent<Camera> ();
		GameObject uiRoot = new GameObject ("UI Root");
		// Every UI object's world position is its position under Panel shifted by x 1000 plus
		// Panel's own z of 10.
		uiRoot.transform.position = new Vector3 (1000, 0, 0);
		// The UI camera is a child of UI Root, so Commands.Show finds it for any object in the UI
		// tree; objects in other trees fall back to Camera.main.
		Camera uiCamera = Obj ("UICamera", uiRoot).AddComponent<Camera> ();
		GameObject ui = Obj ("Panel", uiRoot, 0, 0, 10);

		// The oud
		GameObject startPos = new GameObject ("StartPos");
		startPos.transform.position = new Vector3 (0, -3, 10);
		GameObject ud = new GameObject ("Ud");
		Sap sap = ud.AddComponent<Sap> ();
		StringVibration vibration = ud.AddComponent<StringVibration> ();
		ud.AddComponent<Player> ();
		for (int i = 0; i < 6; i++) {
			ud.AddComponent<AudioSource> ();
		}
		sap.startPos = startPos.transform;
		sap.renkler = new Renkler { pestiz = new Color (1f, 0.2f, 0.2f), yeden = new Color (0.2f, 0.6f, 1f), karar = new Color (0.2f, 0.8f, 0.2f),
			ara = new Color (1f, 0.8f, 0.2f), guclu = new Color (0.8f, 0.2f, 0.8f), cesni = new Color (1f, 0.5f, 0f) };
		// String i lies on Note's strPos[5 - i]; its collider, AudioSource and tuning offset are i too.
		float[] strPos = { -6.72f, -5.574f, -4.28f, -3f, -1.851f, -0.6f };
		GameObject teller = Obj ("Teller", ud);
		for (int i = 0; i < 6; i++) {
			BoxCollider c = teller.AddComponent<BoxCollider> ();
			// All six colliders sit on the one Teller object, in the order they are added:
			// collider 0 is centred at y -0.6 and collider 5 at y -6.72.
			c.center = new Vector3 (20, strPos [5 - i], 0);
			// Each collider is 44 wide around x 20, spanning -2 to 42, and 1.1 high; the smallest
			// gap between string positions is 1.146, so neighbouring colliders never overlap.
			c.size = new Vector3 (44, 1.1f, 1);
			vibration.udStrings [i] = Obj ("String" + i, ud, 20, strPos [5 - i]).transform;
		}
		sap.telColliderCont = teller;
		sap.bosTelLine = Obj ("BosTel", ud).transform;
		// The note container starts inactive.
		sap.notaContainer = Obj ("Notalar", ud, 0, 0, 0, false);

		// The note template is built at the scene's top level, given seven sprites named
		// accidental0 to accidental6, and then passed to Engine.MakeAsset; the result becomes
		// Sap's notePos.
		GameObject note = new GameObject ("Note");
		note.AddComponent<SpriteRenderer> ();
		Note noteScript = note.AddComponent<Note> ();
		noteScript.header = Obj ("Header", note).AddComponent<TextMesh> ();
		noteScript.spriteHeader = Obj ("SpriteHeader", note).AddComponent<SpriteRenderer> ();
		noteScript.sprites = new Sprite[7];
		for (int i = 0; i < 7; i++) {
			noteScript.sprites [i] = new Sprite { name = "accidental" + i };
		}
		sap.notePos = Engine.MakeAsset (note);

		// The menus
		GameObject sceneManagerObject = new GameObject ("SceneManager");
		sceneManagerObject.AddComponent<AudioSource> ();
		SceneManager sceneManager = sceneManagerObject.AddComponent<SceneManager> ();
		// The GoogleAnalyticsV3 component goes on the same object as SceneManager.
		sceneManager.googleAnalytics = sceneManagerObject.AddComponent<GoogleAnalyticsV3> ();
		sceneManager.NGUICam = uiCamera;

		GameObject startMenu = Obj ("StartMenu", ui);
		sceneManager.startMenu = startMenu;
		startMenu.AddComponent<TweenPosition> ().to = new Vector3 (0, -20, 0);
		startMenu.AddComponent<TweenAlpha> ().to = 0f;
		// The start button gets both a UIButton calling startPlay and a ButtonEvent on the same
		// object.
		Button ("startButton", startMenu, sceneManager, "startPlay").gameObject.AddComponent<ButtonEvent> ();
		sceneManager.musicTogleBut = Obj ("MusicToggle", startMenu).AddComponent<UIToggle> ();
		sceneManager.musicTogleBut.onChange.Add (new EventDelegate (sceneManager, "toggleMusic"));
		Button ("Language", startMenu, sceneManager, "changeLang");
		// LanguageFlag is made with Obj, not Button, so it gets no collider; its click goes
		// through myButton's action to changeLang.
		Obj ("LanguageFlag", startMenu).AddComponent<myButton> ().action = new EventDelegate (sceneManager, "changeLang");
		GameObject languages = Obj ("LanguagePopup", startMenu);
		languages.AddComponent<UIPopupList> ();
		languages.AddComponent<LanguageSelection> ();

		GameObject proAd = Button ("ProAd", startMenu, sceneManager, "openProInfo").gameObject;
		sceneManager.proAd = proAd;
		GameObject discount = Obj ("Discount", proAd);
		// Label1 and RedIcon are created inactive under Discount, and Label2 is created under
		// RedIcon.
		Obj ("Label1", discount, 0, 0, 0, false).AddComponent<UILabel> ();
		GameObject redIcon = Obj ("RedIcon", discount, 0, 0, 0, false);
		redIcon.AddComponent<TweenScale> ();
		Obj ("Label2", redIcon).AddComponent<UILabel> ();

		GameObject games = Obj ("GamesList", startMenu);
		games.AddComponent<UISprite> ();
		GamesReklam reklam = games.AddComponent<GamesReklam> ();
		reklam.grid = Obj ("Grid", games).AddComponent<UIGrid> ();
		GameObject gamesItem = new GameObject ("GamesItem");
		gamesItem.AddComponent<UITexture> ();
		// The list entry template's TweenScale starts disabled.
		gamesItem.AddComponent<TweenScale> ().enabled = false;
		gamesItem.AddComponent<GamesItem> ();
		reklam.gamesItem = Engine.MakeAsset (gamesItem);

		Social social = Obj ("Social", startMenu).AddComponent<Social> ();
		// Each row is a button name and the method it calls on the target; Buttons makes one
		// button per row, all at their parent's origin.
		string[,] socialButtons = { {"FacebookShare", "fbShare"}, {"Tweet", "tweet"}, {"Share", "share"}, {"Rate", "rate"},
			{"FacebookPage", "fbpage"}, {"OtherApps", "other"}, {"TutorialVideo", "openTutVideo"} };
		Buttons (social.gameObject, social, socialButtons);

		// The main menu's buttons fan out of the container; their colliders are named with "Menu".
		GameObject mainMenuObject = Obj ("MainMenu", ui, 0, 0, 0, false);
		MainMenu mainMenu = mainMenuObject.AddComponent<MainMenu> ();
		sceneManager.mainMenu = mainMenu;
		mainMenu.innerTween = Obj ("Inner", mainMenuObject).AddComponent<TweenPosition> ();
		Button ("MenuButton", mainMenuObject, mainMenu, "toggle", -8, 4);
		GameObject container = Obj ("Container", mainMenuObject);
		string[,] menuButtons = { {"MenuDersler", "activateDersler"}, {"MenuSettings", "activateMenuWindow"}, {"MenuRecord", "activateRecordMenu"}, {"MenuInfo", "openInfo"} };
		for (int i = 0; i < menuButtons.GetLength (0); i++) {
			// The four buttons sit at x -6, -4, -2 and 0 on the row y 4, next to MenuButton at -8,
			// and each gets its own TweenPosition.
			Button (menuButtons [i, 0], container, mainMenu, menuButtons [i, 1], -6 + 2 * i, 4).gameObject.AddComponent<TweenPosition> ();
		}

		// Settings
		GameObject settings = Obj ("Settings", ui, 0, 0, 0, false);
		Menu1 menu1 = settings.AddComponent<Menu1> ();
		mainMenu.menuWindow = menu1;
		menu1.mainMenu = mainMenu;
		menu1.menu = settings.AddComponent<TweenPosition> ();
		menu1.innerMenu = Obj ("Inner", settings).AddComponent<TweenPosition> ();
		menu1.notaDifMenu = Obj ("NotaMenu", settings).AddComponent<TweenPosition> ();
		menu1.bostelMenu = Obj ("BostelMenu", settings).AddComponent<TweenPosition> ();
		menu1.acordMenu = Obj ("AcordMenu", settings).AddComponent<TweenPosition> ();
		menu1.transpozeMenu = Obj ("TransposeMenu", settings).AddComponent<TweenPosition> ();
		// The transpose value label is a child of the transpose menu.
		menu1.transpozeLabel = Obj ("TransposeValue", menu1.transpozeMenu.gameObject).AddComponent<UILabel> ();
		string[,] settingsButtons = { {"Acord", "goAcord"}, {"Makam", "makam"}, {"Transpose", "transpoz"}, {"Position", "changePosition"},
			{"NoteSpacing", "changeNotePos"}, {"OpenString", "changeBostelPos"}, {"SettingsBack", "back"} };
		Buttons (settings, menu1, settingsButtons);
		Button ("TransposeUp", menu1.transpozeMenu.gameObject, menu1, "positiveTranspoze");
		Button ("TransposeDown", menu1.transpozeMenu.gameObject, menu1, "negativeTranspose");
		// Slider wires each UISlider's onChange to a SliderControl holding the default, 0.3 for
		// note spacing and 0.6 for the open string.
		Slider ("Slider-Nota", menu1.notaDifMenu.gameObject, 0.3f);
		Slider ("Slider-Bostel", menu1.bostelMenu.gameObject, 0.6f);

		// The pegs turn with a drag while tuning.
		GameObject burgular = Obj ("Burgular", ud, 0, 0, 0, false);
		for (int i = 0; i < 6; i++) {
			// Peg i sits at x -2 and y -1 - 1.2i, so peg 0 is at -1 and peg 5 at -7.
			GameObject peg = Obj ("Peg" + i, burgular, -2, -1 - 1.2f * i);
			peg.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 2);
			AcordHandles handles = peg.AddComponent<AcordHandles> ();
			handles.tel = i;
			// Each peg turns one handle; isTers is true for pegs 1, 3 and 5.
			handles.targetHandles = new Burgu[] { new Burgu { handle = Obj ("Handle", peg), isTers = i % 2 == 1 } };
			// Each peg's value label and Reset button sit in the tuning menu, and Reset calls
			// reset on that peg's own AcordHandles.
			handles.valueLabel = Obj ("PegValue" + i, menu1.acordMenu.gameObject).AddComponent<UILabel> ();
			Button ("Reset" + i, menu1.acordMenu.gameObject, handles, "reset");
		}

		// Lessons
		GameObject derslerObject = Obj ("Dersler", ui, 0, 0, 0, false);
		Dersler dersler = derslerObject.AddComponent<Dersler> ();
		mainMenu.derslerMenu = dersler;
		dersler.mainMenu = mainMenu;
		dersler.menu = derslerObject.AddComponent<TweenPosition> ();
		dersler.InnerTween = Obj ("DerslerInner", derslerObject).AddComponent<TweenPosition> ();
		dersler.partsLabel = Obj ("PartsLabel", derslerObject).AddComponent<UILabel> ();
		dersler.speedLabel = Obj ("SpeedLabel", derslerObject).AddComponent<UILabel> ();
		dersler.speed = Obj ("SpeedSlider", derslerObject).AddComponent<UISlider> ();
		// The speed starts at 0.75, set before changeSpeed is attached to the slider's onChange.
		dersler.speed.value = 0.75f;
		dersler.speed.onChange.Add (new EventDelegate (dersler, "changeSpeed"));
		// Button returns the UIButton, and a UISprite is added to the same object and stored as
		// openBut.
		dersler.openBut = Button ("OpenInner", derslerObject, dersler, "open").gameObject.AddComponent<UISprite> ();
		dersler.playBut = Button ("Play", derslerObject, dersler, "play");
		dersler.videoBut = Button ("Video", derslerObject, dersler, "showVideo").gameObject;
		dersler.sheetBut = Button ("Sheet", derslerObject, dersler, "showSheet").gameObject;
		string[,] derslerButtons = { {"Works", "openDerslerList"}, {"Examples", "openExamplesList"}, {"TestSong", "test"}, {"NextPart", "nextPart"},
			{"PrevPart", "prePart"}, {"DerslerBack", "back"}, {"DerslerInfo", "showInfoForced"} };
		Buttons (derslerObject, dersler, derslerButtons);

		// The song list is created active; DerslerMenu.Start fills in its kind entries and then
		// deactivates it.
		GameObject list = Obj ("DerslerList", ui);
		DerslerMenu derslerMenu = list.AddComponent<DerslerMenu> ();
		dersler.derslerList = derslerMenu;
		derslerMenu.dersler = dersler;
		derslerMenu.grid = Obj ("SongGrid", list).AddComponent<UIGrid> ();
		// The song and kind entry templates come from ListItem, each with a Label child and the
		// entry script given.
		derslerMenu.itemPrefab = ListItem ("Song", typeof(Item));
		derslerMenu.turGrid = Obj ("KindList", list).AddComponent<UIGrid> ();
		derslerMenu.turItemPrefab = ListItem ("Kind", typeof(TurItem));
		// turLabel is the Label child of KindButton, which opens the kind list.
		derslerMenu.turLabel = Obj ("Label", Button ("KindButton", list, derslerMenu, "openTurPopupList").gameObject).AddComponent<UILabel> ();

		// Recording
		GameObject recordObject = Obj ("RecordMenu", ui, 0, 0, 0, false);
		recordObject.AddComponent<TweenPosition> ();
		RecordMenu record = recordObject.AddComponent<RecordMenu> ();
		mainMenu.recordMenu = record;
		// The particle system is created at the scene's top level, not under the record menu.
		record.particle = new GameObject ("Particles").AddComponent<ParticleSystem> ();
		record.recButton = Button ("Record", recordObject, record, "RecordBut");
		record.playButton = Button ("RecordPlay", recordObject, record, "playAndEditLast");
		record.shareBut = Button ("RecordShare", recordObject, record, "shareVideo").gameObject;
		record.recordingInd = Obj ("RecordingIndicator", recordObject).AddComponent<TweenAlpha> ();
		Button ("Everyplay", recordObject, record, "openEveryplay");
		Button ("RecordBack", recordObject, record, "back");

		// The maqam popup
		GameObject makamList = Obj ("MakamList", ui);
		MakamListPopup popup = makamList.AddComponent<MakamListPopup> ();
		sceneManager.makamLP = popup;
		popup.scrollView = Obj ("ScrollView", makamList).AddComponent<UIScrollView> ();
		popup.grid = Obj ("Grid", popup.scrollView.gameObject).AddComponent<UIGrid> ();
		popup.itemPrefab = ListItem ("MakamItem", typeof(MakamItem));

		// Dialogs
		GameObject messageObject = Obj ("MessageDialog", ui, 0, 0, 0, false);
		MessageDialog message = messageObject.AddComponent<MessageDialog> ();
		// SceneManager keeps the dialog's GameObject here, not its MessageDialog script.
		sceneManager.messageDialog = messageObject;
		message.sprite = DialogSprite (messageObject);
		message.title = Obj ("Title", message.sprite).AddComponent<UILabel> ();
		message.label = Obj ("Message", message.sprite).AddComponent<UILabel> ();
		// The OK button's object also gets a UILabel, which is what okBut holds.
		message.okBut = Button ("MessageOK", message.sprite, message, "close").gameObject.AddComponent<UILabel> ();

		GameObject infoObject = Obj ("InfoDialog", ui, 0, 0, 0, false);
		InfoDialog info = infoObject.AddComponent<InfoDialog> ();
		sceneManager.infoDialog = info;
		GameObject infoSprite = DialogSprite (infoObject);
		// The five info pages, as many as INFO has values, all start inactive under the dialog's
		// sprite.
		info.mainInfo = Obj ("InfoMenu", infoSprite, 0, 0, 0, false);
		info.derslerInfo = Obj ("InfoDersler", infoSprite, 0, 0, 0, false);
		info.proInfo = Obj ("InfoPro", infoSprite, 0, 0, 0, false);
		info.positionInfo = Obj ("InfoPosition", infoSprite, 0, 0, 0, false);
		info.acordInfo = Obj ("InfoAcord", infoSprite, 0, 0, 0, false);
		info.again = Obj ("DontShowAgain", infoSprite).AddComponent<UIToggle> ();
		Button ("InfoClose", infoSprite, info, "close");
		Button ("InfoSite", infoSprite, info, "visitTSMSevenler");
		Button ("InfoDownloadPro", infoSprite, info, "downloadPro");

		// A camera whose rect follows two corners, and a label over an object
		GameObject viewport = new GameObject ("ViewportCamera");
		viewport.AddComponent<Camera> ();
		UIViewport uiViewport = viewport.AddComponent<UIViewport> ();
		// The viewport corners have no parent, so their positions are world positions.
		uiViewport.topLeft = Obj ("ViewportTopLeft", null, -4, 3, 10).transform;
		uiViewport.bottomRight = Obj ("ViewportBottomRight", null, 4, -3, 10).transform;
		Obj ("ObjLabel", null, 0, 2, 10).AddComponent<ObjLabel> ();

		// Start runs only after every object and field above is in place.
		Start ();
	}

	/// <summary>
	/// The Admob demo scene: its script on an object in front of a camera.
	/// </summary>
	public static void BuildAdmob ()
	{
		new GameObject ("Main Camera").AddComponent<Camera> ();
		Obj ("AdmobExample", null, 0, 0, 10).AddComponent<AdmobExample> ();
		Start ();
	}

	static void Start ()
	{
		Engine.Load ();
		Engine.Frame ();
	}

	/// <summary>
	/// With a null parent the position is a world position; otherwise it is relative to the parent.
	/// The active flag is set last, after parent and position.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3 (x, y, z);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// A button as the inspector wires it: a collider and a UIButton whose onClick calls method on target.
	/// </summary>
	static UIButton Button (string name, GameObject parent, MonoBehaviour target, string method, float x = 0, float y = 0)
	{
		GameObject go = Obj (name, parent, x, y);
		// Every button gets the same 1.5 by 1.5 by 1 collider.
		go.AddComponent<BoxCollider> ().size = new Vector3 (1.5f, 1.5f, 1);
		UIButton button = go.AddComponent<UIButton> ();
		// EventDelegate takes the method by its name.
		button.onClick.Add (new EventDelegate (target, method));
		return button;
	}

	static void Buttons (GameObject parent, MonoBehaviour target, string[,] namesAndMethods)
	{
		for (int i = 0; i < namesAndMethods.GetLength (0); i++) {
			Button (namesAndMethods [i, 0], parent, target, namesAndMethods [i, 1]);
		}
	}

	static void Slider (string name, GameObject parent, float defaultValue)
	{
		GameObject go = Obj (name, parent);
		SliderControl control = go.AddComponent<SliderControl> ();
		control.defaultValue = defaultValue;
		go.AddComponent<UISlider> ().onChange.Add (new EventDelegate (control, "OnSliderChange"));
	}

	/// <summary>
	/// A list entry prefab: a sprite with a "Label" child and the entry's script.
	/// </summary>
	static GameObject ListItem (string name, System.Type script)
	{
		GameObject go = new GameObject (name);
		go.AddComponent<UISprite> ();
		Obj ("Label", go).AddComponent<UILabel> ();
		// The script is added after the Label child exists, and the finished object is passed to
		// Engine.MakeAsset.
		go.AddComponent (script);
		return Engine.MakeAsset (go);
	}

	static GameObject DialogSprite (GameObject dialog)
	{
		GameObject sprite = Obj ("Sprite", dialog);
		// Dialog sprites start their TweenScale from half size.
		sprite.AddComponent<TweenScale> ().from = Vector3.one * 0.5f;
		return sprite;
	}
}
