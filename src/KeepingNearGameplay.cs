using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scripted mini-game where a character must stay within range of a moving target until it reaches
/// a destination point.
/// </summary>
public class KeepingNearGameplay : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{
		//nickname                  Nickname of the character that has to keep near the target.
		string nickname = hash.Get("nickname", string.Empty);
		//character                 Character that has to keep near the target. Replaced when a nickname is set.
		Character character = hash.Get<Character>("character");

		//spot                      Spot set for the next goal.
		string spot = hash.Get("spot", string.Empty);
        //spotScenario				Spot's scenario. Used only when a spot is set.
        string spotScenario = hash.Get("spotScenario", string.Empty);

        //destPoint                 Destination coordinates.
        UnityEngine.Vector3 destPoint = hash.Get<Vector3>("destPoint");

		//target                    What the character will follow.
        Transform target = hash.Get<Transform>("target");

		//targetCloud               Set cloud that will be used as the target.
		string targetCloud = hash.Get("targetCloud", string.Empty);

		//distanceToLose            Distance that the character must keep from the target to continue the game.
		float distanceToLose = hash.Get("distanceToLose", 14f);

		//distanceToWin             Distance that the character must be from the destination to win.
		float distanceToWin = hash.Get("distanceToWin", 9f);

		 //losebra                   Audio set for the character when the game is lost.
		 string losebra = hash.Get("losebra", string.Empty);
		 //loseusa                   Effect set for the dialogue when the game is lost.
		 string loseusa = hash.Get("loseusa", string.Empty);

		//helpusa                   Effect set for the dialogue - based on US culture.
		string helpusa = hash.Get("helpusa", string.Empty);
		//helpbra                   Audio set for the character - based on BRA culture.
		string helpbra = hash.Get("helpbra", string.Empty);

		//onupdate                  Any ongoing work to do while the game runs.
		Action onupdate = hash.Get<Action>("onupdate");
		//onrestart                 Action made when the game is restarted.
		Action onrestart =	hash.Get<Action>("onrestart");
		//onlose                    Action taken when the game is lost.
		Action onlose = hash.Get<Action>("onlose");

		//--// Checking start...

		if (spot != string.Empty && spotScenario != string.Empty) {
			// A named spot overrides any destPoint passed in, but only when both spot and scenario
			// are given.
			destPoint = ScenarioManager.GetSpotPos (spotScenario, spot);
		}

		if (nickname != string.Empty) {
			// A nickname replaces the passed character; with neither set, reading the start
			// position below fails.
			character = CharacterManager.FindCharacter (nickname);
		}	

		if (targetCloud != string.Empty) {
			// A cloud name overrides any target transform passed in.
			target = CloudsEffect.GetCloud (targetCloud);
		}
		//--// Checking end...

		//--// Setting start...
		var startPos = character.transform.position;
		// Start position and facing are captured once so every restart puts the character back in
		// the same pose.
		var startLook = character.transform.forward;
		//--// Setting end...

		//--// Game-play start...
		yield return GameplayManager.ExecutingGameplay
		(
			losebra,        //-String Audio for lose Target
			loseusa,        //-String Effect for lose Target

			string.Empty,

			//-Func ForceFailure    If true the player loses
			() => {
				// Losing is checked by nickname, so the character found from the nickname is the
				// one measured, not a character passed in alone.
				return !MoveManager.IsNear(nickname:nickname, toTarget:target, distance:distanceToLose);
			},

			//-Func ForceSuccess    If true the player wins
			() => {
				// Winning means being within distanceToWin of the destination, 9 units by default.
				return MoveManager.IsNear(nickname:nickname, point:destPoint, distance:distanceToWin);
			},

			//-Action onupdate,      Action runs every frame
			onupdate,

			//-Action onrestart,    Action on loss but without failure, resets the character and the movement
			() => {
				// Reset the pose before restarting movement so the new move starts from the
				// original spot.
				MoveManager.SetCharacterPosRot(nickname, pos:startPos, look:startLook);
				MoveManager.GameplayMove(character:character, nickname:nickname, point:destPoint, helpbra:helpbra, helpusa:helpusa);
				if (onrestart != null) {
					onrestart();
				}
			},

			string.Empty,

			//-Action onlose,       Action taken when the game is over, does not run if the player wins
			() => {
				MoveManager.GameplayMoveEnd();
				if (onlose != null) {
					onlose();
				}
			},

			-1f,
			-1f
		);

		// Movement is ended again after the game so it stops on a win too, where the lose callback
		// does not run.
		MoveManager.GameplayMoveEnd();
		//--// Game-play end...
	}
}
