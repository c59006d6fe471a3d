/*
 * Drives the minimap. Each frame while a character is controlled, it places a top-down render
 * camera above that character, moves marker objects onto the transforms they follow, and maps
 * CameraZoom's value onto camera size, radar distance and marker scale. Markers live in two
 * dictionaries sharing the same string ids: one holds the MapMarker objects and the other the
 * transforms they follow. Static helpers on the singleton add, look up and remove markers. Raised
 * game events show the UI on move start, hide it on move end, and hide and later restore it around
 * world view, menu and talk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MinimapManager : Singleton<MinimapManager> {
	// User required
	public MovingRectTransform mobileUI;
	public Button showMinimap, hideMinimap;
	public MapCanvasController minimap;
	public Camera cameraRT;

	// Extras
	Transform _mapMarkersParent;

	// Checked by in code
	Vector3 originalPosMobile;
	/// <summary>
	/// Each flag records whether the UI was visible when its start event arrived, so the matching
	/// end event can restore that state.
	/// </summary>
	bool wasShowingUIBeforeWorldview, wasShowingUIBeforeMenu, wasShowingUIBeforeTalk;

	// Settings
	[ContextMenuItem("TestSetZoom", "TestSetZoom")] [Range(0f, 2f)]
	public float defaultZoom = 0.5f;
	public float maxOrthographicSize = 40;
	public float minOrthographicSzie = 20;
	public float minScale = 1;
	public float maxScale = 2;
	public float cameraHeight = 50;

	public bool allowMobileInput = true;

	/// <summary>
	/// Radar reach is half the orthographic size, so with the defaults it runs from 10 to 20.
	/// </summary>
	public float minRadarDist {
		get {
			return minOrthographicSzie / 2;
		}
	}

	public float maxRadarDist {
		get {
			return maxOrthographicSize / 2;
		}
	}

	void TestSetZoom() {
		SetMinimapZoom(defaultZoom);
	}

	public void ResetManager() {
		minimap.gameObject.SetActive(false);
		RemoveAllMarkers();
		SetMinimapZoom(defaultZoom);
	}

	Transform mapMarkersParent {
		get {
			if (_mapMarkersParent == null) {
				// The parent is created on first use under the minimap, so markers move and hide
				// with it.
				_mapMarkersParent = new GameObject("MapMarkers").transform;
				_mapMarkersParent.SetParent(minimap.transform);
			}
			return _mapMarkersParent;
		}
	}

	public override void Awake() {
		base.Awake();

		showMinimap.onClick.AddListener(OnClickShowMinimap);
		hideMinimap.onClick.AddListener(OnClickHideMinimap);


		var holder = transform.Find("MobileUI/MiniMap/MapInner/Cardials");
		holder.GetComponentInChildByName<Text>("North", false).text = LocalizationManager.Get("N", "N");
		holder.GetComponentInChildByName<Text>("South", false).text = LocalizationManager.Get("S", "S");
		holder.GetComponentInChildByName<Text>("West", false).text = LocalizationManager.Get("O", "W");
		holder.GetComponentInChildByName<Text>("East", false).text = LocalizationManager.Get("L", "E");
	}

	void Start() {
		// The starting position is kept so that ShowMinimap and HideMinimap can put the minimap
		// back before each slide.
		originalPosMobile = minimap.transform.position;
		HideUI();
	}

	void Update() {
		if (cameraRT.gameObject.activeInHierarchy && MoveManager.IsControlling) {
			// The rotation is fixed, looking straight down, so the map does not turn with the
			// character.
			cameraRT.transform.eulerAngles = new Vector3(90, 0, 0);
			cameraRT.transform.position = Singleton<MoveManager>.instance.currentCharacter.transform.position + Vector3.up * cameraHeight;
			UpdateMarkers();
			// Zoom is read from CameraZoom every frame, so while a character is controlled, values
			// set by LerpZoom or TestSetZoom are replaced on the next frame.
			SetMinimapZoom(CameraZoom.GetZoom());
		}
	}
	public bool IsShowingUI {
		get { return mobileUI.gameObject.activeSelf; }
	}

	void OnClickShowMinimap() {
		ShowMinimap();

		// This runs after ShowMinimap and overrides the button states it just set, so after the
		// click only the hide button shows, even when ShowMinimap returned early.
		showMinimap.gameObject.SetActive(false);
		hideMinimap.gameObject.SetActive(true);
	}

	void OnClickHideMinimap() {
		HideMinimap();

		// HideMinimap turns both buttons off, and this brings the show button back.
		showMinimap.gameObject.SetActive(true);
		hideMinimap.gameObject.SetActive(false);
	}

	public static void SetMinimapZoom(float zoom) {
		// Mathf.Lerp clamps zoom to the range 0 to 1. With the defaults, zoom 0.5 gives
		// orthographic size 30, radar distance 15 and scale 1.5.
		Singleton<MinimapManager>.instance.cameraRT.orthographicSize = Mathf.Lerp(Singleton<MinimapManager>.instance.minOrthographicSzie, Singleton<MinimapManager>.instance.maxOrthographicSize, zoom);
		Singleton<MinimapManager>.instance.minimap.radarDistance = Mathf.Lerp(Singleton<MinimapManager>.instance.minRadarDist, Singleton<MinimapManager>.instance.maxRadarDist, zoom);
		Singleton<MinimapManager>.instance.minimap.scale = Mathf.Lerp(Singleton<MinimapManager>.instance.minScale, Singleton<MinimapManager>.instance.maxScale, zoom);
	}

	/// <summary>
	/// With the defaults, a radar distance of 15 gives 0.5, 10 gives 0 and 20 gives 1.
	/// </summary>
	public static float GetZoom() {
		return Mathf.InverseLerp(Singleton<MinimapManager>.instance.minRadarDist, Singleton<MinimapManager>.instance.maxRadarDist, Singleton<MinimapManager>.instance.minimap.radarDistance);
	}

	public void LerpZoom(float initial = -1, float final = 1, float time = 1) {
		StartCoroutine(LerpingZoom(initial, final, time));
	}

	public IEnumerator LerpingZoom(float initial = -1, float final = 1, float time = 1) {
		float current = 0;

		// -1 means "start from the current zoom".
		if (initial == -1) {
			initial = GetZoom();
		}
		while (true) {
			current += Time.deltaTime;
			// Mathf.Lerp clamps the ratio at 1, so the step that passes time applies the final
			// zoom exactly before the coroutine ends.
			SetMinimapZoom(Mathf.Lerp(initial, final, current / time));
			if (current > time) {
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	void UpdateMarkers() {
		var keys = mapMarkers.Keys;
		foreach (var key in keys) {
			// It has target
			if (targets.ContainsKey(key)) {
				var target = targets[key];
				if (target != null) {
					// The target its still active on scene
					if (target.gameObject.activeInHierarchy) {
						mapMarkers[key].transform.position = target.position;
					} else {
						// If its not active, then remove the marker
						this.ExecuteNextFrame(() => {
							RemoveMarker(key);
						});
					}
				} else {
					// We have a problem, the marker still active but the target no, something wrong
				}
			} else {
				// There is no target, so we are going to keep showing older position assigned
				// Much better than not showing it (?)
			}
		}
	}
	Dictionary<string, Transform> targets = new Dictionary<string, Transform>();
	Dictionary<string, MapMarker> mapMarkers = new Dictionary<string, MapMarker>();

	public static MapMarker GetMarker(string id) {
		if (!Singleton<MinimapManager>.instance.mapMarkers.ContainsKey(id)) {
			Debug.Log("GetMarker failed dont exist id=" + id);
			return null;
		}
		return Singleton<MinimapManager>.instance.mapMarkers[id];
	}

	/// <summary>
	/// This moves the followed transform, not the marker. UpdateMarkers copies the new position
	/// while a character is controlled.
	/// </summary>
	public static bool SetMarker(string id, Vector3 pos) {
		if (!Singleton<MinimapManager>.instance.targets.ContainsKey(id)) {
			Debug.Log("Cant SetMarker id=" + id);
			return false;
		}
		Singleton<MinimapManager>.instance.targets[id].position = pos;
		return true;
	}

	public bool ExistMarker(string id) {
		return mapMarkers.ContainsKey(id);
	}

	public MapMarker AddMarker(string id, IconData iconData, Transform target = null, Vector3 dest = default(Vector3), bool hideOutOfRadius = true) {
		// A duplicate id leaves the existing marker untouched and returns null.
		if (mapMarkers.ContainsKey(id)) {
			print("mapMarker already exists id=" + id);
			return null;
		}
		if (target == null) {
			// Without a target, a new empty object at dest becomes the followed transform.
			target = new GameObject("TargetMiniMap_id_" + id).transform;
			target.position = dest;
		}
		targets.Add(id, target);

		MapMarker mapMarker = new GameObject(id).AddComponent<MapMarker>();
		mapMarker.transform.SetParent(mapMarkersParent);
		mapMarker.transform.position = target.position;
		mapMarker.hideOutOfRadius = hideOutOfRadius;
		mapMarker.markerSprite = iconData.sprite;
		mapMarker.colorTint = iconData.color;
		// Icon size is divided by 5, so an icon size of 16 gives a marker size of 3.2.
		mapMarker.markerSize = iconData.size / 5f;
		mapMarkers.Add(id, mapMarker);
		return mapMarker;
	}

	public static bool HasMarker(string id) {
		return Singleton<MinimapManager>.instance.mapMarkers.ContainsKey(id);
	}

	public static void RemoveAllMarkersWith(string regex) {
		var keys = Singleton<MinimapManager>.instance.mapMarkers.Keys.ToList();
		// Despite the parameter name, this is a plain substring test. The keys are copied to a
		// list first so removal does not disturb the dictionary's enumeration.
		keys.RemoveAll(k => !k.Contains(regex));
		foreach (var id in keys) {
			RemoveMarker(id);
		}
	}

	public static bool RemoveMarker(string id) {
		if (!Singleton<MinimapManager>.instance.mapMarkers.ContainsKey(id)) {
			Debug.Log("RemoveMarker failed dont exist id=" + id);
			return false;
		}
		var marker = Singleton<MinimapManager>.instance.mapMarkers[id];
		// A destroyed marker compares equal to null, so its entries are still dropped from both
		// dictionaries.
		if (marker != null) {
			UnityEngine.Object.Destroy(marker.gameObject);
		}
		Singleton<MinimapManager>.instance.mapMarkers.Remove(id);

		if (Singleton<MinimapManager>.instance.targets.ContainsKey(id)) {
			Singleton<MinimapManager>.instance.targets.Remove(id);
		}
		return true;
	}

	public static void RemoveAllMarkers() {
		// The keys are copied to an array because RemoveMarker modifies mapMarkers while the loop
		// runs.
		var array = Singleton<MinimapManager>.instance.mapMarkers.Keys.ToArray();
		foreach (var id in array) {
			RemoveMarker(id);
		}
	}

	public void ShowMinimap(bool force = false) {
		if (!allowMobileInput) {
			return;
		}
		if (minimap.HasITween()) {
			return;
		}
		minimap.transform.position = originalPosMobile;
		mobileUI.AnimateIn(minimap.rectTransform, Direction.Right, 0.3f, force);
		showMinimap.gameObject.SetActive(true);
		hideMinimap.gameObject.SetActive(false);
	}

	public void HideMinimap(bool instant = false) {
		if (minimap.HasITween()) {
			return;
		}
		minimap.transform.position = originalPosMobile;
		// Hiding slides out over 0.5 seconds, or at once when instant is set, and both buttons are
		// turned off.
		mobileUI.AnimateOut(minimap.rectTransform, Direction.Right, instant ? 0 : 0.5f);
		showMinimap.gameObject.SetActive(false);
		hideMinimap.gameObject.SetActive(false);
	}

	void ShowUI() {
		mobileUI.gameObject.SetActive(true);
	}

	void HideUI() {
		mobileUI.gameObject.SetActive(false);
	}

	public override void OnEventRaised(CustomHash hash) {
		base.OnEventRaised(hash);

		// Each check is independent, so only the block whose name matches the event runs.
		if (hash.Get<string>("event") == "OnWorldViewStart") {
			wasShowingUIBeforeWorldview = IsShowingUI;
			if (wasShowingUIBeforeWorldview) {
				HideUI();
			}
		}

		if (hash.Get<string>("event") == "OnWorldViewEnd") {
			if (wasShowingUIBeforeWorldview) {
				ShowUI();
			} else {
				HideUI();
			}
		}

		if (hash.Get<string>("event") == "OnShowMenu") {
			wasShowingUIBeforeMenu = IsShowingUI;
			if (wasShowingUIBeforeMenu) {
				HideUI();
			}
		}

		if (hash.Get<string>("event") == "OnHideMenu") {
			if (wasShowingUIBeforeMenu) {
				ShowUI();
			} else {
				HideUI();
			}
		}

		if (hash.Get<string>("event") == "OnStartTalk") {
			wasShowingUIBeforeTalk = IsShowingUI;
			if (wasShowingUIBeforeTalk) {
				HideUI();
			}
		}

		if (hash.Get<string>("event") == "OnEndTalk") {
			if (wasShowingUIBeforeTalk) {
				ShowUI();
			} else {
				HideUI();
			}
		}

		if (hash.Get<string>("event") == "OnMoveStart") {
			ShowUI();
			// Move start also points the minimap at the character that is now moving.
			minimap.playerTransform = Singleton<MoveManager>.instance.currentCharacter.transform;
		}

		if (hash.Get<string>("event") == "OnMoveEnd") {
			HideUI();
		}
	}
}
