/*
 * Extension methods that let any MonoBehaviour use the shared EventDispatcher.Instance. The
 * behaviour itself is not passed on, so listeners are identified only by event id and callback.
 */
using System;
using UnityEngine;

public static class EventDispatcherExtension
{
	public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
	{
		EventDispatcher.Instance.RegisterListener(eventID, callback);
	}

	public static void PostEvent(this MonoBehaviour listener, EventID eventID, object param)
	{
		EventDispatcher.Instance.PostEvent(eventID, param);
	}

	public static void PostEvent(this MonoBehaviour sender, EventID eventID)
	{
		// Posting without a parameter sends null to the listeners.
		EventDispatcher.Instance.PostEvent(eventID, null);
	}

	public static void RemoveListener(this MonoBehaviour sender, EventID eventID, Action<object> callback)
	{
		// Removal needs a callback equal to the one that was registered.
		EventDispatcher.Instance.RemoveListener(eventID, callback);
	}
}
