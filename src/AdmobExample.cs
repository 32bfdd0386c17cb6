/*
 * Demo component that spins its object, quits on Escape, and draws IMGUI buttons that drive
 * AdmobCall: initialize a banner sized by screen width, show or hide it, load an interstitial,
 * open a page, and move the banner to nine positions.
 */
using UnityEngine;

public class AdmobExample : MonoBehaviour {


	const string TEST_DEVICE_S3 = "YOUR_TEST_DEVICE_ID_1";
	const string TEST_DEVICE_IPAD = "YOUR_TEST_DEVICE_ID_2";
	 string AUID = "YOUR_AD_UNIT_ID";
	 string INT_AUID = "YOUR_AD_UNIT_ID";


	void Start () {
	}

	void Update () {
		// Rotates one degree around the y axis per frame, so the spin speed follows the frame
		// rate.
		transform.Rotate(Vector3.up);

		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}

	}

	/// <summary>
	/// Unity calls this for every GUI event; each Button returns true only on the event of its
	/// click, so each action fires once per click.
	/// </summary>
	void OnGUI() {


		if(GUILayout.Button("INIT AD",GUILayout.Height(50))) {

			AdSize size = AdSize.BANNER;
			// Widths strictly between 700 and 1000 pick WIDE and widths above 1000 pick
			// LEADERBOARD; exactly 700 or 1000 keeps BANNER, e.g. 800 gives WIDE and 1000 gives
			// BANNER.
			if(Screen.width>700 && Screen.width<1000){
				size=AdSize.WIDE;
			}else if(Screen.width>1000){
				size=AdSize.LEADERBOARD;
			}

			AdmobCall.AddTestDevice(TEST_DEVICE_IPAD);
			AdmobCall.InitBannerAd(AUID, size, AdPosition.BOTTOM_LEFT);



		}

		if (GUILayout.Button("SHOW AD",GUILayout.Height(50)))
			AdmobCall.ShowBannerAd();

		if (GUILayout.Button("HIDE AD",GUILayout.Height(50)))
			AdmobCall.HideBannerAd();

		if (GUILayout.Button("INIT Interstitial",GUILayout.Height(50)))
			AdmobCall.GetInterstitial(INT_AUID);



		if (GUILayout.Button("Open Page", GUILayout.Height(50)))
			AdmobCall.OpenActivity("http://plugin-page.example");

		GUILayout.BeginHorizontal();
		if (GUILayout.Button("TOP LEFT",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.TOP_LEFT);
		
		if (GUILayout.Button("TOP CENTER",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.TOP_CENTER);
		if (GUILayout.Button("TOP RIGHT",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.TOP_RIGHT);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("MIDDLE LEFT",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.MIDDLE_LEFT);
		
		if (GUILayout.Button("MIDDLE CENTER",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.MIDDLE_CENTER);
		if (GUILayout.Button("MIDDLE RIGHT",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.MIDDLE_RIGHT);
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("BOTTOM LEFT",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.BOTTOM_LEFT);
		
		if (GUILayout.Button("BOTTOM CENTER",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.BOTTOM_CENTER);
		if (GUILayout.Button("BOTTOM RIGHT",GUILayout.Height(50)))
			AdmobCall.SetPosition(AdPosition.BOTTOM_RIGHT);
		GUILayout.EndHorizontal();

}}
