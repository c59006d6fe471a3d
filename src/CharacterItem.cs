/*
 * Base for items attached to a Character. UpdateParenting moves the item onto a humanoid bone of
 * the character's Animator. It then copies the offset, and optionally the scale, from the prefab
 * registered under the item's name. Subclasses override OnRemoveItem and UpdateParenting to set
 * animator flags. Send forwards a named message with a CustomHash to this object's components.
 */
using UnityEngine;

public class CharacterItem : MonoBehaviour {
	
	/// <summary>
	/// Looked up on every access instead of being cached.
	/// </summary>
	public Character GetMyCharacter{ get{ return GetComponentInParent<Character> (); } }

    public HumanBodyBones parentBone = HumanBodyBones.RightHand;

    public bool useLocalScale1 = false;
    public bool usePrefabScale = false;
	public virtual void OnRemoveItem(Character character){
	}
	public virtual void UpdateParenting(Character character){
		if (character.animator == null) {
			// Without an animator, the item is only parented to the character root and gets no
			// bone or offset.
			transform.parent = character.transform;
            Debug.Log("___AddItem animator not found=" + character.name);
            return;
		}
		Transform boneParenting = character.animator.GetBoneTransform (parentBone);
		if (boneParenting == null) {
			Debug.Log ("_____parentBone=" + parentBone + " not found item=" + name + " character=" + character.name);
			return;
		}
		string itemName = name;
        CharacterItem prefab = ItemManager.GetCharacterItemPrefab(itemName);
        if (prefab == null) {
            Debug.Log("item prefab not found=" + itemName);
            return;
        }
        transform.SetParent (boneParenting);
		// The prefab's world position and rotation are used as the local offset from the bone.
		transform.localPosition = prefab.transform.position;
		transform.localRotation = prefab.transform.rotation;

        if (useLocalScale1) {
            transform.localScale = Vector3.one;
            // One specific nickname keeps the prefab scale in place of 1; usePrefabScale below
            // overrides both cases.
            if (character.nickname == "Moses")
                transform.localScale = prefab.transform.localScale;
        }
        if (usePrefabScale) {
            transform.localScale = prefab.transform.localScale;
        }
    }

	public void Send(string method,CustomHash args = null){
		SendMessage (method, args);
	}
}
