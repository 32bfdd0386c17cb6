using System;
using System.Collections;
using UnityEngine;

public class FileManage
{
	/// <summary>
	/// Reads url + file and hands its text to onRead. A failed read hands on "error:" and the WWW
	/// error, which the callers check for. The three flags change nothing here.
	/// </summary>
	public static IEnumerator read (string url, string file, bool noCache, bool isPro, bool isLocal, Action<string> onRead)
	{
		WWW www = new WWW (url + file);
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			onRead ("error:" + www.error);
		} else {
			onRead (www.text.Trim ());
		}
	}
}
