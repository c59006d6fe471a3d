/*
 * Finds the fly swarm nearest the player's character and runs an action bar in which each step
 * fills 1/fliesCount and swats one fly. A shared index makes sure each fly is swatted at most
 * once, even when progress callbacks repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class KillingFlies : CharacterAction
{
	int lastSwattedFlyIndex = -1;

	public override IEnumerator Executing(CustomHash hash)
	{
		//Nickname      Nickname of the player's character.
		string nickname = hash.Get("nickname", string.Empty);

		var nearestFly = EffectManager.GetNearestEffect(toNickname:nickname, onlyBaseId:"Flies");
		if(nearestFly == null) yield break;
		var nearest = nearestFly.GetComponent<FliesSystem>();
		var fliesCount = nearest.GetFlies.Count;
		// Reset on every run so a reused instance starts swatting again from fly 0.
		lastSwattedFlyIndex = -1;
		yield return ActionBarController.GameplayActionBar
		(		
			iconId:"Fight", 

			selfForce : 1f / fliesCount,
			opponentForce : 0f,
			initialValue : 0f,
	
			winValue : 1f,
			loseValue:-1f,

			onprogress : p => {
				// Progress maps to a fly index. With 5 flies, p = 0.4 gives index 2, and the clamp
				// keeps p = 1 at index 4.
				Singleton<Game>.instance.StartCoroutine(KillingFly(nearest, nickname, (int)Mathf.Clamp(p * fliesCount, 0f, fliesCount - 1)));
			}
		);
	}

	IEnumerator KillingFly(FliesSystem nearest, string nickname, int flyIndex)
	{
		// A callback whose index is not above the last one returns at once, so the gesture and
		// slap play only once per new index.
		if(flyIndex <= lastSwattedFlyIndex) yield break;
		lastSwattedFlyIndex = flyIndex;

		CharacterManager.GestureStart
		(
			nickname, 
			gesture : "Throw"
		);

		yield return StageManager.Waiting(0.1f);

		SoundManager.PlayAudio
		(
			"Slap",
			volume: 0.5f
		);

		yield return StageManager.Waiting(0.1f);
		nearest.GetFlies[flyIndex].gameObject.SetActive(false);
		yield return StageManager.Waiting(0.1f);
		MoveManager.Look(nickname: nickname, dir: Vector3.forward);
	}
}
