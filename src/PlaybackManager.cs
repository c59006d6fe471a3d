/*
 * Holds a fastMode switch and a set of skip flags, and PropagateChange copies fastMode into every
 * skip flag. Headless runs turn fast mode on in Awake and enable a DialogExporter, and debug
 * builds toggle it with Left Alt.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class PlaybackManager : Singleton<PlaybackManager>
{
	/// <summary>
	/// The context menu item lets PropagateChange be run from the inspector after fastMode is
	/// edited by hand.
	/// </summary>
	[ContextMenuItem("PropagateChange", "PropagateChange")]
	public bool fastMode;
	
	/// <summary>
	/// Each flag can be set on its own in the inspector, but the next PropagateChange overwrites
	/// it.
	/// </summary>
	public bool skipMove;
	public bool skipGameplayMoving;
	public bool skipMoving;
	public bool skipLooking;
	public bool skipCamFollowing;
	
	public bool skipDialog;
	public bool skipNarrative;

	public bool skipWaiting;
	public bool skipCamMovement;
	public bool skipThrowingItem;
	public bool skipGameplayMultiTask;
	public bool skipGameplayActionBar;

	public bool skipCamLooking;

	public bool skipAvoidObstacles;

	public bool skipChoices;

	public bool skipShowingMap;

	public bool skipGameplaySwipe;

	public bool skipFadingSky;

	public bool skipLoading;

	public bool skipNotification;

	public bool skipGameplayDragDrop;
	
	#region Monobehaviour
	
	public override void Awake ()
	{
		base.Awake();

		if (IsHeadlessMode())
		{
			SetFastMode();
			
			var dialogExporter = Singleton<Game>.instance.GetOrSpawnChildComponent<DialogExporter>();
			
			dialogExporter.enabled = true;
		}
	}
	
	void Update ()
	{
		if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.LeftAlt))
		{
			SetFastMode(!fastMode);
		}
	}

	#endregion
	
	public void SetFastMode(bool on = true)
	{
		fastMode = on;
		PropagateChange();
		Debug.Log("fastMode="+fastMode);
	}
	
	private void PropagateChange()
	{
		skipMove = fastMode;
		skipGameplayMoving = fastMode;
		skipLooking = fastMode;
		skipMoving = fastMode;
		skipCamFollowing = fastMode;
		
		skipDialog = fastMode;
		skipNarrative = fastMode;

		skipWaiting = fastMode;
		skipGameplayMultiTask = fastMode;
		skipCamMovement = fastMode;
		skipGameplayActionBar = fastMode;
		skipCamLooking = fastMode;
		skipThrowingItem = fastMode;

		skipAvoidObstacles = fastMode;

		skipChoices = fastMode;

		skipShowingMap = fastMode;
		skipGameplaySwipe = fastMode;
		skipFadingSky = fastMode;
		skipLoading = fastMode;
		
		skipNotification = fastMode;
		skipGameplayDragDrop = fastMode;
	}

	public static bool IsHeadlessMode()
	{
		// True when a "Headless" PlayerPrefs key exists, whatever its value, or when there is no
		// graphics device, as in a run without graphics.
		return PlayerPrefs.HasKey("Headless") || SystemInfo.graphicsDeviceType == GraphicsDeviceType.Null;
	}
	
	public static float GetFastModeModifier
	{
		// 0 in fast mode and 1 otherwise, so a duration multiplied by it collapses to zero.
		get { return instance.fastMode ? 0f : 1f; }
	}
}
