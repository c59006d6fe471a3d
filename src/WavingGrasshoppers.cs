/*
 * Runs a segment where waves of grasshoppers sweep a plantation and the character must cross
 * between them. Executing starts four spawner coroutines on the Game singleton, since a
 * ScriptableObject cannot host coroutines, then yields until GameplayManager.ExecutingGameplay
 * finishes. Each spawner's trigger sets touchedGrassHoppers, the flag the first lambda returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WavingGrasshoppers : CharacterAction
{
    /// <summary>
    /// Lives on the asset, so it keeps its value between runs. It is cleared before the gameplay
    /// starts and again in the lambda that puts the character back at the start.
    /// </summary>
    bool touchedGrassHoppers = false;

    public override IEnumerator Executing(CustomHash hash)
    {
        // Waves sit 15, 35, 55 and 70 units behind the start spot and begin after 1, 10, 15 and 20
        // seconds of stage waiting, so farther waves start later.
        Singleton<Game>.instance.StartCoroutine(SpawnGrasshoppers(default, "Start", "EgyptPlantations", Vector3.back * 15, 1));
        Singleton<Game>.instance.StartCoroutine(SpawnGrasshoppers(default, "Start", "EgyptPlantations", Vector3.back * 35, 10));
        Singleton<Game>.instance.StartCoroutine(SpawnGrasshoppers(default, "Start", "EgyptPlantations", Vector3.back * 55, 15));
        Singleton<Game>.instance.StartCoroutine(SpawnGrasshoppers(default, "Start", "EgyptPlantations", Vector3.back * 70, 20));
        touchedGrassHoppers = false;

        yield return GameplayManager.ExecutingGameplay(
            "Os gafanhotos atacaram",
            "The grasshoppers attacked",
            string.Empty,
    		() => touchedGrassHoppers,
    		() => MoveManager.IsNear(null, "Hebrew_0", "ToExitMiddle", "EgyptPlantations", Vector3.forward * 10) || (MoveManager.IsControlling == false && !CharacterManager.IsGesturing("Hebrew_0", null, "Die")),
    		() => {
    			// Fast mode moves the character straight to the same spot and offset that the
    			// nearness check uses.
    			if (Singleton<PlaybackManager>.instance.fastMode) {
                    MoveManager.SetCharacterPosRot("Hebrew_0", string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null, default(Vector3), default(Vector3), default(Vector3), 1f, default(Vector3), default(Vector3), string.Empty, "ToExitMiddle", "EgyptPlantations", string.Empty, string.Empty, string.Empty, false, Vector3.forward * 10, 2f, 1f, null, false, false);
                }
    		},
            () => {
                // Clears contact from an earlier attempt before the character is revived and moved
                // back to Start.
                touchedGrassHoppers = false;
                ScenarioManager.HideTerrainDetails("Terrain", 0, 120, 120, false, 0);
                ScenarioManager.HideTerrainDetails("Terrain", 15, 0, -1, true, 5);
                MoveManager.SetCharacterPosRot("Hebrew_0", string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty, null, default(Vector3), default(Vector3), default(Vector3), 1f, default(Vector3), default(Vector3), string.Empty, "Start", "EgyptPlantations", string.Empty, string.Empty, string.Empty, false, default(Vector3), 0f, 0f, null, false, false);
                CharacterManager.SetDeath("Hebrew_0", dead: false);
	    		// The move goal matches the nearness check: ToExitMiddle plus 10 units forward.
	    		MoveManager.GameplayMove(1, null, "Hebrew_0", offset: Vector3.forward * 10, spot: "ToExitMiddle", spotScenario: "EgyptPlantations", destArea: 4, helpbra: "Chegue ao final das plantações de trigo, espere ondas de gafanhotos passar para atravessar", helpusa: "Get to the other side of wheat plantations, wait for the wave of grasshopper to pass");

            },
            "",
            () => {
                MoveManager.GameplayMoveEnd();
                CharacterManager.SetDeath("Hebrew_0", dead: true);
            }
        );

        MoveManager.GameplayMoveEnd();
        yield return 0;
    }

    IEnumerator SpawnGrasshoppers(Vector3 pos = default, string spot = "", string spotScenario = "", Vector3 offset = default, float delay = 0f)
    {
        // pos is replaced only when both spot and scenario are given, and the offset is added
        // either way.
        if (spot != string.Empty && spotScenario != string.Empty) {
            pos = ScenarioManager.GetSpotPos(spotScenario, spot);
        }

        pos += offset;

        GameObject prefab = ScenarioManager.GetProp("EgyptPlantations", "GrassHoppers");
        ParticleSystem grassHoppers = Instantiate(prefab).GetComponent<ParticleSystem>();
        grassHoppers.gameObject.SetActive(true);
        grassHoppers.transform.position = pos;

        // The trigger is a child at zero local position and rotation, so it moves with the swarm.
        // Its callback sets the shared flag for whatever object it reports.
        TriggerArea loseArea = new GameObject("LoseArea").GetOrAddComponent<TriggerArea>();
        loseArea.transform.SetParent(grassHoppers.transform);
        loseArea.transform.localPosition = Vector3.zero;
        loseArea.transform.localEulerAngles = Vector3.zero;
        loseArea.Setup(
                string.Empty, 
                default(Vector3), 
                default(Vector3), 
                null, 
                delegate (GameObject g, GameObject o) { touchedGrassHoppers = true; }, 
                null, 
                null, 
                10f, 
                new Vector3(5, 5, 40), 
                default(Vector3), 
                "Props");
        // Starts inactive so nothing registers during the initial delay.
        loseArea.gameObject.SetActive(false);

        yield return StageManager.Waiting(delay);

        // Each cycle is 11 seconds: 1 second of particles with no trigger, 5 seconds where contact
        // sets the flag, then 5 seconds clear for the player to cross. The clear time is a plain
        // wait, as fast mode skips the stage's waits and the loop would never yield.
        do
        {
            SoundManager.PlayAudio("Grasshoppers", volume: 0.5f);
            grassHoppers.Play();
            yield return StageManager.Waiting(1f);
            loseArea.gameObject.SetActive(true);
            yield return StageManager.Waiting(5f);
            grassHoppers.Stop();
            SoundManager.StopAudio("Grasshoppers");
            loseArea.gameObject.SetActive(false);
            yield return new WaitForSeconds(5f);
        } while (grassHoppers);
    }
}
