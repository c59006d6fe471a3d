/*
 * Central static access point for a scene made of additively loaded region and chunk scenes,
 * running on the single scene instance reached through `instance`. Baked per-location chunk
 * metadata is parsed once from a JSON text resource and cached for every caller. Loaded chunks
 * register themselves through `OnLoadingScenario` and `OnUnloadingScenario`, so live lookups see
 * only chunks whose scenes are present. Most spot lookups try those live chunks first and then
 * fall back to the baked metadata of the current region's location. Timed operations run as
 * coroutines on the instance, and their durations are scaled by
 * `PlaybackManager.GetFastModeModifier`.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ScenarioManager : Singleton<ScenarioManager> {

    //inputs
    public bool allowChangeChunkSettingsOnChangeCamView;
    /// <summary>
    /// Holds `currentChunks`, the name-keyed registry that every live lookup and the load and
    /// unload checks read, so it must be assigned before any of those run.
    /// </summary>
    public ChunkController chunkController;

    //outputs
	private static LocationMetaChunkDictDictionary _metaRegions;
	/// <summary>
	/// Lazily parses the baked resource on first access and keeps the result in a static field, so
	/// it lives for the whole domain. When the resource is absent, an empty dictionary is cached
	/// instead, and every location lookup then logs and yields null.
	/// </summary>
	public static LocationMetaChunkDictDictionary metaRegions{ 
		get{ 
			if (_metaRegions == null) {
				TextAsset scenarioBakedMetaRegions = Resources.Load<TextAsset> ("Utils/scenario-bake");
				if (scenarioBakedMetaRegions != null) {
					string json = scenarioBakedMetaRegions.text;
					_metaRegions = JsonUtility.FromJson<LocationMetaChunkDictDictionary>(json);
				} else {
					_metaRegions = new LocationMetaChunkDictDictionary ();
				}
			}
			return _metaRegions;
		}
	}
    /// <summary>
    /// Assigned only by `LoadingRegion`. It selects which location's baked metadata `GetMetaChunks`
    /// returns.
    /// </summary>
    public static Region currentRegion;
    /// <summary>
    /// Evaluated on every access, with no caching. It returns null when the current location has no
    /// baked entry, and `Location.None` is used when no region is loaded.
    /// </summary>
    public static StrMetaChunkDictionary GetMetaChunks{
        get{
            return GetMetaRegion(currentLocation);
        }
    }
    public static Location currentLocation{
        get{
            if (currentRegion == null)
                return Location.None;

            return currentRegion.location;
        }
    }

    [HideInInspector]
    public Vector2 canvasSize;

    public override void Awake()
    {
        base.Awake();

        // Records the size of this object's `RectTransform` once, at startup.
        canvasSize = GetComponent<RectTransform>().GetSize();
    }
  
    /// <summary>
    /// Logs and returns null for a location missing from the baked data, rather than throwing.
    /// </summary>
    public static StrMetaChunkDictionary GetMetaRegion(Location location)
    {
        if (!metaRegions.ContainsKey(location))
        {
            Debug.Log("MetaRegion not found=" + location);
            return null;
        }
        return metaRegions[location];
    }

    /// <summary>
    /// Returns null when the current location has no metadata or the chunk name is absent from it.
    /// Callers below turn that null into a zero vector or an empty array.
    /// </summary>
    public static MetaChunk GetMetaChunk(string chunkName)
    {	
        if (GetMetaChunks == null)
        {
            Debug.Log("no region meta chunk!");
            return null;
        }
        if (!GetMetaChunks.ContainsKey(chunkName))
        {
            Debug.Log("Chunk not found=" + chunkName);
            return null;
        }
        return GetMetaChunks[chunkName];
    }

    ///////////////////////////
    //Regions
    public static void SetShowRegionProp(string path, bool on)
    {
        // Requires a loaded region, and the path must resolve under its transform.
        currentRegion.transform.Find(path).gameObject.SetActive(on);
    }

    public static void LoadRegion(string regionName)
    {
        // Fire-and-forget. It needs the singleton instance to exist and be active so that the
        // coroutine can run.
        instance.StartCoroutine(LoadingRegion(regionName));
    }
    public static IEnumerator LoadingRegion(string regionName, bool instant = false)
    {
        // If the requested region is already current, nothing happens. A different region is torn
        // down first.
        if (currentRegion != null)
        {
            if (currentRegion.name == regionName)
            {
                print("Region already loaded=" + regionName);
                yield break;
            }
            //dif of the new we need to unload it
            print("Loading different region deleting=" + currentRegion.name);
            // Both unload calls must run before `currentRegion` is replaced. Each starts its
            // coroutine synchronously, so the old region's scene name is read now, and
            // `UnloadAllScenarios` picks chunks from the old region's location. The short wait
            // that follows gives those unloads a head start and does not await them.
            UnloadCurrentRegion();
            UnloadAllScenarios();
            yield return new WaitForSeconds(.2f);
        }

        if (instant)
        {
            // A synchronous `LoadScene` finishes only on the next frame. The fixed 0.1s wait after
            // either branch leaves time for the scene's objects to appear before
            // `GameObject.Find`.
            UnityEngine.SceneManagement.SceneManager.LoadScene(regionName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        else
        {
            var async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(regionName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
            yield return async;
        }
        yield return new WaitForSeconds(.1f);

        // The region scene must contain an active object named exactly like the scene. Otherwise
        // `currentRegion` keeps its previous value and only a log is written.
        GameObject newRegion = GameObject.Find(regionName);
        if (newRegion != null)
        {
            currentRegion = newRegion.GetComponent<Region>();
        }
        else
            Debug.Log("failed to find loaded region=" + regionName);
    }

    public static void UnloadCurrentRegion()
    {
        instance.StartCoroutine(UnloadingCurrentRegion());
    }
    public static IEnumerator UnloadingCurrentRegion()
    {
        if (currentRegion != null)
        {
            // Unloads by the region object's name, which relies on that name matching the scene
            // name as in `LoadingRegion`.
            var async = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(currentRegion.name);
            yield return async;
        }
        else
            Debug.Log("Unload REgion, no region to unload");
    }

    //////////////////////////////
    //Game functions
    public static Vector3 GetSpotRot(string chunk, string spot)
    {
        // A missing chunk yields `Vector3.zero`, which callers cannot tell apart from a spot at
        // the origin.
        var meta = GetMetaChunk(chunk);
        if (meta == null)
        {
            Debug.Log("metachunk not found=" + chunk);
            return Vector3.zero;
        }
        return meta.GetSpotRot(spot);
    }

    public static Vector3[] GetSpotsPos(string chunk, string[] spots)
    {
        // The result always has the same length as `spots`. Any unresolved entry stays zero.
        Vector3[] poss = new Vector3[spots.Length];

        for(int i = 0; i < spots.Length; i++){
            poss[i] = GetSpotPos(chunk, spots[i]);
        }
        return poss;
    }
    public static Vector3 GetSpotPos(string chunk, string spot)
    {

        var meta = GetMetaChunk(chunk);
        if (meta == null)
        {
            Debug.Log("metachunk not found=" + chunk);
            return Vector3.zero;
        }
        return meta.GetSpotPos(spot);
    }

    public static Vector3[] GetSpotsArrayRot(string chunk, string spot)
    {
        var meta = GetMetaChunk(chunk);

        // Indexes straight into the metadata, so the chunk must exist in the current location's
        // metadata.
        return meta.GetSpotArrayRot(spot);
    }

    public static Vector3 GetSpotsArrayRot(string chunk, string spot, int index)
    {
        return GetSpotsArrayRot(chunk, spot)[index];
    }

    public static Vector3 GetSpotsArrayPos(string chunk, string spot, int index)
    {
        var positions = GetSpotsArrayPos(chunk, spot);
        // A missing chunk yields an empty array rather than null, so the range check below is what
        // catches it. For example, with 3 positions, index 3 or -1 returns zero.
        if(positions == null)
        {
            Debug.Log("failed to find spot array=" + spot + " chunk=" + chunk);
            return Vector3.zero;
        }
        if(index >= positions.Length || index < 0)
        {
            Debug.Log("failed to find spot array=" + spot + " chunk=" + chunk+ " wrong index=" + index);
            return Vector3.zero;
        }
        return positions[index];
    }

    public static Vector3[] GetSpotsArrayPos(string chunk, string spot)
    {
        var meta = GetMetaChunk(chunk);
        if(meta == null)
        {
            Debug.Log("scenario=" + chunk);
            // An empty array, not null, signals that the chunk was not found.
            return new Vector3[0];
        }

        return meta.GetSpotsArrayPos(spot);
    }

    public static Vector3 FindSpotPos(string spot)
    {
        // Live chunk data wins over baked data. The first chunk in enumeration order that owns the
        // name is used, so duplicate spot names across chunks resolve by that order.
        foreach (var chunk in instance.chunkController.currentChunks.Values)
        {
            if (chunk.HasSpot(spot))
            {
                return chunk.FindSpotPos(spot);
            }
        }
        // Fallback to the baked metadata, which requires the current location to have a metadata
        // entry.
        foreach (var meta in GetMetaChunks.Values)
        {
            if (meta.HasSpot(spot))
            {
                return meta.spots[spot].spot;
            }
        }

        Debug.Log("Didnt find spot=" + spot);
        return Vector3.zero;
    }

    public static Vector3[] FindSpotsPos(string[] spots){
        // Resolves each name independently, so the spots may come from different chunks.
        Vector3[] poss = new Vector3[spots.Length];
        for(int i = 0; i < spots.Length; i++){
            poss[i] = FindSpotPos(spots[i]);
        }        
        return poss;
    }

    public static Vector3 FindSpotRot(string spot)
    {
        // Uses the same search order as `FindSpotPos`: live chunks first, then baked metadata.
        foreach (var chunk in instance.chunkController.currentChunks.Values)
        {
            if (chunk.HasSpot(spot))
            {
                return chunk.FindSpotRot(spot);
            }
        }
        foreach (var meta in GetMetaChunks.Values)
        {
            if (meta.HasSpot(spot))
            {
                return meta.GetSpotRot(spot);
            }
        }

        Debug.Log("Didnt find spot=" + spot);
        return Vector3.zero;
    }

    public static Vector3[] FindSpotsArrayPos(string spotArray){
        // Uses the same two-stage search, returning the first array found with this name. An empty
        // array means no match.
        foreach (var chunk in instance.chunkController.currentChunks.Values)
        {
            if (chunk.HasSpotArray(spotArray))
            {
                return chunk.FindSpotsArrayPos(spotArray);
            }
        }
        foreach (var meta in GetMetaChunks.Values)
        {
            if (meta.HasSpotsArray(spotArray))
            {
                return meta.spotsArray[spotArray].spots;
            }
        }

        Debug.Log("Didnt find spotArray=" + spotArray);
        return new Vector3[0];
    }

    public static Vector3[] FindSpotsArrayRot(string spotArrayName){

        foreach (var chunk in instance.chunkController.currentChunks.Values)
        {
            if (chunk.HasSpotArray(spotArrayName))
            {
                return chunk.FindSpotArrayRot(spotArrayName);
            }
        }
        foreach (var meta in GetMetaChunks.Values)
        {
            if (meta.HasSpotsArray(spotArrayName))
            {
                // Returns the baked rotations array for the first metadata chunk with this array
                // name, after live chunks were checked.
                return meta.spotsArray[spotArrayName].spotsRotation;
            }
        }

        Debug.Log("Didnt find spotArray=" + spotArrayName);
        return new Vector3[0];
    }

    public static Vector3 GetNearestSpotArrayChild(string spot, string chunk, Vector3 pos)
    {
        // Looks up the positions here for the returned value, and `GetNearestSpotArrayChildIndex`
        // looks them up again to pick the index.
        var positions = GetSpotsArrayPos(chunk, spot);
        if (positions == null)
        {
            return default(Vector3);
        }

        int index = GetNearestSpotArrayChildIndex(spot, chunk, pos);
        if (index < 0)
        {
            return default(Vector3);
        }
        return positions[index];
    }

    /// <summary>
    /// Only positions closer than 1000 units can be picked. With none in range, `closest` stays at
    /// the origin, and `IndexOf` then returns -1 unless some entry is exactly zero. For example,
    /// positions {(2000,0,0)} queried from the origin give -1. When positions are equal, `IndexOf`
    /// returns the first match.
    /// </summary>
    public static int GetNearestSpotArrayChildIndex(string spot, string chunk, Vector3 pos)
    {
        var positions = GetSpotsArrayPos(chunk, spot);
        if (positions == null)
        {
            return -1;
        }

        float lastDist = 1000f;
        Vector3 closest = new Vector3();
        foreach (Vector3 position in positions)
        {
            float dist = Vector3.Distance(position, pos);
            if (dist < lastDist)
            {
                lastDist = dist;
                closest = position;
            }
        }
        // Only logs. The index lookup below still runs on the zero vector.
        if (closest == default(Vector3))
        {
            Debug.Log("__GetNearestSpotArrayChild failed!");
        }

        return positions.ToList().IndexOf(closest);
    }

    //PROP
    public static void HideTerrainDetails(string prop="", float duration=30f, float final=0f, float initial=-1f, bool initialCurrent=false, float delay=0f)
    {
        // The wrapper's parameter order differs from the coroutine's (delay, initial and final are
        // reordered), so arguments are forwarded positionally in the coroutine's order.
        instance.StartCoroutine(HidingTerrainDetails(prop, duration, delay, initial, initialCurrent, final));
    }

    public static IEnumerator HidingTerrainDetails(string prop="", float duration=30f, float delay=0f, float initial = -1f, bool initialCurrent=false, float final = 0f)
    {
        // Searches every loaded chunk by prop name alone. The prop must also carry a `Terrain`
        // component.
        var propInstance = GetProp(prop);
        if(propInstance == null)
        {
            Debug.Log("HidingTerrainDetailsFailed prop="+prop);
            yield break;
        }

        Terrain terrain = propInstance.GetComponent<Terrain>();
        float currentTime = 0;

        // Starts from the terrain's present detail distance. Otherwise `initial` is used as
        // passed, including its default of -1.
        if (initialCurrent)
            initial = terrain.detailObjectDistance;

        // Fast mode shortens both the delay and the fade. For example, a modifier of 0.5 turns a
        // 30s fade into 15s.
        delay *= PlaybackManager.GetFastModeModifier;
        duration *= PlaybackManager.GetFastModeModifier;

        if(delay > 0)
            yield return new WaitForSeconds(delay);

        while (true)
        {
            // A zero duration gives `lerp` = 1 on the first pass and exits at once. For duration
            // 2, initial 80 and final 0, time 0.5 gives `lerp` 0.25 and a distance of 60.
            float lerp = duration == 0 ? 1 : currentTime / duration;
            terrain.detailObjectDistance = Mathf.Lerp(initial, final, lerp);

            // The loop ends on the first frame whose accumulated time reaches `duration`, and the
            // final value is written explicitly there.
            if (currentTime >= duration)
            {
                terrain.detailObjectDistance = Mathf.Lerp(initial, final, 1);
                break;
            }
            // Time advances by the frame's delta after each end-of-frame wait, so the fade follows
            // real frame timing.
            yield return new WaitForEndOfFrame();
            currentTime += Time.deltaTime;
        }
        
    }

    public static List<Transform> GetPropChildren(string chunk, string prop)
    {
        var propInstance = GetProp(chunk, prop);
        if(propInstance == null)
        {
            Debug.Log("prop not found chunk=" + chunk + " prop=" + prop);
            // A missing prop yields an empty list, so callers can iterate without a null check.
            return new List<Transform>();
        }
        var children = propInstance.GetChildren();

        return children;
    }

    public static Vector3[] GetPropChildrenPos(string chunk, string prop)
    {
        // Unlike `GetPropChildren`, this does not check for a missing prop.
        return GetProp(chunk, prop).GetChildren().ToPositionArray();
    }

    /// <summary>
    /// The parameters are in (prop, chunk) order, the reverse of `GetProp(chunk, prop)`.
    /// </summary>
    public static Transform GetNearestPropChild(string prop = "", string chunk = "", Vector3 pos = default(Vector3), bool useCurrentMovePlayerPos = false)
    {
        if (useCurrentMovePlayerPos)
        {
            // Overrides any passed `pos` with the last current character's position.
            pos = MoveManager.instance.GetLastCurrentCharacter.transform.position;
        }
        var propInstance = GetProp(chunk, prop);
        if (propInstance == null)
        {
            Debug.Log("GetNearestPropChild failed propInstance null prop=" + prop);
            return null;
        }

        var children = propInstance.GetChildren();
        // Children 1000 units or farther away are never chosen, so null is returned when nothing
        // is in range, as well as when there are no children.
        float lastDist = 1000f;
        Transform closest = null;
        foreach (var child in children)
        {
            float dist = Vector3.Distance(child.transform.position, pos);
            if (dist < lastDist)
            {
                lastDist = dist;
                closest = child;
            }
        }
        if (closest == null)
            Debug.Log("__ failed to get nearest! prop=" + prop);

        return closest;
    }

    public static Transform GetPropChild(string chunk, string prop, int index)
    {
        // Returns the child by index with no range or null checks.
        return GetProp(chunk, prop).transform.GetChild(index);
    }

    public static Vector3 GetPropChildrenPos(string chunk, string prop, int index)
    {
        return GetProp(chunk, prop).GetChildren().ToPositionArray()[index];
    }

    public static GameObject GetProp(string chunk, string prop)
    {
        // Chunk names resolve only among currently loaded chunks.
        var scenario = GetChunk(chunk);
        if (scenario == null)
        {
            Debug.Log("GetProp failed not found chunk=" + chunk + " prop=" + prop);
            return null;
        }
        return scenario.FindProp(prop);
    }

    public static Vector3 GetPropPos(string chunk="", string prop="", Vector3 offset=new Vector3()){

        var scenario = GetChunk(chunk);
        if(scenario == null){
            Debug.Log("__ GetPropPos failed, chunk not found=" + chunk +" prop="+prop);
            return Vector3.zero;
        }

        // Adds `offset` to the prop's world position. The prop must exist in the chunk.
        return scenario.FindProp(prop).transform.position + offset;
    }

    public static GameObject GetProp(string prop)
    {
        // The first loaded chunk whose `FindProp` returns non-null wins.
        foreach (var chunk in instance.chunkController.currentChunks.Values)
        {
            var p = chunk.FindProp(prop);
            if (p != null)
                return p;
        }
        Debug.Log("FindProp failed propName=" + prop);
        return null;
    }

    public static void SetPropPos(string chunk, string prop, Vector3 pos = new Vector3(), string toNickname="", Vector3 offset=default(Vector3))
    {
        var propInstance = GetProp(chunk, prop);
        
        // A nickname takes precedence over `pos`. The offset is added in either case.
        if(toNickname != string.Empty)
            pos = MoveManager.GetCharacterPos(toNickname);
        
        propInstance.transform.position = pos + offset;
    }

    public static void ScaleProp(string chunk = "", string prop = "", Vector3 amount = default(Vector3), float time = 0f, string easeType = "linear")
    {
        var propInstance = GetProp(chunk, prop);
        // A relative scale tween whose duration is scaled by the fast-mode modifier.
        iTween.ScaleAdd(propInstance, iTween.Hash("amount", amount, "time", time * PlaybackManager.GetFastModeModifier, "easetype", easeType));
    }

    public static void MoveProp(string chunk = "", string prop = "", Vector3 amount = default(Vector3), float time = 0f, string easeType = "linear")
    {
        var propInstance = GetProp(chunk, prop);

        // A relative move by `amount`, with the time scaled the same way as in `ScaleProp`.
        iTween.MoveAdd(propInstance, iTween.Hash("amount", amount, "time", time * PlaybackManager.GetFastModeModifier, "easetype", easeType));
    }

    public static void MovePropChildren(string chunk = "", string prop = "", Vector3 amount = default(Vector3), float time = 0f, float speed = 0f, string easeType = "linear", float delay = 0f)
    {
        var propInstance = GetProp(chunk, prop);
        // Only options with positive or non-zero values are added. Only `time` is scaled by fast
        // mode, while `speed` and `delay` are passed unchanged.
        var args = iTween.Hash("easetype", easeType);

        if(speed > 0)
            args.Add("speed", speed);
        if(delay > 0)
            args.Add("delay", delay);
        
        if(time > 0)
            args.Add("time", time * PlaybackManager.GetFastModeModifier);
        
        if(amount != default(Vector3))
            args.Add("position", amount);

        for (int i = 0; i < propInstance.transform.childCount; i++)
        {
            Transform child = propInstance.transform.GetChild(i);

            if (child != null)
            {

                // The one `args` table is shared by all children. `position` is rewritten before
                // each call, so each child targets its own position plus `amount`. For example,
                // children at x = 1 and x = 4 with `amount` (2,0,0) head to x = 3 and x = 6.
                if(amount != default(Vector3))
                    args["position"] = child.position + amount;

                iTween.MoveTo(child.gameObject, args);
            }
        }
    }

    public static IEnumerator SetPropChildActiveAsync(string chunk = "", string prop = "", bool on = true, float duration = 0.5f, string audioEachChild="")
    {
        var scenarioChunk = GetChunk(chunk);
        if (scenarioChunk == null)
        {
            Debug.Log("__ SetPropActive failed, chunk not found="+chunk + " prop="+ prop);
            yield break;
        }

        var p = scenarioChunk.FindProp(prop);
        // Children change state one at a time, with a scaled wait after each one, including the
        // last. For example, 4 children with duration 0.5 at modifier 1 take 2s in total.
        for (int i = 0; i < p.transform.childCount; i++)
        {
            p.transform.GetChild(i).gameObject.SetActive(on);
            if(audioEachChild != string.Empty)
                SoundManager.PlayAudio(audioEachChild, null, .5f);

            yield return new WaitForSeconds(duration * PlaybackManager.GetFastModeModifier);
        }
    }

    public static void SetPropChildrenActive(string chunk = "", string prop = "", bool on = true, int onlyIndex = -1, string onlyNearestTo ="")
    {
        var scenarioChunk = GetChunk(chunk);
        if (scenarioChunk == null)
        {
            Debug.Log("__ SetPropActive failed, chunk not found=" + chunk + " prop=" + prop);
            return;
        }
        var p = scenarioChunk.FindProp(prop);

        // Only one mode applies per call, in this priority: a single index, then the child nearest
        // a character, then all children.
        if (onlyIndex >= 0)
        {
            p.transform.GetChild(onlyIndex).gameObject.SetActive(on);
            return;
        }
        else if(onlyNearestTo != string.Empty)
        {
            // Passes (prop, chunk) in the order `GetNearestPropChild` expects, using the named
            // character's position.
            var child = GetNearestPropChild(prop, chunk, MoveManager.GetCharacterPos(onlyNearestTo));
            if (child != null)
                child.gameObject.SetActive(on);
            return;
        }

        p.transform.SetActiveChildren(on);
    }

	public static void SetPropActive(string chunk = "", string prop = "", GameObject propInstance = null, string toNearestNickname="", string toNearestPropChild="", string toNearestPropChildScenario="", bool persistence = false, string[] props = null, bool on=true, Vector3 scale = default(Vector3))
    {

        // Resolves the child nearest a character and toggles it through its chunk, using the path
        // "parent/child" so that persistence is keyed by the full path.
        if (toNearestPropChild != string.Empty) //use the current prop in scene
        {
            var nearestChunk = toNearestPropChildScenario;
            
            var nearestChild = GetNearestPropChild(toNearestPropChild, nearestChunk, MoveManager.GetCharacterPos(toNearestNickname));
            propInstance = nearestChild != null ? nearestChild.gameObject : null;
            
            //for persistence
            if(propInstance != null)
            {
                var nearestScenario = GetChunk(toNearestPropChildScenario);
                if (nearestScenario != null)
                    nearestScenario.SetPropActive(toNearestPropChild +"/"+ propInstance.name, on, scale, persistence);
            }
        }

        // Both names are needed to resolve a prop directly.
        if (prop != string.Empty && chunk != string.Empty)// use unnamed prop
            propInstance = GetProp(chunk, prop);

        // An empty or unloaded `chunk` makes `GetChunk` log and return null, which skips both the
        // single prop and the `props` list. Only the nearest-child branch above then has effect.
        var scenario = GetChunk(chunk);
        if (scenario != null)
        {
            scenario.SetPropActive(prop, on, scale, persistence);
        }
        if (props != null && scenario != null)
        {
            // Each extra name is toggled in the same chunk with the same state, scale and
            // persistence flag.
            for (int i = 0; i < props.Length; i++)
            {
                scenario.SetPropActive(props[i], on, scale, persistence);
            }
        }
    }

    public static void LerpPropMaterialColor(string prop="", string[] props=null, string chunk = "", string colorProp = "_Color", Color start = default(Color), Color end = default(Color), string endColor = "", bool start_current = false, float duration = 1)
    {
        // Passes null for the direct instance, so the prop is resolved by name inside the
        // coroutine.
        instance.StartCoroutine(LerpingPropMaterialColor(prop,null, props, chunk, colorProp, start, end, endColor, start_current, duration));
    }

    public static void AnimatePropChildren(string animation = "", string prop = "", string chunk = "", object[] input = null, bool async=false)
    {
        
        instance.StartCoroutine(AnimatingPropChildren(animation, prop, chunk, input, async));
    }
    /// <summary>
    /// With `async` true, each child's animation is awaited before the next one starts
    /// (sequential). With false, all are started together and this coroutine does not wait for
    /// them.
    /// </summary>
    public static IEnumerator AnimatingPropChildren(string animation = "", string prop = "", string chunk = "", object[] input = null, bool async=false)
    {
        var children = GetPropChildren(chunk, prop);
        for (int i = 0; i < children.Count; i++)
        {
            var coroutine = AnimatingProp(animation, children[i].gameObject,string.Empty, string.Empty ,input);
            if (async)
                yield return instance.StartCoroutine(coroutine);
            else
                instance.StartCoroutine(coroutine);
        }
        yield return 0;
    }

    public static void AnimateProp(string animation = "", GameObject propInstance = null, string prop = "", string chunk = "", object[] input = null)
    {
        
        instance.StartCoroutine(AnimatingProp(animation, propInstance, prop, chunk, input));
    }
    public static IEnumerator AnimatingProp(string animation = "", GameObject propInstance = null, string prop = "", string chunk = "", object[] input = null)
    {
        // Names override a passed instance only when both are non-empty. A missing prop ends the
        // coroutine without animating.
        if(prop != string.Empty && chunk != string.Empty)
            propInstance = GetProp(chunk, prop);

        if(propInstance == null)
            yield break;

        // `input` is an alternating key/value list for `iTween.Hash`. A `"time"` value must be a
        // boxed float, because the unboxing cast fails for any other numeric type.
        Hashtable hash = iTween.Hash(input);
        if (hash.ContainsKey("time"))
        {
            hash["time"] = PlaybackManager.GetFastModeModifier * (float)hash["time"];
        }

        // The animation name must equal one of these literals exactly. Any other name starts no
        // tween, and the wait below then returns without animating.
        if (animation == "MoveAdd")
            iTween.MoveAdd(propInstance, hash);
        if(animation == "MovoTo")
            iTween.MoveTo(propInstance, hash);
        if (animation == "RotateAdd")
            iTween.RotateAdd(propInstance, hash);
        if (animation == "ScaleAdd")
            iTween.ScaleAdd(propInstance, hash);
	    if(animation == "RotateTo")
            iTween.RotateTo(propInstance, hash);

        // Completes when the tween on the prop finishes, so callers can yield on this coroutine.
        yield return iTweenUtils.WaitingItween(propInstance);
    }

    public static IEnumerator LerpingPropMaterialColor(string prop = "", GameObject propInstance=null, string[] props = null, string chunk = "", string colorProp = "_Color", Color start = default(Color), Color end = default(Color), string endColor = "", bool start_current = false, float duration = 1)
    {
        var propInstancesMat = new List<Material>();
        // A parsed color string overrides `end`.
        if (endColor != string.Empty)
            end = ColorHelper.ParseColor(endColor);

        if (prop != string.Empty && chunk != string.Empty)
            propInstance = GetProp(chunk, prop);

        // Reading `.material` gives the renderer's own material instance, so the color changes
        // affect only these props and not others sharing the asset.
        if (propInstance != null)
            propInstancesMat.Add(propInstance.GetComponent<MeshRenderer>().material);

        for (int i = 0; props != null && i < props.Length; i++)
        {
            // Extra props are looked up in the same chunk and must each exist and have a
            // `MeshRenderer`.
            propInstancesMat.Add(GetProp(chunk,props[i]).GetComponent<MeshRenderer>().material);
        }
        
        // All lerps run in parallel. With `start_current` set, each starts from its own material's
        // present color.
        foreach(var mat in propInstancesMat)
            instance.StartCoroutine(MaterialUtils.LerpingColor(mat, colorProp, start_current ? mat.GetColor(colorProp) : start, end, duration * PlaybackManager.GetFastModeModifier, 1));

        // Waits the same scaled duration, so a caller yielding this coroutine resumes roughly when
        // the lerps end.
        yield return new WaitForSeconds(duration * PlaybackManager.GetFastModeModifier);
    }
	

    public static void ScenarioMethod(string chunkName, string method, object arg=null)
    {

        var chunk = GetChunk(chunkName);

        if (chunk == null)
        {
            print("Executing failed not found chunk=" + chunkName + " method=" + method);
            return;
        }
        // A null argument selects the argument-less `SendMessage` overload, so a method cannot be
        // passed a null argument.
        if (arg != null)
            chunk.SendMessage(method, arg);
        else
            chunk.SendMessage(method);
    }

    public static void Execute(string chunkName, string method)
    {
        instance.StartCoroutine(Executing(chunkName, method));
    }
    public static IEnumerator Executing(string chunkName, string method)
    {
        var chunk = GetChunk(chunkName);

        if(chunk == null)
        {
            print("Executing failed not found chunk=" + chunkName + " method=" +method);
            yield break;
        }

        // Hands over to the chunk's own coroutine and resumes only when it finishes.
        yield return chunk.Executing(method);
    }

    public static void SetupTransparency(string prop ="", string chunk = "",float size = 10, Vector3 pos = new Vector3(), string spot = "", string spotScenario ="", Vector3 offset =default(Vector3), float transparency = 0.2f, float duration = .5f)
    {
        var scenario = GetChunk(chunk);

        // A spot overrides `pos` only when both the spot and its chunk name are given.
        if (spot != string.Empty && spotScenario != string.Empty)
        {
            pos = GetSpotPos(spotScenario, spot);
        }


        // Requires `chunk` to be loaded, because the trigger is spawned as a component under it.
        scenario.SpawnChildComponent<TransparencyTrigger>().SetupTransparency(size, GetProp(chunk, prop), pos, offset, transparency, duration);
    }

    public static Vector3[] GetChunkPositions(params string[] chunks)
    {
        Vector3[] pos = new Vector3[chunks.Length];
        
        // The output aligns index by index with `chunks`. Unknown chunks give zero.
        for(int i = 0; i < chunks.Length;i++)
            pos[i] = GetChunkPosition(chunks[i]);

        return pos;
    }

    public static Vector3 GetChunkPosition(string chunk)
    {
        MetaChunk meta = GetMetaChunk(chunk);
        if(meta == null)
        {
            Debug.Log("GetChunkPosition failed,didnt find metachunk="+chunk);
            return Vector3.zero;
        }
        // The chunk's baked position comes from metadata, not from the live scene.
        return meta.pos;
    }

    public static ScenarioChunk GetChunk(string chunk)
    {
        // The registry is filled by `OnLoadingScenario`, so a chunk whose scene is loaded but not
        // yet registered is reported as missing.
        if(!instance.chunkController.currentChunks.ContainsKey(chunk))
        {
            Debug.Log("CurrentChunk not found=" + chunk);
            return null;
        }

        return instance.chunkController.currentChunks[chunk];
    }

    public static void AddLocation(string id, IconData iconData = null, string iconId = "", Transform target = null, Vector3 dest = default(Vector3), bool miniMap = true, bool worldMap = true, bool showDistantWorldMap = false, bool updateRot= false)
    {
        // An icon id takes precedence over the passed `iconData`.
        if(iconId != string.Empty)
            iconData = IconManager.GetIcon(iconId);

        if(worldMap)
            WorldViewLocations.AddMarker(id, target, dest, iconData, updateRot);
            
        if (miniMap)
        {
            // The minimap receives the inverse of `showDistantWorldMap`.
            MinimapManager.instance.AddMarker(id, iconData, target, dest, !showDistantWorldMap);
        }
    }

    public static void UpdateLocation(string id, Vector3 pos, bool miniMap = true, bool worldMap = true)
    {
        if(worldMap)
            WorldViewLocations.SetMarker(id, pos);

        if (miniMap)
            MinimapManager.SetMarker(id, pos);
    }

    public static void RemoveLocation(string id, bool miniMap = true, bool worldMap = true)
    {
        if(worldMap)
            WorldViewLocations.RemoveMarker(id);

        if (miniMap)
            MinimapManager.RemoveMarker(id);
    }
    

    //////////////////////
    //CHUNK LOADING///////
    public static void OnLoadingScenario(ScenarioChunk chunk)
    {
        // Guards against chunk scenes registering while no manager instance exists.
        if (instance == null)
            return;

        if (instance.chunkController.currentChunks.ContainsKey(chunk.name))
        {
            Debug.Log("___Already Exists chunk=" + chunk.name);
            return;
        }
        // The chunk is added before the event fires, so listeners can already reach it through
        // `GetChunk`.
        instance.chunkController.currentChunks.Add(chunk.name, chunk);

        instance.RaiseEvent("event","OnLoadScenario","scenario",chunk.name, "title", chunk.GetTitleLocalized);
    }

    public static void OnUnloadingScenario(ScenarioChunk chunk)
    {
        if (instance == null)
            return;
            
		if (!instance.chunkController.currentChunks.ContainsKey(chunk.name))
		{
			Debug.Log("___OnUnloadingScenario Already removed chunk=" + chunk.name);
			return;
		}
        
		// The event fires before removal, so listeners can still look up the departing chunk.
		instance.RaiseEvent("event", "OnUnloadScenario", "scenario", chunk.name, "title", chunk.GetTitleLocalized);
        instance.chunkController.currentChunks.Remove(chunk.name);
    }

    /// <summary>
    /// Checks registration, not the scene manager. It turns true once the chunk scene has called
    /// `OnLoadingScenario`.
    /// </summary>
    public static bool IsChunkLoaded(string chunkName)
    {
        return instance.chunkController.currentChunks.ContainsKey(chunkName);
    }
    public static void LoadScenarios(params string[] chunks)
    {
        foreach (var chunk in chunks)
            LoadScenario(chunk);
    }
    public static void LoadScenario(string chunkName, bool instant=false, System.Action oncomplete = null)
    {
        if (instant)
        {
            // The callback runs immediately, while the scene itself finishes loading only on the
            // next frame, so the chunk may not yet be registered when `oncomplete` runs.
            UnityEngine.SceneManagement.SceneManager.LoadScene(chunkName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
            if (oncomplete != null)
                oncomplete();
        }
        else
        {
            instance.StartCoroutine(LoadingScenario(chunkName, oncomplete));
        }

    }
    public static IEnumerator LoadingScenario(string chunkName, System.Action oncomplete = null)
    {
        // An already registered chunk is skipped, and its callback is not invoked.
        if (!IsChunkLoaded(chunkName))
        {
            Debug.Log("LoadingScenario async chunk=" + chunkName);
            
            var async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(chunkName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			
            yield return async;
            
            if(oncomplete != null)
                oncomplete();
        }
        else
            Debug.Log("LoadingScenario failed, scene already loaded=" + chunkName);
    }


    public static IEnumerator WaitingToLoad(string chunkName)
    {
        Debug.Log("Start WaitingLoad of " + chunkName);
        // Polls every 0.1s with no timeout until the chunk registers, then adds a fixed 0.5s
        // settle delay.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (IsChunkLoaded(chunkName))
                break;
        }
        Debug.Log("End WaitingLoad of " + chunkName);
        yield return new WaitForSeconds(0.5f);
    }

    public static void UnloadAllScenarios(List<string> notUnload =null)
    {
        // The candidates are the current location's baked chunks, not the live registry. Names in
        // `notUnload` are kept, and chunks that are not loaded only log in `UnloadingScenario`.
        foreach (var chunk in GetMetaChunks.Values)
        {
            if (notUnload != null && notUnload.Contains(chunk.name))
                continue;

            UnLoadScenario(chunk.name);
        }
    }

    public static void UnLoadScenario(string name, System.Action oncomplete = null)
    {
        instance.StartCoroutine(UnloadingScenario(name, oncomplete));
    }

    public static IEnumerator UnloadingScenario(string chunkName, System.Action oncomplete = null)
    {
        if (IsChunkLoaded(chunkName))
        {

            // The chunk name doubles as its scene name. The callback runs only after an actual
            // unload.
            var async = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(chunkName);
            yield return async;

            if(oncomplete != null)
                oncomplete();
        }
        else
            Debug.Log("UnloadScenario failed, scene not loaded=" + chunkName);
    }

    public static void SetScenarioSettings(bool? allowChangeChunkSettingsOnChangeCamView = null)
    {
        // A null argument leaves the setting unchanged, so callers can pass only what they want to
        // change.
        if (allowChangeChunkSettingsOnChangeCamView != null)
            instance.allowChangeChunkSettingsOnChangeCamView = allowChangeChunkSettingsOnChangeCamView.Value;
    }

    public override void OnEventRaised(CustomHash hash)
    {
        base.OnEventRaised(hash);
        if (hash.Get("event") == "OnStageInitialized")
		{
            // The camera-mode handling below stays off until stage initialization, unless the flag
            // was set beforehand.
            allowChangeChunkSettingsOnChangeCamView = true;
        }
        if (hash.Get("event") == "OnChangeCamViewMode" && allowChangeChunkSettingsOnChangeCamView)
        {
            // Panoramic is the fallback when the hash has no mode. Panoramic restores the
            // controller defaults, and third person sets the far update radius to 40.
            var mode = hash.Get<CamViewMode>("camViewMode", CamViewMode.Panoramic);
            if(mode == CamViewMode.Panoramic)
                ChunkController.RestoreDefault();

            if (mode == CamViewMode.ThirdPerson)
                chunkController.settings.updateRadiusFar = 40;
        }
    }
}
