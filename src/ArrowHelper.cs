using System.Collections;
using UnityEngine;

/// <summary>
/// A floating arrow above the character that turns smoothly toward the nearer of the first path
/// point and the final destination.
/// </summary>
public class ArrowHelper : MonoBehaviour {
	Vector3 target;
	public float lerp = 5;
	public Vector3 localPlayerOffset = new Vector3(0, 5, 0);

	void Update() {
		transform.position = Singleton<MoveManager>.instance.currentCharacter.transform.position + localPlayerOffset;
		transform.LookAtLerp(target, Time.deltaTime * lerp);
		var euler = transform.localEulerAngles;
		// A roll of 90 degrees and half the scale in every camera mode except Panoramic.
		euler.z = Singleton<CameraManager>.instance.currentCamViewMode == CamViewMode.Panoramic ? 0 : 90;
		transform.localEulerAngles = euler;
		float scale = Singleton<CameraManager>.instance.currentCamViewMode == CamViewMode.Panoramic ? 0.1f : 0.05f;
		transform.localScale = Vector3.one * scale;
	}

	void OnEnable() {
		StartCoroutine(UpdatingTarget());
	}

	IEnumerator UpdatingTarget() {
		SetTarget();
		// The target is read again after 0.1s, then the arrow snaps to it, so the first frame does
		// not lerp from a default direction.
		yield return new WaitForSeconds(0.1f);
		SetTarget();
		transform.LookAtLerp(target, 1);

		while (true) {
			yield return new WaitForSeconds(0.5f);
			// Skips the refresh while nothing is controlled but keeps the loop alive.
			if (!MoveManager.IsControlling) {
				continue;
			}
			SetTarget();
		}
	}

	void SetTarget() {
		var currentCharacterPos = Singleton<MoveManager>.instance.currentCharacter.transform.position;
		var finalDestinationPoint = Singleton<MoveManager>.instance.moveDestinationArea.GetFinalDestPoint;
		var path = Singleton<MoveManager>.instance.moveDestinationArea.GetFirstDestParticle;
		if (path != null) {
			var firstPoint = path.transform.position;
			var distFinalDest = Vector3.Distance(currentCharacterPos, finalDestinationPoint);
			var distPath = Vector3.Distance(currentCharacterPos, firstPoint);
			// Points at whichever is nearer, so a path point behind the destination is not chosen.
			var showFirstDest = distPath < distFinalDest;
			// If there is a path for the particles and it closer than destination, we will show pointing it
			if (showFirstDest) {
				target = firstPoint;
			} else {
				// If the destination is closer, like showing beneath the player, we will show pointing it
				target = finalDestinationPoint;
			}
		} else {
			target = finalDestinationPoint;
		}
	}
}
