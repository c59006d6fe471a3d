/*
 * Stages "go find an item" tasks. The item is optionally taken out of the inventory and spawned at
 * a scenario spot or given point plus an offset, and a guided move toward that point starts with
 * help text. The step finishes once the inventory holds exactly one of the item. The multiple-item
 * form runs these tasks one after another with a one-second pause between them.
 */
using UnityEngine;
using System.Collections;

public class FindItem : MonoBehaviour {

	public static IEnumerator GameplayFindMultipleItem(string nickname = "", 
	                                                    string[] items = null, 
	                                                    bool spawnItem = true, 
	                                                    bool removeFromInventory = true, 
	                                                    string[] spawnItemSpots = null,
	                                                    string spawnItemSpotScenario = "",
	                                                    Vector3[] offsets = null,
	                                                    Vector3[] points = null,
	                                                   string[] helpbrausa = null, string helpbra = "", string helpusa = "") {
		// items, spawnItemSpots, offsets and points are read in parallel by index, so each must
		// have at least items.Length entries; helpbrausa and the scenario name are shared by every
		// item.
		for (int i = 0; i < items.Length; i++) {
			yield return GameplayFindItem(nickname,
			                               items[i],
			                               spawnItem,
			                               removeFromInventory,
			                               spawnItemSpots[i],
			                               spawnItemSpotScenario,
			                               offsets[i],
			                               points[i],
			                              helpbrausa, helpbra, helpusa);
		
			yield return StageManager.Waiting(1f);
		}
	}

	public static IEnumerator GameplayFindItem(string nickname = "", 
	                                    string item = "", 
	                                    bool spawnItem = true, 
	                                    bool removeFromInventory = true, 
	                                    string spawnItemSpot = "",
	                                    string spawnItemSpotScenario = "",
	                                    Vector3 offset = default(Vector3), Vector3 point = default(Vector3),
	                                    string[] helpbrausa = null, string helpbra = "", string helpusa = "") {

		// A non-null array overrides helpbra and helpusa with its first two entries.
		if (helpbrausa != null) {
			helpbra = helpbrausa[0];
			helpusa = helpbrausa[1];
		}


		// The spot lookup replaces point only when both the spot and its scenario are given; the
		// offset is added in either case, e.g. point (2,0,5) plus offset (0,1,0) gives (2,1,5).
		if (spawnItemSpot != string.Empty && spawnItemSpotScenario != string.Empty) {
			string spot = spawnItemSpot;	
			point = ScenarioManager.GetSpotPos(spawnItemSpotScenario, spot);
		}

		point += offset;
		
		if (removeFromInventory)
			ItemManager.RemoveItemInventory(item);
		
		if (spawnItem)
			ItemManager.GenerateItem(item, point);

		MoveManager.GameplayMove(0f, null, nickname, null, string.Empty, point, default(Vector3), null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, null, null, 0f, helpbra, helpusa);

		yield return StageManager.Waiting(1f);

		yield return GameplayManager.ExecutingGameplay(
			string.Empty,
			string.Empty, string.Empty,
			null, () => {
				// Win test: exactly one of the item is in the inventory.
				return ItemManager.GetInventoryQuantity(item) == 1;
			});

		MoveManager.GameplayMoveEnd();

		yield return StageManager.Waiting(0.5f);
	}

}
