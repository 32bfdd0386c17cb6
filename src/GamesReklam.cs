/*
 * Fills a grid with store icons: Start downloads a JSON array in which each entry has img, link
 * and anim, and every entry becomes a GamesItem child of the grid.
 */
using UnityEngine;
using SimpleJSON;

public class GamesReklam : MonoBehaviour
{

	public UIGrid grid;
	public GameObject gamesItem;
	private string imgPath = "https://files.example/udpro/icons/";

	void Start ()
	{
		if (SceneManager.isPro) {
			GetComponent<UISprite> ().topAnchor.absolute = 0;
			GetComponent<UISprite> ().bottomAnchor.absolute = -64;
		}
		
		StartCoroutine (FileManage.read ("https://files.example/udpro/", "reklam.txt", true, false, false, (s) => {
			onGamesReklamLoad (s);
		}));
	}
	
	private void onGamesReklamLoad (string data)
	{
		// Any response containing the text "error" counts as a failed load, and nothing is added.
		if (data.Contains ("error")) {
			Debug.Log ("Error:Games Check");
			return;
		}
		
		JSONArray jarr = JSON.Parse (data).AsArray;
		Debug.Log ("jarrayCount:" + jarr.Count);
		
		Debug.Log (jarr [0] ["img"].Value);
		
		foreach (JSONNode jnode in jarr) {
			
			GameObject go = NGUITools.AddChild (grid.gameObject, gamesItem);
			// img is appended to imgPath to form the icon address, link becomes the store id and
			// anim turns on the item's scale tween.
			go.GetComponent<GamesItem> ().setData (imgPath + jnode ["img"].Value, jnode ["link"], jnode ["anim"].AsBool);
			// The grid is repositioned after each child is added, so the final layout includes
			// every item.
			grid.Reposition ();
		}
	}


}
