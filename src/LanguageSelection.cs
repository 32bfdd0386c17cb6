using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a single-select popup list.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			// Replaces any items set in the editor with the known languages.
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i) mList.items.Add(Localization.knownLanguages[i]);
			// Sets the current language before the handler is added, so the start value does not
			// change the language.
			mList.value = Localization.language;
		}

		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange()
	{
		// Reads the popup that raised the event rather than mList.
		Localization.language = UIPopupList.current.value;
	}
}
