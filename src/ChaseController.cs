/*
 * Runs a chase minigame in which the named character must reach an end spot while a chaser closes
 * in. The character is first sent toward spotEnd, and after a one-second wait ExecutingGameplay
 * watches the two distance tests. Loss comes when chaserNickname is within destAreaToLose of the
 * character, and the win when the character is within destAreaToWin of spotEnd. Restart puts
 * everyone back at their start spots and sends the chasers off again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChaseController : MonoBehaviour {
    
	static public IEnumerator ChaseGameplay(
		string nickname = "", 
		string spotEnd = "",
		string spotScenarioEnd = "", 
		string spotStart = "",
		string spotScenarioStart = "",
		float destArea = 10f,
		float destAreaToWin = 30f,
		float destAreaToLose = 20f,

		string helpbra = "",
		string helpusa = "",
		string losebra = "",
		string loseusa = "",
		string onrestartcoroutine = "",
		
		string chaserNickname = "", 
		string chasersNickname = "", 
		string spotChaserStart = "", 
		string spotScenarioChaserStart = "",
		float randomOffsetRangeMaxChaserStart = 0f, 
		string spotChaserEnd = "", 
		string spotScenarioChaserEnd = "",
		float randomOffsetRangeMaxChaserEnd = 0f) {

		MoveManager.GameplayMove(0, nickname: nickname, spot: spotEnd, spotScenario: spotScenarioEnd, destArea: destArea, helpbra: helpbra, helpusa: helpusa);

		// Gives the move started above a second to get under way before the win and loss tests
		// start.
		yield return StageManager.Waiting(1f);

		yield return GameplayManager.ExecutingGameplay(
			losebra, loseusa, "",
			() => MoveManager.IsNear(null, nickname, "", "", new Vector3(), chaserNickname, null, new Vector3(), null, destAreaToLose),
			() => MoveManager.IsNear(null, nickname, spotEnd, spotScenarioEnd, new Vector3(), "", null, new Vector3(), null, destAreaToWin), 
			null,
			() => {
				
				// Places every character matching chasersNickname at their start spot, scattered
				// by up to randomOffsetRangeMaxChaserStart, before sending them to their end spot.
				MoveManager.SetCharacterPosRot("", "", null, "", chasersNickname, null, null, "", "", null, new Vector3(), new Vector3(), new Vector3(), 1f, new Vector3(), new Vector3(), "", spotChaserStart, spotScenarioChaserStart, "", "", "", false, new Vector3(), randomOffsetRangeMaxChaserStart, 0f, null, false, true);

				MoveManager.MoveThem(nickname: chasersNickname, spotScenario: spotScenarioChaserEnd, spot: spotChaserEnd, randomOffsetRange: randomOffsetRangeMaxChaserEnd);

				// The chased character is moved back to its own start spot last.
				MoveManager.SetCharacterPosRot(nickname, "", null, "", "", null, null, "", "", null, new Vector3(), new Vector3(), new Vector3(), 1f, new Vector3(), new Vector3(), "", spotStart, spotScenarioStart, "", "", "", false, new Vector3(), 0f, 0f, null, false, false);
			},
			onrestartcoroutine, null, -1 , -1
		);

		MoveManager.GameplayMoveEnd();
	}
}
