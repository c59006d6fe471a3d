/*
 * Puts its owner's animator into IsUsingStaff on Start, or logs when there is no owner.
 */
using UnityEngine;

public class Staff : CharacterItem {
	void Start () {
		if (GetMyCharacter != null && GetMyCharacter.animator != null)
			GetMyCharacter.animator.SetBool ("IsUsingStaff", true);
		else
			Debug.Log ("______ Staff Initing without owner");
	}
}
