using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The maqam list. open hands its callback the list index of the entry clicked, or -1 when the
/// popup is dismissed with the back button.
/// </summary>
public class MakamListPopup : MonoBehaviour
{
	public static MakamListPopup ins;

	public UIScrollView scrollView;
	public UIGrid grid;
	public GameObject itemPrefab;

	List<MakamItem> items = new List<MakamItem> ();
	Action<int> callback;

	public void addItem (int value, string label)
	{
		GameObject go = NGUITools.AddChild (grid.gameObject, itemPrefab);
		go.name = label;
		MakamItem item = go.GetComponent<MakamItem> ();
		item.value = value;
		item.setLabel (label);
		items.Add (item);
	}

	public void reposition ()
	{
		grid.Reposition ();
	}

	public MakamItem getItem (int index)
	{
		return items [index];
	}

	public void select (int index)
	{
		// Marks the current entry in the same colour as a selected lesson kind.
		foreach (MakamItem item in items) {
			item.GetComponent<UISprite> ().color = Color.white;
		}
		items [index].GetComponent<UISprite> ().color = new Color (1f, 0.78431374f, 0.58823529f);
	}

	public void open (Action<int> onSelect)
	{
		callback = onSelect;
		NGUITools.SetActive (gameObject, true);
		SceneManager.addBackButtonAction (dismiss);
	}

	public void dismiss ()
	{
		close ();
		callback (-1);
	}

	public void close ()
	{
		NGUITools.SetActive (gameObject, false);
		SceneManager.removeBackButtonAction (11);
	}

	public void onItemClick (MakamItem item)
	{
		callback (items.IndexOf (item));
	}
}
