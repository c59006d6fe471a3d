/*
 * Runs a pushing contest between a pushing group and an opposing group. It records their start
 * positions and positions obtained with direction * distance, and sets walking and pushing
 * animator flags per group. While the "Push" action bar runs, each frame both groups glide toward
 * a point between those two positions chosen by the bar's fill. A restart snaps them back to the
 * start; at the end pushing is switched off and animator updates are restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushController : MonoBehaviour {

	public static IEnumerator GameplayPushing(string nickname = "", Character character = null, string[] nicknames = null, List<Character> characters = null,
	                                           string nicknameAgainst = "", string nicknameThemAgainst = "", Character characterAgainst = null, string[] nicknamesAgainst = null, List<Character> charactersAgainst = null,
	                                           float distance = 40f, float timeToWin = 10f, Vector3 direction = default(Vector3), Action onrestart = null,
	                                           bool charactersPush = true, bool charactersPushAgainst = false, bool charactersWalk = false, bool characterAgainstWalk = true) {

		// Sources apply in order, so a later one wins: nicknames replaces the list and drops a
		// single character added just above; on the opposing side nicknamesAgainst and then
		// nicknameThemAgainst replace it the same way.
		if (characters == null)
			characters = new List<Character>();

		if (nickname != string.Empty)
		  	character = CharacterManager.FindCharacter(nickname);

		if (character != null)
			characters.Add(character);

		if (nicknames != null)
			characters = CharacterManager.FindCharacters(string.Empty, nicknames);


		if (charactersAgainst == null)
			charactersAgainst = new List<Character>();

		if (nicknameAgainst != string.Empty)
			characterAgainst = CharacterManager.FindCharacter(nicknameAgainst);

		if (characterAgainst != null)
			charactersAgainst.Add(characterAgainst);

		if (nicknamesAgainst != null)
			charactersAgainst = CharacterManager.FindCharacters(string.Empty, nicknamesAgainst);

		if (nicknameThemAgainst != string.Empty)
			charactersAgainst = CharacterManager.FindCharacters(nicknameThemAgainst);




		// A zero vector means no direction was given, so the push defaults to -Vector3.forward.
		if (direction == default(Vector3))
			direction = -Vector3.forward;

		Vector3[] initialPos = characters.ToPositionArray();
		Vector3[] initialPosAgainst = charactersAgainst.ToPositionArray();

		Vector3[] finalPos = characters.ToPositionArray(direction * distance);
		Vector3[] finalPosAgainst = charactersAgainst.ToPositionArray(direction * distance);

		// The pushing group is listed first, so for i below characters.Count, allCharacters[i] is
		// characters[i].
		List<Character> allCharacters = new List<Character>(); allCharacters.AddRange(characters); allCharacters.AddRange(charactersAgainst);
		foreach (Character c in allCharacters) {
			c.movement.updateAnimator = false;

			bool isWalking = (characters.Contains(c) && charactersWalk) || (charactersAgainst.Contains(c) && characterAgainstWalk);
			c.animator.SetBool("IsWalking", isWalking);

			bool isPushing = (characters.Contains(c) && charactersPush) || (charactersAgainst.Contains(c) && charactersPushAgainst);
			c.animator.SetBool("IsPushing", isPushing);
		}

		yield return ActionBarController.GameplayActionBar(LocalizationManager.Get<string>("Os soldados encontraram o bebê.", "Soldiers found the baby!"), "Push", 0.25f, 0.08f, 1f, -1f, 0f, timeToWin, 200, () => {
			// Fill 1 targets the start positions and fill 0 the other ones; at fill 0.25 the
			// target sits a quarter of the way from the far position back to the start. The outer
			// Lerp moves each character only a deltaTime * 5 share of the remaining gap per frame,
			// so they glide instead of jumping.
			float percent = ActionBarController.instance.actionBar.fillAmout;
			
			for (int i = 0; i < characters.Count; i++) {
				Vector3 end = Vector3.Lerp(finalPos[i], initialPos[i], percent);
				allCharacters[i].transform.position = Vector3.Lerp(allCharacters[i].transform.position, end, Time.deltaTime * 5);
			}

			for (int i = 0; i < charactersAgainst.Count; i++) {
				Vector3 end = Vector3.Lerp(finalPosAgainst[i], initialPosAgainst[i], percent);
				charactersAgainst[i].transform.position = Vector3.Lerp(charactersAgainst[i].transform.position, end, Time.deltaTime * 5);
			}
		}, null, string.Empty, string.Empty, string.Empty, false, null, () => {
			// On restart both groups snap to their recorded start positions before the camera call
			// and onrestart run.
			for (int i = 0; i < characters.Count; i++) {
				characters[i].transform.position = initialPos[i];
			}

			for (int i = 0; i < charactersAgainst.Count; i++) {
				charactersAgainst[i].transform.position = initialPosAgainst[i];
			}

			CameraFollow.CamFollow(false, character);
		if (onrestart != null)
			  onrestart();
		});

		// Animator updates stay off for the whole contest and are switched back on only here.
		foreach (Character c in allCharacters) {
			c.movement.updateAnimator = true;
			c.animator.SetBool("IsPushing", false);
		}

	}

}
