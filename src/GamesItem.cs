/*
 * A tappable store icon: setData downloads its image and names the object after the store id, and
 * a tap opens that id in the app market and logs the event.
 */
using UnityEngine;
using System.Collections;

public class GamesItem : MonoBehaviour
{

	public GamesItem ()
	{
	}
	
	public void OnClick ()
	{
		Debug.Log (name);
		NativeCalls.openMarketApp (name);
		SceneManager.gav.LogEvent ("Reklam", "Open", name, 0L);
	}
	
	public void setData (string path, string name, bool anim)
	{
		StartCoroutine (textureLoad (path));
		// The object name carries the store id that OnClick later passes to openMarketApp.
		gameObject.name = name;
		if (anim) {
			GetComponent<TweenScale> ().enabled = true;
		}
	}
	
	IEnumerator textureLoad (string path)
	{
		WWW file = new WWW (path);
		
		while (!file.isDone) {
			yield return file;
		}
		
		// If the download fails, the error is logged and the texture is left unset.
		if (!string.IsNullOrEmpty (file.error)) {
			Debug.Log (file.error);
			yield break;
		}
		
		Debug.Log ("Downloading Complete");
		
		
		UITexture tex = GetComponent<UITexture> ();
		tex.mainTexture = file.texture;
		
		// Resizes the widget to the pixel size of the downloaded texture.
		tex.MakePixelPerfect ();
	}
}
