/*
 * Carried dead body that keeps its child Animator in the dead pose and drives the carrier's
 * IsCarrying flag, setting it when parented and clearing it when the item is disabled.
 * SpawnDeadBody adds a character model loaded by prefab name and stripped of its Character
 * component, so the model is only visual.
 */
using UnityEngine;

public class CarriedBody : CharacterItem {

    
	private Animator _bodyDead;
	public Animator bodyDead { get {
			if (_bodyDead == null)
                _bodyDead = GetComponentInChildren<Animator>();
            return _bodyDead;
		} }

	void Start() {
        if (bodyDead != null)
            bodyDead.SetBool("DeadPose", true);
	}

	void OnDisable(){
		if (GetMyCharacter != null) {
			GetMyCharacter.animator.SetBool ("IsCarrying", false);
		}
	}

    public void SpawnDeadBody(CustomHash hash) {
        string prefab = hash.Get("prefab", string.Empty);
        var newBodyDead = CharacterManager.LoadCharacter(prefab).transform;
        var go = newBodyDead.gameObject;
        // Removing Character leaves only the model and its Animator under this item.
        Destroy(go.GetComponent<Character>());
        newBodyDead.SetParent(transform);
        newBodyDead.localPosition = Vector3.zero;
        newBodyDead.localEulerAngles = Vector3.zero;
        bodyDead.SetBool("DeadPose", true);
    }

	public override void UpdateParenting (Character character)
	{
		base.UpdateParenting (character);
		character.animator.SetBool ("IsCarrying", true);
	}
}
