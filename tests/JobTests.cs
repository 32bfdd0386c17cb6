/*
 * Each test builds the game scene through the base class's Start or Play, drives it with text
 * commands through Run, and asserts on the log text Run returns and on the scene objects that
 * Commands.Find or Get looks up afterwards. Waits advance time, so tweens, fades and delayed calls
 * finish only after a matching wait command. State carried in static fields, such as
 * SceneManager.state and SceneManager.isPro, and in PlayerPrefs is read back to prove what was
 * saved. The last theory builds a separate demo scene with Scene.BuildAdmob.
 */
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, driven through the example's scene and commands.
/// </summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Checks the start screen's side effects, then the ad timing: the banner is shown between 2.9
	/// and 3.1 seconds after start.
	/// </summary>
	[Fact]
	public void StartScreenSpinsPlaysMusicAndSetsUpTheFreeAds ()
	{
		// Start returns the log written while the scene starts up, so calls made only at startup
		// are asserted here.
		string start = Start ();
		Assert.Contains ("[audio] SceneManager source 0 play", start);
		Assert.Contains ("[analytics] screen Main", start);
		Assert.Contains ("[startapp] showAd", start);
		Assert.Contains ("AdmobPlugin.initBannerAd(ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX, 0, 7)", start);
		// The Ud position is captured now, so the later inequality proves it moved while the start
		// screen waited.
		Vector3 ud = Commands.Find ("Ud").transform.position;
		Assert.DoesNotContain ("AdmobPlugin.showAd()", Run ("wait 2.9"));
		Assert.Contains ("AdmobPlugin.showAd()", Run ("wait 0.2"));
		Assert.NotEqual (ud, Commands.Find ("Ud").transform.position);
		Assert.Equal ("25%", Get<UILabel> ("Label2").text);
	}

	/// <summary>
	/// Shows that turning music off fades it out over about a second before stopping, and that
	/// turning it back on is immediate.
	/// </summary>
	[Fact]
	public void MusicToggleFadesOutStopsAndIsSaved ()
	{
		Start ();
		AudioSource music = Get<AudioSource> ("SceneManager");
		// At 0.5 seconds the fade is still running, so no stop is logged yet and the volume is
		// strictly between silent and full.
		Assert.DoesNotContain ("stop", Run ("set MusicToggle true", "wait 0.5"));
		Assert.InRange (music.volume, 0.01f, 0.99f);
		Assert.Contains ("[audio] SceneManager source 0 stop", Run ("wait 0.6"));
		Assert.Equal (0, PlayerPrefs.GetInt ("musicIsOn", 1));
		Assert.Contains ("[audio] SceneManager source 0 play", Run ("set MusicToggle false"));
		Assert.Equal (1f, music.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("musicIsOn", 0));
	}

	/// <summary>
	/// Follows the start button through GoingToPlay, the one-second move that returns the Ud to
	/// zero rotation, and the info dialog, into Playing with the markers built.
	/// </summary>
	[Fact]
	public void StartingToPlayMovesTheOudMakesMarkersAndOpensTheInfo ()
	{
		Start ();
		Run ("click startButton");
		Assert.Equal (States.GoingToPlay, SceneManager.state);
		Run ("wait 1.1");
		Assert.Equal (Vector3.zero, Commands.Find ("Ud").transform.eulerAngles);
		Assert.True (Commands.Find ("InfoMenu").activeInHierarchy);
		Assert.True (Commands.Find ("MainMenu").activeSelf);
		Assert.False (Commands.Find ("StartMenu").activeSelf);
		Run ("wait 3", "click InfoClose", "wait 1");
		Assert.Equal (States.Playing, SceneManager.state);
		// 90 markers exist once play starts; markers 44 and 57 are sampled to check their note
		// names.
		Assert.Equal (90, Markers ().Length);
		Assert.Equal ("La", Marker (44).noteName);
		Assert.Equal ("Do", Marker (57).noteName);
	}

	/// <summary>
	/// A touch on a string plays its source at the pitch under the touch and shakes the string,
	/// which is back at rest one second later.
	/// </summary>
	[Fact]
	public void TouchPlaysTheStringAtItsKomaOrOpenAndShakesIt ()
	{
		Play ();
		Transform top = Commands.Find ("String0").transform;
		Vector3 rest = top.localPosition;
		// Touching at (300, 688) hits string 0 at a position that gives pitch 1.2821, while
		// touching at (1250, 600) plays string 2 open at pitch 1.0.
		Assert.Contains ("[audio] Ud source 0 play pitch 1.2821", Run ("touch 300 688"));
		Assert.NotEqual (rest, top.localPosition);
		Run ("wait 1");
		Assert.Equal (rest, top.localPosition);
		Assert.Contains ("[audio] Ud source 2 play pitch 1.0000", Run ("touch 1250 600"));
		// A touch at (300, 300) lies on no string, so nothing plays.
		Assert.DoesNotContain ("[audio] Ud", Run ("touch 300 300"));
		// A vertical drag from y 700 to y 480 at x 1250 crosses all six strings in their open
		// area.
		string drag = Run ("drag 1250 700 1250 480");
		for (int i = 0; i < 6; i++) {
			// Assert.Single requires each string to be played exactly once during the drag, not
			// repeated on every frame it stays under the finger.
			Assert.Single (drag.Split ('\n'), l => l.StartsWith ("[audio] Ud source " + i + " play pitch 1.0000"));
		}
	}

	/// <summary>
	/// Each escape closes only the newest layer: the message dialog, then settings, then play, then
	/// the app itself.
	/// </summary>
	[Fact]
	public void BackButtonUndoesTheNewestStepFirst ()
	{
		Play ();
		// With pro off, leaving the Transpose screen opens the pro-only message dialog, so the
		// first escape lands on it.
		Run ("click MenuButton", "click MenuSettings", "click Transpose", "key escape");
		Assert.Equal (States.Menu, SceneManager.state);
		Assert.True (Commands.Find ("MessageDialog").activeSelf);
		Run ("key escape", "wait 0.3");
		Assert.False (Commands.Find ("MessageDialog").activeSelf);
		Assert.True (Commands.Find ("Settings").activeSelf);
		Run ("key escape", "wait 0.6");
		Assert.False (Commands.Find ("Settings").activeSelf);
		Assert.Equal (States.Playing, SceneManager.state);
		// Leaving play restarts the start screen music and enters GoingToStart, which becomes
		// WaitingStart after about a second.
		Assert.Contains ("[audio] SceneManager source 0 play", Run ("key escape"));
		Assert.Equal (States.GoingToStart, SceneManager.state);
		Run ("wait 1.1");
		Assert.Equal (States.WaitingStart, SceneManager.state);
		Assert.True (Commands.Find ("StartMenu").activeSelf);
		// Carriage returns are stripped so the two expected log lines match whatever line ending
		// the log uses.
		Assert.Contains ("[startapp] onBackPressed SceneManager\n[app] Quit", Run ("key escape").Replace ("\r", ""));
	}

	/// <summary>
	/// The menu button toggles the menu, and a tap that misses it closes the menu.
	/// </summary>
	[Fact]
	public void MenuButtonTogglesTheButtonsAndATapOutsideHidesThem ()
	{
		Play ();
		Run ("click MenuButton");
		Assert.Equal (States.Menu, SceneManager.state);
		// Opening the menu slides MenuDersler to (-6, 4, 0); closing returns it to zero.
		Assert.Equal (new Vector3 (-6, 4, 0), Commands.Find ("MenuDersler").transform.localPosition);
		// A touch at the menu button's own screen point must not count as a tap outside.
		Run (At ("touch", ScreenOf ("MenuButton", "UICamera")));
		Assert.Equal (States.Menu, SceneManager.state);
		Run ("touch 640 100");
		Assert.Equal (States.Playing, SceneManager.state);
		Assert.Equal (Vector3.zero, Commands.Find ("MenuDersler").transform.localPosition);
		Run ("click MenuButton", "click MenuButton");
		Assert.Equal (States.Playing, SceneManager.state);
	}

	/// <summary>
	/// The info dialog reappears on each start until DontShowAgain is ticked, and the menu can
	/// still open it with the tick box hidden.
	/// </summary>
	[Fact]
	public void InfoShowsUntilTickedAndWhenForced ()
	{
		Start ();
		// Closing without ticking, going back and starting again shows the info once more.
		Run ("click startButton", "wait 4", "click InfoClose", "wait 1", "key escape", "wait 2", "click startButton", "wait 4");
		Assert.True (Commands.Find ("InfoMenu").activeInHierarchy);
		// Ticking saves infomenu as 1, so the next start goes straight into Playing.
		Run ("set DontShowAgain true", "click InfoClose", "wait 1", "key escape", "wait 2", "click startButton", "wait 4");
		Assert.Equal (1, PlayerPrefs.GetInt ("infomenu", 0));
		Assert.False (Commands.Find ("InfoDialog").activeSelf);
		Assert.Equal (States.Playing, SceneManager.state);
		Run ("click MenuButton", "click MenuInfo");
		Assert.True (Commands.Find ("InfoMenu").activeInHierarchy);
		Assert.False (Commands.Find ("DontShowAgain").activeSelf);
		Assert.Contains ("[app] OpenURL http://musikisevenler.com/", Run ("click InfoSite"));
		Assert.Contains ("openMarketApp(com.briralix54.virtualudpro)", Run ("click InfoDownloadPro"));
	}

	/// <summary>
	/// Opening settings hides the banner ad and leaving shows it again; each back click goes up one
	/// level.
	/// </summary>
	[Fact]
	public void SettingsMenuOpensSubMenusAndGoesBackByLevels ()
	{
		Play ();
		Assert.Contains ("AdmobPlugin.hideAd()", Run ("click MenuButton", "click MenuSettings"));
		Assert.Equal (States.Menu, SceneManager.state);
		Run ("click NoteSpacing");
		// The NotaMenu tween runs forward when the submenu opens and in reverse when the first
		// back click closes it, leaving Settings open.
		Assert.Equal (Direction.Forward, Get<TweenPosition> ("NotaMenu").direction);
		Run ("click SettingsBack");
		Assert.Equal (Direction.Reverse, Get<TweenPosition> ("NotaMenu").direction);
		Assert.True (Commands.Find ("Settings").activeSelf);
		Assert.Contains ("AdmobPlugin.showAd()", Run ("click SettingsBack", "wait 0.6"));
		Assert.False (Commands.Find ("Settings").activeSelf);
		Assert.Equal (States.Playing, SceneManager.state);
	}

	/// <summary>
	/// Tuning a peg changes its string's pitch at once in both modes, but only pro saves the change
	/// on leaving.
	/// </summary>
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void TuningAPegChangesItsStringAndOnlyProKeepsIt (bool pro)
	{
		Play ();
		SceneManager.isPro = pro;
		Run ("click MenuButton", "click MenuSettings", "click Acord", "wait 1.5", "click InfoClose", "wait 0.5");
		// The peg's screen point is the anchor of a mouse drag of 50 pixels, which raises the
		// pitch by 0.05 to 1.05.
		Vector3 peg = ScreenOf ("Peg0");
		Run (At ("mouse down", peg), At ("mouse move", peg, -50), At ("mouse up", peg, -50));
		Assert.Equal (1.05, Get<AudioSource> ("Ud").pitch, 3);
		Assert.Equal ("0.05", Get<UILabel> ("PegValue0").text);
		// Reset eases back over about half a second: after 0.2 seconds the pitch is between the
		// two values, after 0.5 it is exactly 1.
		Run ("click Reset0", "wait 0.2");
		Assert.InRange (Get<AudioSource> ("Ud").pitch, 1.001f, 1.049f);
		Run ("wait 0.3");
		Assert.Equal (1f, Get<AudioSource> ("Ud").pitch);
		Assert.Equal ("0", Get<UILabel> ("PegValue0").text);
		// The peg is tuned again before leaving, so the saved or discarded value is 0.05.
		Run (At ("mouse down", peg), At ("mouse move", peg, -50), At ("mouse up", peg, -50));
		string back = Run ("click SettingsBack");
		Assert.Equal (pro ? 0.05 : 0, Sap.instance.zeroPitches [0], 3);
		Assert.Equal (pro, PlayerPrefs.HasKey ("zpitch0"));
		// The analytics event lists the six string offsets and a final field; without pro the
		// first offset reads 0.
		Assert.Contains ("[analytics] event Settings/Acord/" + (pro ? "0.05" : "0") + ":0:0:0:0:0/0", back);
		Assert.Equal (!pro, Commands.Find ("MessageDialog").activeSelf);
	}

	/// <summary>
	/// The maqam list is sorted by name after All, and choosing a maqam colours each of its notes
	/// by role.
	/// </summary>
	[Fact]
	public void ChoosingAMaqamColoursTheNotesByRole ()
	{
		Play ();
		Run ("click MenuButton", "click MenuSettings", "click Makam");
		string[] names = Commands.Find ("MakamList/ScrollView/Grid").transform.Cast<Transform> ().Select (t => t.name).ToArray ();
		Assert.Equal ("All", names [0]);
		Assert.Equal (names.Skip (1).OrderBy (n => n), names.Skip (1));
		Run ("click Saba");
		Assert.False (Commands.Find ("MakamList").activeSelf);
		Renkler r = Sap.instance.renkler;
		// The order of this array must match the role indices stored in column 1 of each Makamlar
		// table row.
		Color[] roles = { r.pestiz, r.yeden, r.karar, r.ara, r.guclu, r.cesni };
		for (int i = 0; i < Makamlar.Saba.GetLength (0); i++) {
			// Each row of Makamlar.Saba is a note index and a role index, so the marker at the
			// first is expected in the colour the second picks.
			Assert.Equal (roles [Makamlar.Saba [i, 1]], Marker (Makamlar.Saba [i, 0]).GetComponent<SpriteRenderer> ().color);
		}
		// Marker 48 is not in Saba and stays white, but All colours it yeden, along with 35, while
		// 49 stays white.
		Assert.Equal (Color.white, Marker (48).GetComponent<SpriteRenderer> ().color);
		Run ("click Makam", "click All");
		Assert.Equal (r.yeden, Marker (48).GetComponent<SpriteRenderer> ().color);
		Assert.Equal (r.yeden, Marker (35).GetComponent<SpriteRenderer> ().color);
		Assert.Equal (Color.white, Marker (49).GetComponent<SpriteRenderer> ().color);
	}

	/// <summary>
	/// Reopening the list and pressing escape leaves the chosen maqam in force.
	/// </summary>
	[Fact]
	public void DismissingTheMaqamListChangesNothing ()
	{
		Play ();
		Run ("click MenuButton", "click MenuSettings", "click Makam", "click Saba", "click Makam");
		// The Saba entry keeps its highlight tint while the list is reopened.
		Assert.Equal (new Color (1f, 0.78431374f, 0.58823529f), Get<UISprite> ("Grid/Saba").color);
		Run ("key escape");
		Assert.False (Commands.Find ("MakamList").activeSelf);
		Assert.True (Commands.Find ("Settings").activeSelf);
		// Marker 21 keeps Saba's pestiz colour and 48 stays white, showing the escape did not
		// switch to All.
		Assert.Equal (Sap.instance.renkler.pestiz, Marker (21).GetComponent<SpriteRenderer> ().color);
		Assert.Equal (Color.white, Marker (48).GetComponent<SpriteRenderer> ().color);
	}

	/// <summary>
	/// Transposing moves the markers while the screen is open; only pro keeps the value after
	/// leaving.
	/// </summary>
	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void TransposeMovesTheNotesAndOnlyProKeepsIt (bool pro)
	{
		Play ();
		SceneManager.isPro = pro;
		// Up, up, down nets a shift of 1, which moves marker 44 to x 0.5 in the preview.
		Run ("click MenuButton", "click MenuSettings", "click Transpose", "click TransposeUp", "click TransposeUp", "click TransposeDown", "wait 0.6");
		Assert.Equal ("1", Get<UILabel> ("TransposeValue").text);
		Assert.Equal (new Vector3 (0.5f, -3, -0.15f), Marker (44).transform.localPosition);
		Run ("click SettingsBack", "wait 0.6");
		Assert.Equal (pro ? 1 : 0, Note.playingNoteValue);
		Assert.Equal (pro ? 1 : 0, PlayerPrefs.GetInt ("transpoze", 0));
		// Without pro the marker returns to x 0 and the playing note value and the saved transpoze
		// stay 0.
		Assert.Equal (pro ? 0.5f : 0f, Marker (44).transform.localPosition.x);
		Assert.Equal (!pro, Commands.Find ("MessageDialog").activeSelf);
	}

	/// <summary>
	/// Position dragging and pinching move and zoom the Ud within limits, and the result is saved
	/// on leaving.
	/// </summary>
	[Fact]
	public void PositionDragsAndZoomsWithinBoundsAndIsSaved ()
	{
		Play ();
		Run ("click MenuButton", "click MenuSettings", "click Position", "wait 0.1", "click InfoClose", "wait 0.5");
		Run ("drag 600 400 720 340", "pinch 1000", "wait 1", "click SettingsBack");
		Assert.Equal (-16f, PlayerPrefs.GetFloat ("camDist", 0));
		// The 120-pixel horizontal drag is converted at 2400 / 20.3125, about 118.15 pixels per
		// unit, adding about 1.016 to 0.3; the 60-pixel upward move subtracts about 0.508 from
		// -0.3 in the same way.
		Assert.Equal (0.3 + 120 / (2400 / 20.3125), PlayerPrefs.GetFloat ("ZeroPosX", 0), 2);
		Assert.Equal (-0.3 - 60 / (2400 / 20.3125), PlayerPrefs.GetFloat ("ZeroPosY", 0), 2);
		// Two full-screen drags and three outward pinches push past the limits, so the distance
		// stops at -45 and the Ud stays within the 1280 by 720 screen, with a small margin for
		// float error.
		Run ("click Position", "wait 0.1", "click InfoClose", "wait 0.5", "drag 10 710 1270 10", "drag 10 710 1270 10", "pinch -190", "pinch -190", "pinch -190", "wait 2");
		Assert.Equal (-45f, Sap.instance.pDistance);
		Vector3 ud = ScreenOf ("Ud");
		Assert.InRange (ud.x, 0, 1280.01f);
		Assert.InRange (ud.y, 0, 720.01f);
	}

	/// <summary>
	/// Slider changes take effect only while their settings panel is open.
	/// </summary>
	[Fact]
	public void SlidersMoveTheNotesAndTheLineOnlyInTheMenu ()
	{
		Play ();
		Run ("click MenuButton", "click MenuSettings", "wait 1", "click SettingsBack", "wait 1");
		// Set outside the menu, Slider-Nota stays saved at 0.3 and komadx at 0.5.
		Run ("set Slider-Nota 0.8", "set Slider-Bostel 0.1", "wait 1");
		Assert.Equal (0.3f, PlayerPrefs.GetFloat ("Slider-Nota", 0));
		Assert.Equal (0.5f, Note.komadx);
		Assert.Equal (40, Sap.bosTelPosDx, 3);
		float line = Commands.Find ("BosTel").transform.position.x;
		Run ("click MenuButton", "click MenuSettings", "click NoteSpacing", "set Slider-Nota 0.5", "click SettingsBack", "click OpenString", "set Slider-Bostel 0.2");
		// Inside the open-string panel, 0.2 gives a bosTelPosDx of 80 against 40 before, and the
		// line moves left.
		Assert.Equal (80, Sap.bosTelPosDx, 3);
		Assert.True (Commands.Find ("BosTel").transform.position.x < line);
		Run ("wait 1.5");
		// The values are saved only after the wait, when the closing steps have run.
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("Slider-Nota", 0));
		Assert.Equal (0.2f, PlayerPrefs.GetFloat ("Slider-Bostel", 0));
		Assert.Equal (3.5, Marker (49).transform.localPosition.x, 3);
	}

	/// <summary>
	/// Recording toggles the record button between states, enables playback only once stopped, and
	/// stops on back.
	/// </summary>
	[Fact]
	public void RecordingStartsStopsSharesAndStopsOnBack ()
	{
		Play ();
		Run ("click MenuButton", "click MenuRecord");
		Assert.Contains ("Record Started", Run ("click Record"));
		Assert.Equal ("stop", Get<UIButton> ("Record").normalSprite);
		Assert.False (Get<UIButton> ("RecordPlay").isEnabled);
		Assert.Contains ("Record Stoped", Run ("click Record"));
		Assert.True (Get<UIButton> ("RecordPlay").isEnabled);
		string share = Run ("click RecordShare");
		Assert.Contains ("Upload Started video id:1", share);
		Assert.Contains ("Upload Complete id:1", share);
		Assert.Contains ("[everyplay] PlayLastRecording", Run ("click RecordPlay"));
		Assert.Contains ("[everyplay] Show", Run ("click Everyplay"));
		Run ("touch 400 300");
		// A touch while the record menu is up emits 30 particles.
		Assert.Equal (30, Get<ParticleSystem> ("Particles").particleCount);
		Run ("click Record");
		// Escape with a recording running must stop it and close the record menu.
		Assert.Contains ("Record Stoped", Run ("key escape", "wait 0.6"));
		Assert.False (Everyplay.IsRecording ());
		Assert.False (Commands.Find ("RecordMenu").activeSelf);
	}

	[Fact]
	public void RecordingUnsupportedShowsAMessage ()
	{
		// Set before Play so the scene reads it while being built and reports recording as
		// unsupported.
		System.Environment.SetEnvironmentVariable ("EVERYPLAY_SUPPORTED", "0");
		Play ();
		Run ("click MenuButton", "click MenuRecord");
		Assert.False (Commands.Find ("RecordMenu").activeSelf);
		Assert.Equal ("Recording is not supported on this device.", Get<UILabel> ("MessageDialog/Sprite/Message").text);
		Assert.Equal ("OK", Get<UILabel> ("MessageOK").text);
	}

	/// <summary>
	/// Each social button passes its fixed text, link or id to the matching device call.
	/// </summary>
	[Fact]
	public void SocialButtonsCallTheDevice ()
	{
		Start ();
		string share = "I play the oud on my phone! Get it: http://links.example/lite , pro: http://links.example/pro";
		Assert.Contains ("shareUrlOnFacebook(http://links.example/lite)", Run ("click FacebookShare"));
		Assert.Contains ("tweet(" + share + ")", Run ("click Tweet"));
		Assert.Contains ("openSharer(Sanal Ud 3D, " + share + ", Share)", Run ("click Share"));
		Assert.Contains ("openMarketApp(com.briralix54.virtualudlite)", Run ("click Rate"));
		Assert.Contains ("openFacebook(YOUR_FACEBOOK_PAGE_ID)", Run ("click FacebookPage"));
		Assert.Contains ("openMarketPublisher(Sample Publisher)", Run ("click OtherApps"));
		Assert.Contains ("openYoutube(ziWvKxsjvbI)", Run ("click TutorialVideo"));
	}

	/// <summary>
	/// The games list builds one item per served entry, in served order, with a 64-pixel texture.
	/// </summary>
	[Fact]
	public void OtherGamesListShowsTheServedItems ()
	{
		Start ();
		Run ("wait 0.1");
		Transform[] items = Commands.Find ("GamesList/Grid").transform.Cast<Transform> ().ToArray ();
		Assert.Equal (new[] { "com.example.tuning", "com.example.drums" }, items.Select (t => t.name));
		Assert.Equal (64, items [0].GetComponent<UITexture> ().width);
		// Only the first item's scale tween is enabled.
		Assert.True (items [0].GetComponent<TweenScale> ().enabled);
		Assert.False (items [1].GetComponent<TweenScale> ().enabled);
		Assert.Contains ("openMarketApp(com.example.tuning)", Run ("click com.example.tuning"));
	}

	/// <summary>
	/// Each click of the language button moves to the next language and relabels existing labels at
	/// once; after the third click the labels are back in English.
	/// </summary>
	[Fact]
	public void LanguageButtonCyclesAndRelabelsAll ()
	{
		Start ();
		UILabel all = Get<UILabel> ("Grid/All/Label");
		Run ("click Language");
		Assert.Equal ("Turkish", Localization.language);
		Assert.Equal ("Hepsi", all.text);
		Run ("click Language");
		Assert.Equal ("لكلا", all.text);
		Run ("click Language");
		Assert.Equal ("All", all.text);
		// Setting the popup directly also changes the language.
		Run ("set LanguagePopup Arabic");
		Assert.Equal ("Arabic", Localization.language);
	}

	/// <summary>
	/// The pro-only message closes on OK or on escape, leaving Settings open.
	/// </summary>
	[Fact]
	public void MessageDialogClosesOnOkOrBack ()
	{
		Play ();
		Run ("click MenuButton", "click MenuSettings", "click Transpose", "click SettingsBack");
		Assert.Equal (string.Empty, Get<UILabel> ("Title").text);
		Assert.Equal ("This setting is saved only in the pro version.", Get<UILabel> ("MessageDialog/Sprite/Message").text);
		Assert.Equal ("OK", Get<UILabel> ("MessageOK").text);
		Run ("click MessageOK", "wait 0.3");
		Assert.False (Commands.Find ("MessageDialog").activeSelf);
		Run ("click Transpose", "click SettingsBack", "key escape", "wait 0.3");
		Assert.False (Commands.Find ("MessageDialog").activeSelf);
		Assert.True (Commands.Find ("Settings").activeSelf);
	}

	/// <summary>
	/// The viewport camera's rect and size follow its corner objects each frame.
	/// </summary>
	[Fact]
	public void ViewportFollowsItsCorners ()
	{
		Start ();
		Camera cam = Get<Camera> ("ViewportCamera");
		Assert.Equal (0.3051, cam.rect.x, 3);
		Assert.Equal (0.2402, cam.rect.y, 3);
		Assert.Equal (0.5196, cam.orthographicSize, 3);
		// Moving the bottom-right corner raises the bottom edge from 0.2402 to 0.5, and the height
		// of 0.2598 keeps the top at 0.7598, as before.
		Commands.Find ("ViewportBottomRight").transform.position = new Vector3 (4, 0, 10);
		Run ("wait 0.1");
		Assert.Equal (0.5, cam.rect.y, 3);
		Assert.Equal (0.2598, cam.rect.height, 3);
	}

	/// <summary>
	/// The label is 100 pixels wide at x 590, so it is centred on x 640.
	/// </summary>
	[Fact]
	public void ObjLabelDrawsOverItsObject ()
	{
		Start ();
		Assert.Contains ("[gui] label \"1 - La\" at (x:590.00, y:135.29, width:100.00, height:100.00)", Run ("gui"));
	}

	/// <summary>
	/// The flag button runs the same language change as the language button.
	/// </summary>
	[Fact]
	public void MyButtonRunsItsAction ()
	{
		Start ();
		Run ("click LanguageFlag");
		Assert.Equal ("Turkish", Localization.language);
	}

	/// <summary>
	/// Each demo button must produce its plugin call only when pressed, and escape quits.
	/// </summary>
	[Theory]
	[InlineData ("INIT AD", "initBannerAd(YOUR_AD_UNIT_ID, 3, 7)")]
	[InlineData ("SHOW AD", "showAd()")]
	[InlineData ("HIDE AD", "hideAd()")]
	[InlineData ("INIT Interstitial", "getInterstitial(YOUR_AD_UNIT_ID)")]
	[InlineData ("Open Page", "openActivity(http://plugin-page.example)")]
	[InlineData ("BOTTOM CENTER", "setPosition(6)")]
	public void AdmobDemoButtonsCallThePlugin (string button, string call)
	{
		Scene.BuildAdmob ();
		// A bare gui pass draws the buttons without pressing any, so the call must not appear yet.
		Assert.DoesNotContain ("AdmobPlugin." + call, Run ("gui"));
		Assert.Contains ("AdmobPlugin." + call, Run ("gui " + button));
		Assert.Contains ("[app] Quit", Run ("key escape"));
	}
}
