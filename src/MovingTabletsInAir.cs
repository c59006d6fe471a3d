/*
 * Takes the double tablet item from Moses and flies its two halves to points beside him while
 * spinning them. It then fades a flare between them and destroys the item once the flare is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingTabletsInAir : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{
		// The fast-mode modifier scales every timing here, so one value keeps the move, the wait
		// and the flare in step.
		var duration = 3f * PlaybackManager.GetFastModeModifier;

		var tablets = ItemManager.RemoveItem("Moses", "DoubleTabletRock") as DoubleTabletRock;

		var tabletRotation = iTween.Hash
		(
			"amount", Vector3.up * 360f,
			"time", 1f * PlaybackManager.GetFastModeModifier, 
			"looptype", iTween.LoopType.loop,
			"easetype", iTween.EaseType.linear
		);

		var tabletMovement = iTween.Hash 
		(	
			"position", MoveManager.GetCharacterPos("Moses", new Vector3(2, 3, 4)),
			"time", duration
		);

		iTween.MoveTo(tablets.tablet1, tabletMovement);
		// The tablets land mirrored across Moses: x = 2 for tablet1 and x = -2 for tablet2, both 3
		// up and 4 out.
		tabletMovement["position"] = MoveManager.GetCharacterPos("Moses", new Vector3(-2, 3, 4));
		iTween.MoveTo(tablets.tablet2, tabletMovement);

		iTween.RotateAdd(tablets.tablet1, tabletRotation);
		iTween.RotateAdd(tablets.tablet2, tabletRotation);

		yield return StageManager.Waiting(duration);

		// The flare sits at the midpoint of the two tablets.
		SpotLightController.AddFlare
		(
			id:"TenLawsMiracle",
			point: tablets.tablet1.transform.position/2 + tablets.tablet2.transform.position/2
		);
		
		yield return SpotLightController.FadingFlare("TenLawsMiracle", -1f, 2f, duration);

		MonoBehaviour.Destroy(tablets.gameObject);
	}
}
