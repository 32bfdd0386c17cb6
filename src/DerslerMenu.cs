using UnityEngine;
using SimpleJSON;

/// <summary>
/// Song list of the lesson panel. It lists the works or the examples of the lesson server, shows
/// one kind of them, and loads the song clicked into Player.
/// </summary>
public class DerslerMenu : MonoBehaviour
{
	public static DerslerMenu inst;

	public static string songName;
	public static string selectedSongId;
	public static string selectedVideoUrl;

	public Dersler dersler;
	public UIGrid grid;
	public GameObject itemPrefab;
	public UIGrid turGrid;
	public GameObject turItemPrefab;
	public UILabel turLabel;
	public TurItem selectedTurItem;

	string url = "https://lessons.example/";
	// The kinds' keys; an entry's index is the kind value of the songs, and 0 shows them all.
	string[] turKeys = {"hepsi", "pesrev", "sarki", "semai", "turku"};

	void Awake ()
	{
		inst = this;
	}

	void Start ()
	{
		for (int i = 0; i < turKeys.Length; i++) {
			GameObject go = NGUITools.AddChild (turGrid.gameObject, turItemPrefab);
			go.name = turKeys [i];
			TurItem tur = go.GetComponent<TurItem> ();
			tur.value = i;
			tur.setKey (turKeys [i]);
		}
		turGrid.Reposition ();
		selectedTurItem = turGrid.transform.GetChild (0).GetComponent<TurItem> ();
		selectedTurItem.select ();
		turLabel.text = selectedTurItem.transform.FindChild ("Label").GetComponent<UILabel> ().text;

		closeTurPopupList ();
		NGUITools.SetActive (gameObject, false);
	}

	public void openAsEserler ()
	{
		StartCoroutine (FileManage.read (url, "eserler.txt", true, SceneManager.isPro, false, onListLoaded));
	}

	public void openAsExamples ()
	{
		StartCoroutine (FileManage.read (url, "ornekler.txt", true, SceneManager.isPro, false, onListLoaded));
	}

	void onListLoaded (string data)
	{
		// A failed read keeps the list as it is.
		if (data.Contains ("error")) {
			Debug.Log ("Error:Dersler List");
			return;
		}

		foreach (Transform child in grid.transform) {
			Destroy (child.gameObject);
		}
		foreach (JSONNode song in JSON.Parse (data).AsArray) {
			GameObject go = NGUITools.AddChild (grid.gameObject, itemPrefab);
			go.GetComponent<Item> ().setData (song);
		}
		selectTur (selectedTurItem.value, turLabel.text);
	}

	public void openTurPopupList ()
	{
		NGUITools.SetActive (turGrid.gameObject, true);
	}

	public void closeTurPopupList ()
	{
		NGUITools.SetActive (turGrid.gameObject, false);
	}

	public void selectTur (int value, string label)
	{
		turLabel.text = label;
		foreach (Transform child in grid.transform) {
			NGUITools.SetActive (child.gameObject, value == 0 || child.GetComponent<Item> ().kind == value);
		}
		grid.Reposition ();
	}

	public void onItemClick (Item item)
	{
		songName = item.songName;
		selectedSongId = item.id;
		selectedVideoUrl = item.video;
		StartCoroutine (FileManage.read (url + "songs/", item.id + ".txt", true, SceneManager.isPro, false, onSongLoaded));
	}

	/// <summary>
	/// The song's "notes" are [delay, note value] pairs and its "parts" the number of notes in each
	/// part.
	/// </summary>
	public void onSongLoaded (string data)
	{
		if (data.Contains ("error")) {
			Debug.Log ("Error:Song Load");
			return;
		}

		JSONNode song = JSON.Parse (data);
		Player.songArray = song ["notes"].AsArray;
		JSONArray p = song ["parts"].AsArray;
		int[] parts = new int[p.Count];
		for (int i = 0; i < parts.Length; i++) {
			parts [i] = p [i].AsInt;
		}
		dersler.setParts (parts);
		dersler.closeDerslerList (true);
	}

	public void close ()
	{
		closeTurPopupList ();
		NGUITools.SetActive (gameObject, false);
	}
}
