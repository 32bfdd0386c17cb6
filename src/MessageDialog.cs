/*
 * Simple message dialog with a title, text and an OK label. create fills in the texts, pops the
 * sprite in and registers close as the back action; close shrinks it and then disable hides it and
 * dispatches DISMISSED.
 */
using UnityEngine;

public class MessageDialog : EventDispatcher
{

	public static GameObject prefab;

	public GameObject sprite;
	public UILabel label, title, okBut;

	public static int DISMISSED = 0;

	public MessageDialog ()
	{


	}

	public static MessageDialog create (string title, string message)
	{
		return create (title, message, "OK");
	}

	public static MessageDialog create (string title, string message, string ok)
	{

		// The component on prefab itself is filled in and shown; no copy is made, so a second
		// create reuses the same dialog and replaces its texts.
		MessageDialog md = prefab.GetComponent<MessageDialog> ();

		md.label.text = message;
		md.title.text = title;
		md.okBut.text = ok;
		NGUITools.SetActive (md.gameObject, true);
		TweenScale tSc = md.transform.FindChild ("Sprite").gameObject.GetComponent<TweenScale> ();

		tSc.ResetToBeginning ();
		tSc.PlayForward ();

		SceneManager.addBackButtonAction (md.close);

		return md;
	
	}

	public void close ()
	{

		Transform t = transform.FindChild ("Sprite");
		
		Prime31.GoKitLite.GoKitLite.instance
			.scaleTo (t, 0.25f, Vector3.one * 0.5f, 0.0f, Prime31.GoKitLite.GoKitLiteEasing.Back.EaseIn, false)
				.setCompletionHandler ((transform) => {
					disable ();
				});

		SceneManager.removeBackButtonAction (8);

	}

	public void disable ()
	{
		NGUITools.SetActive (this.gameObject, false);
		// Listeners receive event DISMISSED with the value 1.
		dispatchEvent (DISMISSED,1);

	}


}
