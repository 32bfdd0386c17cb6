using UnityEngine;

public class MakamItem : MonoBehaviour
{
	/// <summary>
	/// The maqam id that Sap.changeMakam takes; 0 is the "all" entry.
	/// </summary>
	public int value;

	public void setLabel (string text)
	{
		transform.FindChild ("Label").GetComponent<UILabel> ().text = text;
	}

	void OnClick ()
	{
		MakamListPopup.ins.onItemClick (this);
	}
}
