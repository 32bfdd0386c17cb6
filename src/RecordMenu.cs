/*
 * Screen-recording menu built on Everyplay. Start subscribes to the recording and upload events,
 * and those handlers update the record, play and share buttons and the recording indicator.
 * RecordBut toggles recording. deactivateMenu slides the menu out, returns to the main menu and
 * after half a second stops any recording and hides the object. While the menu is active, each tap
 * emits a particle burst.
 */
using UnityEngine;

public class RecordMenu : MonoBehaviour
{
	public ParticleSystem particle;
	public UIButton playButton, recButton;
	public GameObject shareBut;
	public TweenAlpha recordingInd;
	
	void Start ()
	{
		Everyplay.ReadyForRecording += onReadyForRecording;
		Everyplay.RecordingStarted += onRecordStarted;
		Everyplay.RecordingStopped += onRecordStoped;
		Everyplay.UploadDidStart += onUploadStart;
		Everyplay.UploadDidComplete += onUploadComplete;
		Everyplay.UploadDidProgress += onUploadProgress;
		// Play stays disabled until a recording has stopped, because onRecordStoped is what
		// enables it.
		playButton.isEnabled = false;
	}
	
	void onReadyForRecording (bool result)
	{
		Debug.Log ("Ready for recording:" + result);
	}
	
	void onRecordStarted ()
	{
		Debug.Log ("Record Started");
		recordingInd.PlayForward ();
		NGUITools.SetActive (shareBut, false);
	}
	
	/// <summary>
	/// Once a recording stops, playback and sharing become available, and the record button and the
	/// indicator go back to their idle state.
	/// </summary>
	void onRecordStoped ()
	{
		Debug.Log ("Record Stoped");
		playButton.isEnabled = true;
		NGUITools.SetActive (shareBut, true);
		recButton.normalSprite = "RecordNormal";
		recordingInd.enabled = false;
		recordingInd.ResetToBeginning ();
		
		Everyplay.SetMetadata("test",string.Empty);
		
	}
	
	void onUploadStart (int videoId)
	{
		SceneManager.gav.LogEvent("Record","Upload","Start",0);
		Debug.Log ("Upload Started video id:" + videoId);
	}
	
	void onUploadProgress (int videoId, float progress)
	{
	}
	
	void onUploadComplete (int videoId)
	{
		SceneManager.gav.LogEvent("Record","Upload","Complate",0);
		Debug.Log ("Upload Complete id:" + videoId);
	}
	
	public void activateMenu ()
	{
		NGUITools.SetActive (this.gameObject, true);	
		GetComponent<TweenPosition> ().PlayForward ();
		SceneManager.gav.LogScreen ("Record");
		
		SceneManager.addBackButtonAction (deactivateMenu);
		
	}

	public void deactivateMenu ()
	{
		GetComponent<TweenPosition> ().PlayReverse ();
		MainMenu.instance.activate ();
		
		// Recording is stopped only when deactivate runs half a second later, not right when the
		// menu starts to close.
		Invoke ("deactivate", 0.5f);
		
		SceneManager.removeBackButtonAction (1);
	}

	void deactivate ()
	{
		stopRecording ();
		NGUITools.SetActive (this.gameObject, false);
	}
	
	public void RecordBut ()
	{
		Debug.Log (Everyplay.IsRecordingSupported ());
		// A running recording is stopped; otherwise a new one starts only on devices that support
		// recording.
		if (Everyplay.IsRecording ()) {
			stopRecording ();
		} else if (Everyplay.IsRecordingSupported ()) {
			startRecording ();
		}


	}
	
	public void startRecording ()
	{
		Everyplay.StartRecording ();

		recButton.normalSprite = "stop";
		playButton.isEnabled = false;
	}
	
	public void stopRecording ()
	{
		Everyplay.StopRecording ();

	}
	
	public void playAndEditLast ()
	{

		Everyplay.PlayLastRecording ();

	}
	
	public void openEveryplay ()
	{
		Everyplay.Show ();
	}
	
	public void shareVideo ()
	{
		Everyplay.ShowSharingModal ();

	}

	void Update()
	{
			if(Input.GetMouseButtonDown(0)){
				// The tap position becomes a world point at depth -Sap.instance.pDistance from the
				// main camera, and 30 particles are emitted there.
				Vector3 particlePos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -Sap.instance.pDistance));
				particle.transform.position = particlePos;
				particle.Emit (30);
			}
	}

	public void back ()
	{
		deactivateMenu ();
	}
}
