/*
 * Handles each child of a prop in a chunk in turn: the camera follows it, lightning strikes, fires
 * start and the tree tips over. The next tree starts only after the fall animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightingTrees : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{
		//chunk         Prop location.
		string chunk = hash.Get("chunk", string.Empty);

		//prop        	Prop children prefab.
		string prop = hash.Get("propChildren", string.Empty);

		var propChildren = ScenarioManager.GetPropChildren(chunk, prop);
		foreach(var tree in propChildren)
		{
			CameraFollow.CamFollow
			(
				target: tree
			);

			// Holds the camera on the tree for two seconds before the strike.
			yield return StageManager.Waiting(2f);

			LightningEffect.SpawnLightningStrike
			(
				position: tree.position
			);

			// Three fires 6 units apart along z (the offsets are x,z pairs) cover the length of the
			// fallen tree.
			EffectManager.SpawnMultiple
			(
				"FireLarge",
				point: tree.position,
				offset_arrayxz: new Vector2[]{new Vector2(0, 0), new Vector2(0, 6), new Vector2(0, 12)}
			);

			SoundManager.PlayAudio
			(
				"FallTree",
				volume: 0.5f
			);

			// The rotation is started without waiting, so it runs alongside the 1.5 s move below.
			// Both last the same time, and only the move is awaited.
			ScenarioManager.AnimateProp
			(
				animation: "RotateAdd",
				propInstance: tree.gameObject,
				input: new object[]{"amount", Vector3.right * 70f, "time", 1.5f, "easetype", "linear"}
			);

			yield return ScenarioManager.AnimatingProp
			(
				animation: "MoveAdd",
				propInstance: tree.gameObject,
				input: new object[]{"amount", Vector3.right, "time", 1.5f, "easetype", "linear"}
			);
		}
	}
}
