/*
 * Class to handle scenario chunk
 * For exemple a wild plain with some spots where monsters can spawn
 * And chests with items etc.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each child container (PropsNear, PropsFar, Spots, SpotsArray, Items, SpawnItems, MoveArea) is
/// found by name or created on first access. Start hides near content and restores saved prop
/// states. Show(true) triggers one-time generation of characters and items.
/// </summary>
public class ScenarioChunk : MonoBehaviour
{
	public bool IsInterior = false;
	/// <summary>
	/// Set by Initialize so that character and item generation runs at most once per instance,
	/// however often Show(true) is called.
	/// </summary>
	bool initialized = false;

	// PROPERTIES
	// --------------------------------------------------------------------------------
	public string GetTitleLocalized { get { return GetTitle.LocalizedValue; } }

	/// <summary>
	/// The default title uses the GameObject name for both values of DataLocalized. The property is
	/// virtual so a subclass can return another title.
	/// </summary>
	public virtual DataLocalized GetTitle { get { return new DataLocalized(name, name); } }

	Transform _propsNear;
	/// <summary>
	/// Looks up a child named PropsNear once and caches it, creating an empty child parented to
	/// this chunk if none exists, so the getter never returns null. The other container properties
	/// below follow the same find-or-create pattern.
	/// </summary>
	public Transform propsNear
    {
		get
		{
			// Unity's overloaded null check also treats a destroyed cached Transform as null, so a
			// destroyed container is looked up or recreated on the next access.
			if (_propsNear == null)
				_propsNear = transform.Find("PropsNear");
			if (_propsNear == null)
			{
				_propsNear = new GameObject("PropsNear").transform;
				_propsNear.SetParent(transform);
			}
			return _propsNear;
		}
	}

	Transform _propsFar;
	public Transform propsFar
    {
		get
		{
			if (_propsFar == null)
				_propsFar = transform.Find("PropsFar");
			if (_propsFar == null)
			{
				_propsFar = new GameObject("PropsFar").transform;
				_propsFar.SetParent(transform);
			}
			return _propsFar;
		}
	}

	Transform _spotsParent;
	/// <summary>
	/// Holds single named spots, read by HasSpot, FindSpotTransform and FindSpotPos/FindSpotRot.
	/// </summary>
	public Transform spotsParent
	{
		get
		{
			if (_spotsParent == null)
				_spotsParent = transform.Find("Spots");
			if (_spotsParent == null)
			{
				_spotsParent = new GameObject("Spots").transform;
				_spotsParent.SetParent(transform);
			}
			return _spotsParent;
		}
	}

	Transform _spotsArrayParent;
	/// <summary>
	/// Holds named groups whose children form a set of spots, read by the FindSpotsArray and
	/// FindSpotArray methods.
	/// </summary>
	public Transform spotsArrayParent
	{
		get
		{
			if (_spotsArrayParent == null)
				_spotsArrayParent = transform.Find("SpotsArray");
			if (_spotsArrayParent == null)
			{
				_spotsArrayParent = new GameObject("SpotsArray").transform;
				_spotsArrayParent.SetParent(transform);
			}
			return _spotsArrayParent;
		}
	}

	Transform _itemsParent;
	/// <summary>
	/// Children of Items act as markers for GenerateItems: each child's name is passed as the item
	/// name and its world position as the spawn position.
	/// </summary>
	public Transform GetItemsParent
	{
		get
		{
			if (_itemsParent == null)
			{
				_itemsParent = transform.Find("Items");
				if (_itemsParent == null)
				{
					_itemsParent = new GameObject("Items").transform;
					_itemsParent.SetParent(transform);
				}
			}
			return _itemsParent;
		}
	}

	Transform _spawnItemsParent;
	/// <summary>
	/// Show toggles this container's active state, and GetItems reads the Item components under it.
	/// </summary>
	public Transform SpawnItemsParent
	{
		get
		{
			if (_spawnItemsParent == null)
			{
				_spawnItemsParent = transform.Find("SpawnItems");
				if (_spawnItemsParent == null)
				{
					_spawnItemsParent = new GameObject("SpawnItems").transform;
					_spawnItemsParent.SetParent(transform);
				}
			}
			return _spawnItemsParent;
		}
	}

	Transform _moveAreaParent;
	public Transform moveAreaParent
	{
		get
		{
			if (_moveAreaParent == null)
				_moveAreaParent = transform.Find("MoveArea");
			if (_moveAreaParent == null)
			{
				_moveAreaParent = new GameObject("MoveArea").transform;
				_moveAreaParent.SetParent(transform);
			}
			return _moveAreaParent;
		}
	}

    /// <summary>
    /// Unlike moveAreaParent, this does not create MoveArea. Without it the result is an empty
    /// list, and colliders on inactive children are included.
    /// </summary>
    public List<BoxCollider> GetMoveAreaColliders()
    {
		var area = transform.Find("MoveArea");
		if (area == null)
			return new List<BoxCollider>();
		else
			return area.GetComponentsInChildren<BoxCollider>(true).ToList();
    }

	/// <summary>
	/// Builds a new list on each access, including inactive items. Accessing it also creates
	/// SpawnItems if that child is missing.
	/// </summary>
	public List<Item> GetItems { get { return SpawnItemsParent.GetComponentsInChildren<Item>(true).ToList(); } }

	BoxCollider _boxCollider;
	/// <summary>
	/// When the chunk has no BoxCollider, one is added and sized to 100 on each local axis. Start
	/// disables it.
	/// </summary>
	public BoxCollider GetBoxCollider
	{
		get
		{
			if (_boxCollider == null)
			{
				_boxCollider = GetComponent<BoxCollider>();
				if (_boxCollider == null)
				{
					_boxCollider = this.GetOrAddComponent<BoxCollider>();
					_boxCollider.size = Vector3.one * 100;
				}
			}
			return _boxCollider;
		}
	}


	// PERSISTENCE
	// --------------------------------------------------------------------------------
	[System.Serializable]
	public class ChunkPersistence
	{
		/// <summary>
		/// The full PlayerPrefs key is this prefix, an underscore and the chunk name, so each chunk
		/// name has one saved entry. For example, a chunk named Forest uses
		/// ChunkPersistence_Forest.
		/// </summary>
		public static string key = "ChunkPersistence";
		/// <summary>
		/// Maps a prop path, in the form FindProp accepts, to its saved active state.
		/// </summary>
		public StrBoolDictionary propsActive = new StrBoolDictionary();
	}

	public ChunkPersistence LoadPersitence()
	{
		var savedPersitence = PlayerPrefs.GetString(ChunkPersistence.key + "_" + name);
		if (savedPersitence != string.Empty)
			Debug.Log("ChunkPersistence Loading=" + savedPersitence);
		// If the stored text parses to null, a fresh empty persistence object is used, so callers
		// always receive an object.
		var persistence = JsonUtility.FromJson<ChunkPersistence>(savedPersitence);
		if (persistence == null)
			persistence = new ChunkPersistence();
		return persistence;
	}

	public void SavePersistence(ChunkPersistence persistence)
	{
		// Serializes with pretty printing and stores the result under the same key that
		// LoadPersitence reads.
		var jsonPersistence = JsonUtility.ToJson(persistence, true);
		if (jsonPersistence != string.Empty)
			Debug.Log("ChunkPersistence Saving=" + jsonPersistence);
		PlayerPrefs.SetString(ChunkPersistence.key + "_" + name, jsonPersistence);
	}

	public void InitializePropActivePersistence()
	{
		var persitence = LoadPersitence();
		// Replays each saved state without rescaling and without writing back, because persistence
		// is passed as false.
		foreach (var propActive in persitence.propsActive)
			SetPropActive(propActive.Key, propActive.Value,
				default(Vector3), false);
	}

	/// <summary>
	/// Applies the state, then reloads the saved entry, updates or inserts the path and saves it. A
	/// prop that is not found still has its state saved, because SetPropActive just returns.
	/// </summary>
	public void SetPropActivePersistence(string propPath, bool on)
	{
		// This call must pass false: passing true would call back into this method without end.
		SetPropActive(propPath, on,
			default(Vector3), false);
		var persistence = LoadPersitence();
		if (persistence.propsActive.ContainsKey(propPath))
			persistence.propsActive[propPath] = on;
		else
			persistence.propsActive.Add(propPath, on);
		SavePersistence(persistence);
	}
	public virtual void Start()
	{
		gameObject.layer = LayerMask.NameToLayer("ScenarioChunk");
		// When the active scene is not named Game, StageManager.LoadGame is called.
		if (SceneManager.GetActiveScene().name != "Game")
		{
			Debug.Log("Game not active scene? reloading!");

			StageManager.LoadGame(-1, -1);
		}
		GetBoxCollider.enabled = false;
		// In far mode, near props and spawn items are off and far props are on. No generation
		// happens yet.
		Show(false);
		// Runs after Show so that saved per-prop states are set on the props themselves. These
		// states are independent of their container's active flag.
		InitializePropActivePersistence();
	}

    void OnEnable()
    {
		// Notifies ScenarioManager on every enable, and OnDisable notifies it on every disable.
		ScenarioManager.OnLoadingScenario(this);
    }

    void OnDisable()
    {
		ScenarioManager.OnUnloadingScenario(this);
    }

	public void Show(bool isNear)
	{
		// Generation happens only on the first near showing.
		if (isNear)
			Initialize();
		propsNear.gameObject.SetActive(isNear);
		propsFar.gameObject.SetActive(true);
		// No spawn in battle mode
		SpawnItemsParent.gameObject.SetActive(isNear && MoveManager.IsControlling);
    }

	/// <summary>
	/// A default (zero) scale means the current scale is kept, so this call cannot scale a prop to
	/// exactly zero. A missing prop is ignored after FindProp logs it.
	/// </summary>
	public void SetPropActive(string propPath, bool on, Vector3 scale = default(Vector3), bool persistence = false)
    {
		var prop = FindProp(propPath);
		if (prop == null)
			return;
		if (scale != default(Vector3))
			prop.transform.localScale = scale;
		prop.SetActive(on);
		if (persistence)
			SetPropActivePersistence(propPath, on);
	}

	/// <summary>
	/// Affects every match under near props, or under far props only when near has none. This
	/// method never saves its changes.
	/// </summary>
	public void SetPropsActive(string propPath, bool on, Vector3 scale = default(Vector3))
	{
		var props = FindProps(propPath);
		if (props == null)
			return;
		props.ForEach(p =>
		{
			p.SetActive(on);
			if (scale != default(Vector3))
				p.transform.localScale = scale;
		});
	}

	public GameObject FindProp(string propPath)
	{
        // An empty path returns null without logging. Transform.Find accepts slash-separated
        // paths, and near props are searched first, so a path present in both containers resolves
        // to the near one.
        if (propPath == string.Empty)
            return null;
        var t = propsNear.Find(propPath);
        if (t == null)
            t = propsFar.Find(propPath);
		if (t != null)
			return t.gameObject;
		Debug.Log("FindProp fail propPath=" + propPath);
		return null;
	}

	public List<GameObject> FindProps(string propPath)
	{
		var props = propsNear.FindChildren(propPath).ToGameObjects();
        if (props == null || props.Count == 0)
            props = propsFar.FindChildren(propPath).ToGameObjects();
        if (props != null && props.Count > 0)
			return props;
		Debug.Log("GetProps fail propPath=" + propPath);
		return null;
	}

	public Vector3 FindPropPos(string propPath)
	{
		var prop = FindProp(propPath);
		if (prop == null)
		{
			Debug.Log("prop not found=" + propPath);
			// A missing prop yields Vector3.zero, which a caller cannot tell apart from a prop at
			// the world origin.
			return Vector3.zero;
		}
		return prop.transform.position;
	}

	public bool HasSpot(string spot)
	{
		return spotsParent.GetComponentInChildByName<Transform>(spot) != null;
	}

	public bool HasSpotArray(string spot)
	{
		return spotsArrayParent.GetComponentInChildByName<Transform>(spot) != null;
	}

	public Vector3 FindSpotPos(string spot)
    {
        var t = FindSpotTransform(spot);
        if (t == null)
        {
            Debug.Log($"GetSpotPos failed spot={spot} chunk={name}");
            return Vector3.zero;
        }
        return t.position;
    }
	/// <summary>
	/// Returns world-space Euler angles of the spot, or zero when the spot is missing.
	/// </summary>
	public Vector3 FindSpotRot(string spot)
    {
        var t = FindSpotTransform(spot);
        if (t == null)
		{
            Debug.Log($"GetSpotPos failed spot={spot} chunk={name}");
			return Vector3.zero;
		}
		return t.eulerAngles;
	}

	public Transform FindSpotTransform(string spot)
	{
		// Returns null when no spot matches, without logging.
		return spotsParent.GetComponentInChildByName<Transform>(spot);
	}

	/// <summary>
	/// Finds the transform of the spot array object.
	/// </summary>
	/// <returns>The spot array transform.</returns>
	/// <param name="spotArray">Spot array.</param>
	public Transform FindSpotArrayTrans(string spotArray)
	{
		var spotArrayParent = spotsArrayParent.GetComponentInChildByName<Transform>(spotArray);
		if (spotArrayParent == null)
		{
			Debug.Log("spotArray not found=" + spotArray);
			return null;
		}
		return spotArrayParent;
	}

	public Transform[] FindSpotsArrayTrans(string spotArray)
	{
		var spotArrayParent = FindSpotArrayTrans(spotArray);
		// An empty array is returned when the group is missing, so callers can iterate without a
		// null check.
		if (spotArrayParent == null)
			return new Transform[0];
		return spotArrayParent.GetChildren().ToArray();
	}

	public Vector3[] FindSpotsArrayPos(string spotArray)
	{
		var spotArrayParent = FindSpotArrayTrans(spotArray);
		if (spotArrayParent == null)
			return new Vector3[0];
		return spotArrayParent.GetChildren().ToPositionArray();
	}

	public Vector3[] FindSpotArrayRot(string spotArray)
	{
		Transform spot_array_parent = FindSpotArrayTrans(spotArray);
		if (spot_array_parent == null)
			return new Vector3[0];
		return spot_array_parent.GetChildren().ToRotationArray();
	}

	#region Generate
	/// <summary>
	/// Characters are generated before items.
	/// </summary>
	public void Initialize()
	{
		if (initialized)
			return;
		initialized = true;
		Debug.Log("Initialize chunk=" + name);
		GenerateCharacters();
		GenerateItems();
	}

	/// <summary>
	/// Empty here. A subclass can override it to place characters.
	/// </summary>
	public virtual void GenerateCharacters()
	{
	}

	public virtual void GenerateItems()
	{
		// The count is read once before the loop. The id appends the index directly to the child
		// name, so chunk Forest with child Chest at index 2 gives Forest_Chest2.
		for (int count = GetItemsParent.childCount, index = 0; index < count; ++index)
		{
			var spot = GetItemsParent.GetChild(index);
			var key = name + "_" + spot.name + index;
			// Generated items are parented to the chunk root, not to Items or SpawnItems.
			ItemManager.GenerateItem(spot.name, spot.position,
				parent: transform, id: key);
		}
	}
	#endregion

	#region Executing
    /// <summary>
    /// StartCoroutine with a string starts a coroutine method of that name on this component.
    /// Yielding it makes the caller wait until it finishes, whereas Execute starts it without
    /// waiting.
    /// </summary>
    public IEnumerator Executing(string method)
    {
        yield return StartCoroutine(method);
    }

    public void Execute(string method)
    {
		StartCoroutine(method);
    }
	#endregion

	// ENTER_EXIT
	// --------------------------------------------------------------------------------
	public virtual void OnEnterScenarioPortal(ScenarioPortal portal, bool isFront) { }

    public virtual void OnExitScenarioPortal(ScenarioPortal portal, bool isFront) {}
}
