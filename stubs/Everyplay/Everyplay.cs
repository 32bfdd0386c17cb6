// Stand-in for the Everyplay video recording and sharing service: recording is supported unless
// EVERYPLAY_SUPPORTED is 0; recording and sharing raise their events, and every call prints a line.
using System;

public static class Everyplay {
	public delegate void ReadyForRecordingDelegate(bool enabled);
	public delegate void RecordingStartedDelegate();
	public delegate void RecordingStoppedDelegate();
	public delegate void UploadDidStartDelegate(int videoId);
	public delegate void UploadDidProgressDelegate(int videoId, float progress);
	public delegate void UploadDidCompleteDelegate(int videoId);

	public static event ReadyForRecordingDelegate ReadyForRecording;
	public static event RecordingStartedDelegate RecordingStarted;
	public static event RecordingStoppedDelegate RecordingStopped;
	public static event UploadDidStartDelegate UploadDidStart;
	public static event UploadDidProgressDelegate UploadDidProgress;
	public static event UploadDidCompleteDelegate UploadDidComplete;

	static bool recording;
	static int lastVideoId;

	public static bool IsRecordingSupported() { return Environment.GetEnvironmentVariable("EVERYPLAY_SUPPORTED") != "0"; }

	public static bool IsRecording() { return recording; }

	public static void StartRecording() {
		Console.WriteLine("[everyplay] StartRecording");
		recording = true;
		if (RecordingStarted != null) RecordingStarted();
	}

	public static void StopRecording() {
		Console.WriteLine("[everyplay] StopRecording");
		if (!recording) return;
		recording = false;
		if (RecordingStopped != null) RecordingStopped();
	}

	public static void ShowSharingModal() {
		Console.WriteLine("[everyplay] ShowSharingModal");
		// Sharing is faked as one upload with a new id, and all three upload events fire before
		// this returns. The real plug-in shows a dialog and reports uploads later.
		int id = ++lastVideoId;
		if (UploadDidStart != null) UploadDidStart(id);
		if (UploadDidProgress != null) UploadDidProgress(id, 1f);
		if (UploadDidComplete != null) UploadDidComplete(id);
	}

	public static void PlayLastRecording() { Console.WriteLine("[everyplay] PlayLastRecording"); }

	public static void Show() { Console.WriteLine("[everyplay] Show"); }

	public static void SetMetadata(string key, object value) { Console.WriteLine("[everyplay] SetMetadata " + key + "=" + value); }
}
