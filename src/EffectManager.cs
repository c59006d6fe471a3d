/*
 * Spawns effect prefabs loaded from Resources under Prefabs/Effects and tracks every spawned
 * instance in one static registry, then offers lookup, scaling, activation, nearest-search, fading
 * and destruction over that registry. SpawnEffect resolves a world position from a point, a
 * character nickname, a scenario spot or a parent transform, then instantiates, registers, names,
 * parents, optionally follows a character, schedules destruction, scales and tags the new object.
 * SpawnMultiple calls SpawnEffect once per entry of whichever position or offset array it is
 * given. The registry is shared by all static methods and is cleared through DestroyAll when an
 * OnFinishedStage event arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class EffectManager : Singleton<EffectManager> {

	/// <summary>
	/// Shared by all static methods; entries stay until DestroyAll removes them, and the null
	/// checks in GetNearestEffect and DestroyAll allow for entries whose object has already been
	/// destroyed.
	/// </summary>
	static DictHelper<GameObject> effects = new DictHelper<GameObject> ();

	/// <summary>
	/// A non-empty id tries the exact id first and then the base id; a non-empty tag then replaces
	/// that result with the first registered effect carrying the tag. set_size -1, the default,
	/// leaves the scale alone, while set_size 2 gives localScale (2,2,2).
	/// </summary>
	public static void ModifyEffect(string id = "", string tag = "", GameObject effect = null, float set_size = -1)
	{

		if (id != string.Empty) {
			effect = effects.FindById (id);
			if (effect == null)
				effect = effects.FindByBaseId (id);
		}
		if (tag != string.Empty) {
			effect = effects.GetAll ().Find (e => e.tag == tag);
		}
		if (effect == null) {
			Debug.Log ("Effect not found=" + id);
			return;
		}

		if (set_size != -1) {
			effect.transform.localScale = Vector3.one * set_size;
		}
	}

	/// <summary>
	/// The id also names the prefab under Resources/Prefabs/Effects. size -1 keeps the prefab's
	/// scale, and destroyTime 0 keeps the effect until something else destroys it.
	/// </summary>
	public static GameObject SpawnEffect(string id = "", string tag = "", Vector3 point = new Vector3(),
		Vector3 offset = new Vector3(),
		string spot = "", string spotScenario = "",
		string toNickname = "", string toNicknameParent = "", string followNickname = "", Transform parent = null, 
		float size = -1, string name = "", float destroyTime = 0)
	{

		// Position precedence: the point argument, then toNickname, then spot, each overwriting
		// the one before.
		if (toNickname != string.Empty) {
			point = MoveManager.GetCharacterPos (toNickname);
		}
		if (spot != string.Empty) {
			if (spotScenario != string.Empty) {
				string _spot = spot;
				point = ScenarioManager.GetSpotPos (spotScenario, _spot);
			} else {
				point	= ScenarioManager.FindSpotPos (spot);
			}
		}
		// The parent's position is used only while point is still the zero vector, so an explicit
		// point at exactly the origin also falls back to the parent.
		if(parent!=null)
			if(point == new Vector3())
				point = parent.position;

		GameObject effectPrefab = Resources.Load<GameObject> ("Prefabs/Effects/" + id);
		if (effectPrefab == null)
		{
			Debug.Log ("__ Effect not found=" + id);
			return null;
		}

		// The offset is added after every position source, including the parent fallback, so it
		// always shifts the resolved world point.
		point += offset;
		GameObject newEffect = GameObject.Instantiate (effectPrefab, point, Quaternion.identity);
		// The registry key is derived from id by GetAvaiableId; the object is named after that key
		// unless a name is given.
		string effect_id = effects.GetAvaiableId (id);
		effects.AddById (effect_id, newEffect);
		if(name != string.Empty)
			newEffect.name = name;
		else
			newEffect.name = effect_id;

		// This runs after the position was resolved, so toNicknameParent changes the parenting
		// only, never the spawn point.
		if(toNicknameParent != string.Empty)
			parent = CharacterManager.FindCharacter (toNicknameParent).transform;

		if(parent != null)
			newEffect.transform.SetParent(parent);

		// Each frame the effect moves toward the character's position plus offset with a lerp
		// factor of deltaTime*8, about 0.13 of the remaining distance per frame at 60 fps.
		// ExecuteEach runs this until the effect compares equal to null after being destroyed.
		if (followNickname != string.Empty) {
			System.Action action = () => {
				Vector3 p = MoveManager.GetCharacterPos (followNickname, offset, Space.World);
				newEffect.transform.position = Vector3.Lerp (newEffect.transform.position, p, Time.deltaTime * 8f);
			};
			instance.ExecuteEach (action: action, until: () => newEffect == null);
		}

		if (destroyTime > 0) {
			GameObject.Destroy (newEffect.gameObject, destroyTime);
		}

		if (size != -1.0f) {
			newEffect.transform.localScale = Vector3.one * size;
		}

		if (tag != string.Empty)
			newEffect.tag = tag;

		return newEffect;
	}

	/// <summary>
	/// The total argument is used only when none of points, offset_array or offset_arrayxz is
	/// given; otherwise the last non-null of those three sets the count. Every array indexed by i,
	/// including spots and spotsScenarios, must hold at least total entries. Only id, the summed
	/// position, parent and name reach SpawnEffect.
	/// </summary>
	public static List<GameObject> SpawnMultiple(string id = "",
		Vector3 point = new Vector3(),
		Vector3 offset = new Vector3(),
		Vector3[] offset_array = null,
		Vector2[] offset_arrayxz = null,
		Vector3[] points = null,
		string spot = "", string spotScenario = "",
		string[] spots = null, string[] spotsScenarios = null,
		string spotArray = "", string spotArrayScenario = "", int spotArrayIndex = -1,
		Transform parent = null, string name = "", int total = 0)
	{

		// A single spot is read only when its scenario is also given.
		if (spot != string.Empty && spotScenario != string.Empty)
			point = ScenarioManager.GetSpotPos (spotScenario, spot);

		// With spotArrayIndex -1 the whole spot array becomes points, one effect per spot; with an
		// index of 0 or more, that single spot's position is added to every spawned effect
		// instead.
		if (spotArray != string.Empty && spotArrayScenario != string.Empty && spotArrayIndex == -1)
			points = ScenarioManager.GetSpotsArrayPos (spotArrayScenario, spotArray);


		if (points != null)
			total = points.Length;

		if(offset_array != null)
			total = offset_array.Length;

		if(offset_arrayxz != null)
			total = offset_arrayxz.Length;


		List<GameObject> newEffects = new List<GameObject> ();
		for (int i = 0; i < total; i++) {

			newEffects.Add(SpawnEffect (id: id,
				point: point + offset
				+ ( points != null ? points [i] : Vector3.zero )
				+ ( offset_array != null ? offset_array [i] : Vector3.zero )
				+ ( offset_arrayxz != null ? offset_arrayxz [i].ToVector3XZ () : Vector3.zero )
				+ ( spots != null ? ScenarioManager.GetSpotPos (spotsScenarios[i], spots[i]) : Vector3.zero )
				+ ( spotArray != string.Empty && spotArrayScenario != string.Empty && spotArrayIndex >= 0 ? ScenarioManager.GetSpotsArrayPos (spotArrayScenario, spotArray)[spotArrayIndex] : Vector3.zero )
				, parent: parent, name: name));
		}
		return newEffects;
	}
	/// <summary>
	/// Selectors fill effectGO or effectsGO in order, and a later selector overwrites an earlier
	/// single pick. on defaults to false, so a call without on hides the chosen effects.
	/// </summary>
	public static void SetActiveEffect(string id = "", string nearestBaseId = "", string allWithBaseId = "", GameObject effectGO = null, GameObject[] effectsGO = null, string nearestToNickname = "", bool on = false)
	{
		if (id != string.Empty) {
			effectGO = effects.FindById (id);
		}
		if (allWithBaseId != string.Empty) {
			effectsGO = effects.FindAllByBaseId (allWithBaseId).ToArray ();
		}
		// The zero point is a placeholder; GetNearestEffect replaces it with the character's
		// position because toNickname is non-empty.
		if (nearestToNickname != string.Empty) {
			string n = nearestToNickname;
			Vector3 p = new Vector3 ();
			effectGO = GetNearestEffect (point: p, toNickname: n, onlyBaseId: nearestBaseId);
		}
		if (effectGO != null) {
			effectGO.SetActive (on);
		}
		if (effectsGO != null) {
			foreach (GameObject g in effectsGO)
				g.SetActive (on);
		}
	}

	/// <summary>
	/// Linear scan for the smallest distance, skipping null entries. The search starts from the
	/// first entry with a 100000 threshold, so if no effect is nearer than that, the first entry is
	/// returned. For example, with effects 5 and 3 units from point, the one at 3 is returned.
	/// </summary>
	public static GameObject GetNearestEffect (Vector3 point = new Vector3 (), string toNickname = "", string onlyBaseId = "")
	{
		if (toNickname != string.Empty)
			point = MoveManager.GetCharacterPos (toNickname);

		var _effects = effects.GetAll ();
		if (onlyBaseId != string.Empty) {
			_effects = effects.FindAllByBaseId (onlyBaseId);
			// No effects with that base id means there is nothing to pick.
			if (_effects.Count == 0) {
				Debug.Log ("GetNearestEffect failed no effects with baseId=" + onlyBaseId);
				return null;
			}
		}
		// Covers an empty registry when no base id filter was given; this case returns null
		// without logging.
		if (_effects.Count == 0) {
			return null;
		}

		GameObject nearestEffect = _effects [0];
		float minDistance = 100000;
		for (int i = 0; i < _effects.Count; i++) {
			GameObject effect = _effects [i];
			if (effect == null) {
				continue;
			}
			float distance = Vector3.Distance (point, effect.transform.position);
			if (distance < minDistance) {
				minDistance = distance;
				nearestEffect = effect;
			}
		}

		return nearestEffect;
	}

	public static bool Exists(string id) {
		return effects.Exist (id);
	}

	public static GameObject GetEffectByBaseId(string baseId) {
		return effects.FindByBaseId (baseId);
	}

	/// <summary>
	/// Finds the effect by base id and yields the ParticleSystem FadingColorTo result, so a caller
	/// running this as a coroutine waits for the fade.
	/// </summary>
	public static IEnumerator FadingColorTo(string id = "", ParticleSystem particle = null, Color end = new Color(), float duration = 1) {
		particle = effects.FindByBaseId (id).GetComponent<ParticleSystem> ();
		yield return particle.FadingColorTo (end:end, duration:duration);
	}

	public static void DestroyByBaseId(string baseId) {
		GameObject found = EffectManager.GetEffectByBaseId (baseId);
		if (found != null)
			Destroy (found);
	}

	/// <summary>
	/// Each live entry is taken out of the registry before its object is destroyed.
	/// </summary>
	public static void DestroyAll()
	{
		foreach (GameObject g in effects.GetAll()) {
			if (g == null)
				continue;
			effects.RemoveByValue (g);
			Destroy (g.gameObject);
		}
	}

	/// <summary>
	/// Stage end is delivered through the Game broadcast, so every spawned effect is removed and
	/// destroyed between stages.
	/// </summary>
	public override void OnEventRaised(CustomHash hash) {
		base.OnEventRaised (hash);

		var eventString = hash.Get ("event", string.Empty);

		if (eventString.Equals("OnFinishedStage")) {
			DestroyAll ();
		}
	}
}
