/*
 * Keeps minimap talk markers on nearby characters that have dialog. One coroutine refreshes the
 * colliders array with a sphere query around the controlled character. A second coroutine runs
 * every half second: it clears every marker whose id contains "NearCharacter_" and then adds one
 * marker for each collider that qualifies.
 */
using System.Collections;
using UnityEngine;

public class CharactersNearPlayer : MonoBehaviour {
	public Collider[] colliders;
	IconData customTalkIcon;
	public int frequency = 5;
	public int radius = 18;
	public float npcDialogSize = 16;

	void OnEnable() {
		customTalkIcon = IconManager.GetIcon("Talk").ShallowClone();
		StartCoroutine(Updating());
		StartCoroutine(UpdatingMarkersForTalkers());
	}

	IEnumerator Updating() {
		yield return new WaitForSeconds(0.5f);
		while (true) {
			// With frequency 5 the sphere query runs every 0.2 seconds.
			yield return new WaitForSeconds(1f / frequency);
			colliders = Physics.OverlapSphere(Singleton<MoveManager>.instance.currentCharacter.transform.position, radius, LayerMask.GetMask("Character"), QueryTriggerInteraction.Collide);
		}
	}

	IEnumerator UpdatingMarkersForTalkers() {
		yield return new WaitForSeconds(0.5f);
		while (true) {
			yield return new WaitForSeconds(0.5f);

			if (!MoveManager.IsControlling) {
				// Once control is lost, this coroutine stops until the component is enabled again,
				// and the markers from its last pass stay on the map.
				yield break;
			}

			MinimapManager.RemoveAllMarkersWith("NearCharacter_");
			// Updating first assigns colliders at about 0.7 seconds, before this loop's first pass
			// at about 1 second.
			for (int i = 0; i < colliders.Length; i++) {
				var charCollider = colliders[i];
				ProcessNearTalker(charCollider);
			}
		}
	}

	void ProcessNearTalker(Collider charCollider) {
		// Ignore noone selected / empty selected / himself
		if (charCollider == null) {
			return;
		}

		var dialog = charCollider.GetComponent<NPCDialog>();
		if (charCollider.transform == Singleton<MoveManager>.instance.currentCharacter.transform) {
			return;
		}

		if (dialog == null || !dialog.enabled || !dialog.dialogInfo.HasAnyDialog) {
			return;
		}

		// The key comes from the dialog's character. Several colliders on one character therefore
		// produce a single marker, and the prefix matches the bulk removal above.
		var idx = "NearCharacter_" + dialog.character.GetInstanceID();
		if (Singleton<MinimapManager>.instance.ExistMarker(idx)) {
			return;
		}
		Singleton<MinimapManager>.instance.AddMarker(idx, customTalkIcon, charCollider.transform, default(Vector3));
	}
}
