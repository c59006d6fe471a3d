/*
 * Moses raises his hand and lightning shows over the sea, then an action bar game drives the
 * strength of the lightning on his staff. After the bar finishes, water effects, waterfalls and
 * the middle water play in timed steps. Finally both lightnings are removed and the background
 * music change is undone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartingRedSea : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{
		CharacterManager.GestureStart("Moses", gesture: "RaiseHand");
		ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowLightningAtSea");
		yield return StageManager.Waiting(3f);
		LightningEffect.AddConstantLightning("MosesLighting", new Vector3(), "Staff", "Moses");
		SoundManager.PlayAudio("Action", volume: 0.5f);
		// Opponent force 0.1 outweighs self force 0.05, so the bar drains unless the player keeps
		// acting. It starts at 0, between a lose value of -1 and a win value of 1.
		yield return ActionBarController.GameplayActionBar
		(
			loseText:string.Empty,
			iconId:"Lightning", 

			opponentForce : 0.1f, 
			selfForce : 0.05f,
			initialValue : 0f,
	
			winValue : 1f,

			loseValue : -1f,
			
			timeToWin:1000f, 
			timeToLose:1000f,

			onupdate : () => {
				var progress = ActionBarController.instance.actionBar.fillAmout;
				// Past half fill a second lightning is added. This runs every frame, so the add
				// call is repeated with the same id.
				if(progress > 0.5f)
					LightningEffect.AddConstantLightning("MosesLighting2", new Vector3(), "Staff", "Moses");

				// Both lightnings take the current fill as their force, so they brighten and dim
				// with the bar.
				LightningEffect.SetConstantLightningForce(string.Empty, new string[]{"MosesLighting", "MosesLighting2"}, progress);
			},
			
				foregroundColor : Color.blue 
					
		);

		yield return StageManager.Waiting(3f);
		ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowWaterEffectsLeft");
		yield return StageManager.Waiting(2f);
		ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowWaterEffectsRight");
		yield return StageManager.Waiting(2f);
		ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowWaterfalls");
		ScenarioManager.ScenarioMethod("RedSeaMiddle", "ShowMiddleWaterToGround", 5f);
		yield return StageManager.Waiting(7f);
		LightningEffect.RemoveConstantLightning("MosesLighting");
		LightningEffect.RemoveConstantLightning("MosesLighting2");
		Singleton<SoundManager>.instance.backgroundMusic.UndoChangeBackgroundMusic();
	}
}
