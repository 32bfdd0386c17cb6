using System;
using UnityEngine;

/// <summary>
/// Base of the dialogs. dispatchEvent hands the event and its data to the listener, if one is set.
/// </summary>
public class EventDispatcher : MonoBehaviour
{
	public Action<object, object> listener;

	public void dispatchEvent (object e)
	{
		dispatchEvent (e, null);
	}

	public void dispatchEvent (object e, object data)
	{
		if (listener != null) {
			listener (e, data);
		}
	}
}
