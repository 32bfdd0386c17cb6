/*
 * Links a slider to a stored setting, saved in PlayerPrefs under the GameObject's name. Start
 * restores the value, or defaultValue if none is stored. Changes made while the menu state is
 * active are applied, and saving is delayed until the slider has been still for a moment.
 */
using UnityEngine;

public class SliderControl : MonoBehaviour
{
	private UISlider slider;
	
	public float defaultValue;
	void Start ()
	{
		slider = GetComponent<UISlider> ();
		
		slider.value = PlayerPrefs.GetFloat (transform.name, defaultValue);
		
		
	}
	
	public void OnSliderChange ()
	{
		// Slider changes outside the Menu state are ignored.
		if (SceneManager.state != States.Menu) {
			return;
		}

		switch (transform.name) {
		case "Slider-Nota":
			// CancelInvoke followed by Invoke restarts the timer on every change, so saving and
			// repositioning happen only 0.6 s after the last move.
			CancelInvoke ("updateNotaPos");
			Invoke ("updateNotaPos", 0.6f);
			break;
		case "Slider-Bostel":
			// The bostel value and line update right away; only the save is delayed, by 0.5 s.
			BostelSliderToValue (slider.value);
			Sap.instance.adjustBosTelLine ();
			
			CancelInvoke ("updateBostelPos");
			Invoke ("updateBostelPos", 0.5f);
			break;
		}
	}

	void updateBostelPos()
	{
		
		PlayerPrefs.SetFloat (transform.name, slider.value);
		PlayerPrefs.Save ();
	}
	void updateNotaPos(){
		PlayerPrefs.SetFloat (transform.name, slider.value);
		NotaSliderToValue (slider.value);
		GameObject.Find ("Ud").BroadcastMessage ("updatePosition", false, SendMessageOptions.DontRequireReceiver);
	}




	
	/// <summary>
	/// Maps the slider inversely onto 0 to 100: a value of 0.25 gives bosTelPosDx 75.
	/// </summary>
	public static void BostelSliderToValue (float value)
	{
		Sap.bosTelPosDx = 100f * (1 - value);
	}

	
	/// <summary>
	/// Maps the slider onto 0.2 to 1.2: a value of 0.5 gives komadx 0.7.
	/// </summary>
	public static void NotaSliderToValue (float value)
	{
		Note.komadx = 0.2f + value;
	}
}
