/*
 * Base for items held against the body. It sets the owner's IsCarrying animator flag on Start and
 * again whenever it is reparented, and clears the flag on removal. Reset makes Spine the default
 * bone in place of the right hand.
 */
using UnityEngine;

public class CarriedItem : CharacterItem {

	void Start(){
		if (GetMyCharacter != null && GetMyCharacter.animator != null) {
			GetMyCharacter.animator.SetBool ("IsCarrying", true);
		} else {
			Debug.Log ("_______CarriedItem without owner item=" + name);
		}
	}

	public override void OnRemoveItem (Character npc)
	{
		base.OnRemoveItem (npc);
		npc.animator.SetBool ("IsCarrying", false);
	}

	public override void UpdateParenting(Character npc){
		base.UpdateParenting (npc);
		npc.animator.SetBool ("IsCarrying", true);
        
        //Pitra carries the baby in the wrong position
        if (npc.nickname == "Pitra" && name.Contains( "CarriedBaby")) {
            Debug.Log("hot fix CarriedBaby for pitra character");
            // These values replace the transform that base.UpdateParenting has just copied from
            // the prefab.
            transform.localPosition = new Vector3(0, 0, 0.005f);
            transform.localEulerAngles = new Vector3(0, -90, 0);
            transform.localScale = Vector3.one * 0.005f;
        }
    }
    void Reset() {
        parentBone = HumanBodyBones.Spine;
    }
}
