/*
 * Shows a localized label as a clickable list entry; clicking an unselected entry passes its value
 * and label text to DerslerMenu.inst, tints it, unselects the previous entry, records itself as
 * selected and closes the popup.
 */
using UnityEngine;
using ArabicSupport;


public class TurItem : MonoBehaviour
{
	private bool isSelected;
	public int value;
	public string key;
	public void OnClick()
	{
		if(!isSelected)
		{
			DerslerMenu.inst.selectTur(value, transform.FindChild("Label").GetComponent<UILabel>().text);
			select ();
			DerslerMenu.inst.selectedTurItem.unselect();
			DerslerMenu.inst.selectedTurItem = this;
			DerslerMenu.inst.closeTurPopupList();
		}
	}

	public void select()
	{
		isSelected = true;
		GetComponent<UISprite>().color = new Color(1f, 0.78431374f, 0.58823529f);
	}

	public void setKey(string k)
	{
		key = k;
		updateLabel();
	}

	public void updateLabel()
	{
		string s = Localization.Get(key);
		// For Arabic, the localized string goes through ArabicFixer.Fix before display.
		if (Localization.language.Equals("Arabic"))
			s = ArabicFixer.Fix(s);

		transform.FindChild("Label").GetComponent<UILabel>().text = s;
	}

	public void unselect()
	{
		isSelected = false;
		GetComponent<UISprite>().color = Color.white;
	}
}
