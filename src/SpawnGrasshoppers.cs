/*
 * Places a ring of grasshoppers around the Hebrew character under a spinning parent and makes each
 * one bob up and down. Each gets a trigger: when an object named Rock comes near, it sends
 * SpawnImpact to the Funda item at the rock's position, destroys the grasshopper and the rock, and
 * raises the shoot counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnGrasshoppers : CharacterAction
{	
	public override IEnumerator Executing(CustomHash hash) 
	{
		var nickname = "Hebrew";
		var numberOfGrasshoppers = 20;
		var distanceToPoint = 7f;
		var angularSpeed = 30f;
		var verticalSpeed = 15f;
		// Integer division gives 360 / 20 = 18 degrees between grasshoppers, so i = 5 sits at 90
		// degrees.
		var angleOffset = 360 / numberOfGrasshoppers;
		var height = 1.5f;
		var heightAnimation = 3f;
		
		var charPos = MoveManager.GetCharacterPos(nickname);
		var gr = new GameObject
		(
			"Grasshoppers"
		);
		
		var grParent = gr.transform;
		grParent.position = charPos;
 
		// Rotating the parent spins the whole ring around the character at angularSpeed.
		iTween.RotateAdd(grParent.gameObject, iTween.Hash("amount", Vector3.up * 360f, "speed", angularSpeed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));


		for(int i = 0; i < numberOfGrasshoppers; i ++)
		{
			var circlePos = CircleUtils.GetPosition(i * angleOffset, charPos, distanceToPoint, height);

			// Each grasshopper is parented to the spinning object, and its bobbing starts after a
			// random delay of up to one second.
			var newGrasshopper = 
			EffectManager.SpawnEffect(id:"Grasshopper", point:circlePos, parent:grParent);

			(Singleton<Game>.instance).ExecuteIn(UnityEngine.Random.Range(0f, 1f), () => iTween.MoveAdd(newGrasshopper, iTween.Hash("amount", Vector3.up * heightAnimation, "speed", verticalSpeed, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong)));


			var newGrasshopperTrigger = newGrasshopper.SpawnChildComponent<TriggerArea>(string.Empty);
			newGrasshopperTrigger.Setup(withTag:string.Empty,
				position: newGrasshopper.transform.position,
				rotation: Vector3.zero,
				parent: null,
				onNear:
				(me, other) => {
					if(other.name == "Rock")
					{
						ItemManager.SendItem("Hebrew", null, "Funda", "SpawnImpact", new object[]{"pos", other.transform.position});
						// me is the trigger child, so its parent is the grasshopper effect, which
						// is destroyed whole.
						UnityEngine.Object.Destroy(me.transform.parent.gameObject);
						UnityEngine.Object.Destroy(other);
						GameplayManager.Get<ShootTargetController>().RaiseCounter();		
					}
				},
				onFar: null, onEnter: null,
				size:2f,
				sizev:Vector3.zero,
				offset:Vector3.zero,
				layer:"Temp");
		}

		// Returns after one frame. The grasshoppers keep spinning and reacting on their own after
		// this action ends.
		yield return 0;
	}

}
