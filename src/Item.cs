using UnityEngine;
using SimpleJSON;

/// <summary>
/// One song of the lessons list.
/// </summary>
public class Item : MonoBehaviour
{
	/// <summary>
	/// Where the sheets are; Dersler.showSheet adds the song id and ".jpg".
	/// </summary>
	public static string imageUrl = "https://lessons.example/sheets/";

	public string id;
	public string songName;
	public string video;
	public int kind;

	public void setData (JSONNode data)
	{
		id = data ["id"].Value;
		songName = data ["name"].Value;
		video = data ["video"].Value;
		kind = data ["kind"].AsInt;
		gameObject.name = songName;
		transform.FindChild ("Label").GetComponent<UILabel> ().text = songName;
	}

	void OnClick ()
	{
		DerslerMenu.inst.onItemClick (this);
	}
}
