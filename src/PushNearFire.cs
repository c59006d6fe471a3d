/*
 * Runs an action bar that sets the FireLight intensity from the fill. It adds up to three fire
 * effects at the FirePillar spot as the fill passes 0.3, 0.5 and 0.7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushNearFire : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{
		var maxIntensity = hash.Get<float>("lightIntensity", 10f);

		yield return ActionBarController.GameplayActionBar
		(
			loseText:string.Empty,
			iconId:"Fire", 

			opponentForce : 0.08f, 
			selfForce : 0.05f,
			initialValue : 0.2f,
	
			winValue : 1f,

			loseValue:0f,
			
			timeToWin:200f, 
			timeToLose:200f,

			onupdate : () => {
				var progress = ActionBarController.instance.actionBar.fillAmout;
				// With the default maxIntensity of 10, a fill of 0.6 gives intensity 6.
				SpotLightController.ModifyLight
				(
					id: "FireLight",
					intensity: progress * maxIntensity
				);

				// Each Exists check guards one stage, so a fire is spawned only while its id is
				// absent rather than on every frame.
				if(progress > 0.3f && !(EffectManager.Exists("Fire_0")))
					EffectManager.SpawnEffect
					(
						id: "Fire",
						spotScenario: "ValleySouthEast",
						spot: "FirePillar"
					);

				// The second and third fires are stacked 6 and 10 units above the first.
				if(progress > 0.5f && !(EffectManager.Exists("Fire_1")))
					EffectManager.SpawnEffect
					(
						id: "Fire",
						spotScenario: "ValleySouthEast",
						spot: "FirePillar",
						offset: Vector3.up * 6
					);

				if(progress > 0.7f && !(EffectManager.Exists("Fire_2")))
					EffectManager.SpawnEffect
					(
						id: "Fire",
						spotScenario: "ValleySouthEast",
						spot: "FirePillar",
						offset: Vector3.up * 10
					);
			}
		);
	}
}
