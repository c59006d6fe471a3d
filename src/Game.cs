/*
 * Keeps the list of subscribed Manager instances and rebroadcasts each event hash to them in list
 * order. Subscribe and Unsubscribe do nothing while no Game instance exists, and Subscribe ignores
 * duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : Singleton<Game> {

	RectTransform _rectTransform;
	public new RectTransform rectTransform{
		get{ 
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform> ();
			return _rectTransform;
		}
	}


	[HideInInspector]
	public List<Manager> managers = new List<Manager>();

	public static void Subscribe(Manager manager) {
		if (instance == null)
			return;
		if (!instance.managers.Contains (manager)) {
			instance.managers.Add (manager);
		}
	}
	public static void Unsubscribe(Manager manager) {
		if (instance == null)
			return;
		if (instance.managers.Contains (manager)) {
			instance.managers.Remove (manager);
		}
	}

	public void RaiseEventManagers(CustomHash hash) {
		// Destroyed managers compare equal to null and are skipped.
		foreach (Manager manager in managers) {
			if (manager != null) {
				manager.OnEventRaised (hash);
			}
		}
	}

}
