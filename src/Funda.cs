/*
 * Sling item. Start puts the owner in the staff pose, StartSpinning and StopSpinning swap between
 * the staff and spinning animator flags along with the Spin sound, and Throw runs the ThrowingRock
 * coroutine. The coroutine launches a copy of the held rock toward a point or along a direction
 * and waits for its tween. It can then spawn an impact effect before calling oncomplete.
 * IsRockTravelling stays true from the rock's spawn until after oncomplete returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Funda : CharacterItem {
	public GameObject rock;
	public GameObject funda;
	public ParticleSystem rockImpactEffect;
	bool isRockTravelling;
	public float rockSpeed = 30;

	public bool IsRockTravelling { get { return isRockTravelling; } }

	void Start () {
		GetMyCharacter.animator.SetBool ("IsUsingStaff", true);
	}
	public void StartSpinning(CustomHash hash){
		GetMyCharacter.animator.SetBool ("IsUsingStaff", false);
		GetMyCharacter.animator.SetBool ("IsSpinningFunda", true);
		SoundManager.PlayAudio ("Spin",oncomplete:null);
	}
	public void SetShowRock(bool on){
		rock.SetActive(on);
	}
	public void StopSpinning(){
		GetMyCharacter.animator.SetBool ("IsSpinningFunda", false);
		GetMyCharacter.animator.SetBool ("IsUsingStaff", true);
		SoundManager.StopAudio ("Spin");
	}
	public void Throw(CustomHash hash){
		StartCoroutine (ThrowingRock (hash));
	}
	public IEnumerator ThrowingRock(CustomHash hash){
        Vector3 point = hash.Get("point", new Vector3());
        Vector3 direction = hash.Get("direction", new Vector3());

		var col = hash.Get ("collider", false);
        bool finalImpact = hash.Get("finalimpact", false);
        Action oncomplete = hash.Get ("oncomplete", (Action)null);

        // A zero point means none was given; otherwise the direction is redrawn toward the point
        // with length 25. For example, with the owner at the origin and point (10,0,0), direction
        // becomes (25,0,0) and the destination is (25,2,0).
        if (point != new Vector3()) {
			direction = (point - GetMyCharacter.transform.position).normalized * 25;//special case to hit better
		}

		GetMyCharacter.animator.SetTrigger ("ThrowFunda");

		yield return new WaitForSeconds(0.1f);
		isRockTravelling = true;
		GameObject newRock = Instantiate (rock);
		newRock.name = "Rock";
		newRock.layer = LayerMask.NameToLayer ("Temp");

		if (col) {
			newRock.AddComponent<BoxCollider> ();
			newRock.AddComponent<Rigidbody> ().useGravity = false;
		}
			
		// The copy starts where the held rock currently is.
		newRock.transform.position = rock.transform.position;
		newRock.transform.localScale = Vector3.one * 2;

		iTween.RotateAdd (newRock, iTween.Hash ("amount", Vector3.up * 360, "speed", 30, "easetype", iTween.EaseType.linear));
		Vector3 dest = GetMyCharacter.transform.position + direction + Vector3.up*2;
		iTween.MoveTo (newRock, iTween.Hash ("name", "RockMovement", "position", dest,  "speed",rockSpeed,"easetype", iTween.EaseType.linear));

		// Waits only on the named movement tween, not on the spin.
		yield return iTweenUtils.WaitingItween (newRock, "RockMovement");
		if (finalImpact) {
			SpawnImpact (new CustomHash ("pos", dest));
		}
		if (newRock != null)
			Destroy (newRock);
		if (oncomplete != null)
			oncomplete ();
		// Cleared last, so oncomplete still sees the rock as travelling.
		isRockTravelling = false;
	}
	public void SpawnImpact(CustomHash hash){
        Vector3 pos = hash.Get ("pos", new Vector3());
		SoundManager.PlayAudio ("Punch",oncomplete:null);
		ParticleSystem rockImpact = Instantiate (rockImpactEffect);
		rockImpact.transform.position = pos;
		rockImpact.Play ();
		// The effect object is removed after one second.
		Destroy (rockImpact.gameObject, 1f);
	}
}
