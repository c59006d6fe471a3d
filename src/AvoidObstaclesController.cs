/*
 * Runs a minigame in which a character must reach a goal or satisfy a win test without touching
 * any of a set of obstacle transforms. Obstacles come from given transforms, characters found by
 * nickname, or positions that are turned into spawned marker transforms. The destination point is
 * then resolved from several optional sources. One TriggerArea per obstacle sets a shared
 * touchedObstacle flag that ExecutingGameplay reads as the loss test. Afterwards the coroutine
 * destroys the trigger areas and spawned markers and ends the character move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvoidObstaclesController : MonoBehaviour {
    
	/// <summary>
	/// Looked up through GameplayManager.Get on every access, with no caching.
	/// </summary>
	static public AvoidObstaclesController instance
	{
		get
		{
			return GameplayManager.Get<AvoidObstaclesController>();
		}
	}

	static public IEnumerator AvoidObstaclesGameplay(
		Character character = null,
		string nickname = "", 
		List<Transform> targets = null,
		List<Character> charactersTargets = null,
		string nicknameThem = "", 
		Vector3[] points = null,
		string spotArray = "",
		string spotArrayScenario = "",
		Vector3 point = default(Vector3),
		Transform dest = null,
		string spot = "", 
		string chunk = "",
		string toNickname = "", 
		string toChunkPosition = "", 
		bool moveCharacter = true,
		
		bool dieOnTouch = true,
		Vector3 offset = default(Vector3),
		string losebra = "",
		string loseusa = "",
		string help = "",
		string helpusa = "",
		string helpbra = "",
		float size = 1f,
		Vector3 sizev = default(Vector3),
		System.Action onlose = null,
		System.Action onupdate = null, 
		System.Action onrestart = null,
		System.Func<bool> haswin = null,
		bool usePoints = false,
		bool useNearMethodWin = false,
		float useNearMethodDistance = 8f,
		bool useFarMethodWin = false,
		System.Action<GameObject, GameObject> onnear = null,
		System.Action<GameObject, GameObject> onenter = null) {

		instance.gameObject.SetActive(true);

		if(helpbra != string.Empty && helpusa != string.Empty)
			help = LocalizationManager.Get<string>(helpbra, helpusa);

		// A nickname replaces any character passed in; character must be non-null by the time its
		// position is read below.
		if(nickname != string.Empty) {
			character = CharacterManager.FindCharacter(nickname);
		}

		if(nicknameThem != string.Empty) {
			charactersTargets = CharacterManager.FindCharacters(nicknameThem);
		}

		if(charactersTargets != null){
			targets = ListExtensions.ToComponents<Character, Transform>(charactersTargets);
		}

		if(spotArray != string.Empty){
			if(spotArrayScenario != string.Empty){
				points = ScenarioManager.GetSpotsArrayPos(spotArrayScenario, spotArray);
			}
			else {
				points = ScenarioManager.FindSpotsArrayPos(spotArray);
			}
		}

		// Positions replace every other obstacle source; each gets a fresh child transform, and
		// targets must end up non-null or the loop below fails.
		if(points != null) {
			targets = new List<Transform>();
			foreach(Vector3 pos in points) {
				Transform target = instance.SpawnChildComponent<Transform>(false, "AvoidObjectacleTarget_");
				target.position = pos;
				targets.Add(target);
			}
		}

		// Destination sources override each other in order: dest, toNickname, spot, then
		// toChunkPosition, with the last one set winning; offset is added to whichever is chosen.
		if(dest != null) {
			point = dest.position;
		}

		if(toNickname != string.Empty){
			point = MoveManager.GetCharacterPos(toNickname);
		}

		if(spot != string.Empty){
			if(chunk != string.Empty){
				point = ScenarioManager.GetSpotPos(chunk, spot);
			}
			else {
				point = ScenarioManager.FindSpotPos(spot);
			}
		}

		if(toChunkPosition != string.Empty){
			point = ScenarioManager.GetChunkPosition(toChunkPosition);
		}

		point += offset;

		MoveManager.AddRigidbodyToCharacter(character);

		bool touchedObstacle = false;

		// Kept so every area can be destroyed once the gameplay ends.
		List<TriggerArea> triggerAreas = new List<TriggerArea>();

		for(int i = 0; i < targets.Count; i++) {
			Transform t = targets[i];
			TriggerArea ta = 
				new GameObject("AvoidObstacleTriggerArea"+i).GetOrAddComponent<TriggerArea>().Setup("", t.position, new Vector3(), t,
				onnear, null,
				(g, o) => {
					touchedObstacle = true;
					if(onenter != null) {
						onenter(g, o);
					}
				}, 
				size, sizev, new
				Vector3(), "Props");

			triggerAreas.Add(ta);
		}

		var startPos = character.transform.position;
		
		// With the skip flag the character is teleported after 0.01 s to within a 2-unit circle
		// around the destination at height 0.
		if(Singleton<PlaybackManager>.instance.skipAvoidObstacles) {
			instance.ExecuteIn(0.01f,
				() => { 
					Vector3 pos = point;
					pos.y = 0f;
					character.transform.position = pos + RandomUtils.GetRandomPointInCircle(2f);
				}
			);
		};

		yield return GameplayManager.ExecutingGameplay(
			losebra, loseusa, "",
			() => touchedObstacle,
			() => {
				// Win tests are tried in this order and only the first that applies is used; a
				// destination only counts when moveCharacter is set, and then the win comes once
				// control ends and no Die gesture is playing.
				if(useNearMethodWin)
					return character.movement.IsNear(point, useNearMethodDistance);
				else if(haswin != null)
					return haswin();
				else if(point != default(Vector3) && moveCharacter) {
					return !MoveManager.IsControlling && !CharacterManager.IsGesturing("", character, "Die");
				}
				else if(useFarMethodWin) {
					// Example: a point 10 units from the start counts as won once IsNear says the
					// character is no longer within 10 units of where it began.
					return !character.movement.IsNear(startPos, Vector3Utils.DistanceFrom(point, startPos));
				}
				else {
					print("__ AvoidObstaclesGameplay No win condition!");
					return false;
				}
			}, 
			onupdate,
			() => {

				// Restart puts the character back at its start, clears the touch flag, revives it
				// and begins the move again toward the same destination.
				character.transform.position = startPos;
				touchedObstacle = false;

				if(dieOnTouch)
					character.UnDie();

				if(moveCharacter)
					MoveManager.GameplayMove(0, character, spot: spot, toChunkPosition: toChunkPosition, point: point, target: dest, spotScenario: chunk);

                if (onrestart != null) {
					onrestart();
				}
			},
			"",
			() => {
				// On loss the move is ended and, with dieOnTouch, the character is killed; restart
				// then calls UnDie.
				if(moveCharacter)
					MoveManager.GameplayMoveEnd();

				if(dieOnTouch)
					character.Die();

				if(onlose != null) {
					onlose();
				}
			}, 
			-1 , -1
		);

		foreach(var ta in triggerAreas) {
			Destroy(ta.gameObject);
		}
		
		// Only the spawned point markers are destroyed; character targets are kept, and null
		// entries are skipped.
		foreach(Transform t in targets) {
			if(t != null && points != null)
				Destroy(t.gameObject);
		}

		if(moveCharacter)
			MoveManager.GameplayMoveEnd();

		instance.gameObject.SetActive(false);
	}
}
