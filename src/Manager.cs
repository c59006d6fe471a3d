/*
 * Base for managers that talk through Game: enabling subscribes to Game's broadcast and, after a
 * 0.01 s delay, to scene loads; disabling removes both. RaiseEvent packs alternating keys and
 * values into a CustomHash for every subscribed manager, and OnEventRaised forwards each hash to
 * an optional callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Manager : ILocalizable {

	public delegate void OnEventRaisedCallback(CustomHash hash);
	public OnEventRaisedCallback onEventRaisedCallback;

	public override void OnEnable() {
		base.OnEnable();
		Game.Subscribe (this);
		this.ExecuteIn (0.01f, () => {
			SceneManager.sceneLoaded += OnSceneLoaded;
		});
	}

	public override void OnDisable() {
		base.OnDisable();
		Game.Unsubscribe (this);
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	public void OnDestroy() {
		
	}

	public virtual void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
	}

	#region Events

	public void RaiseEvent(params object[] args) {
		Game.instance.RaiseEventManagers (new CustomHash (args));
	}

	public virtual void OnEventRaised(CustomHash hash) {
		if(onEventRaisedCallback != null)
			onEventRaisedCallback (hash);
	}

	#endregion
}
