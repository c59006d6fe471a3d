/*
 * A pickup placed in the world, with a trigger sphere that detects the currently controlled
 * character. On contact it reports the capture to ItemManager, plays a sound and starts the
 * capture animation. The entered flag makes this happen once per overlap, and it is reset when
 * something leaves the trigger.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public static string iconidPrefix="Item_";
    public ItemRecipe itemRecipe;
    public bool useInventory;
    public bool registerTake;
    public string Id
    {
        get
        {
            return ItemManager.GetId(this);

        }
    }

    private SphereCollider _myCollider;
    public SphereCollider GetMyCollider
    {
        get {
            if (_myCollider == null)
            {
                // The collider is looked up or added once, then cached for later reads.
                _myCollider = this.GetOrAddComponent<SphereCollider>();
            }
            return _myCollider;
            }
    }
    public void InitializeCollision()
    {
        var mycollider = gameObject.GetOrAddComponent<SphereCollider>();
        mycollider.isTrigger = true;
        mycollider.radius = 2;
    }
    public void InitRotation()
    {
        var rotate = gameObject.GetOrAddComponent<RotateBehaviour>();
        rotate.RotationAmount = Vector3.up*100;
    }

    bool entered;
    void OnTriggerStay(Collider other){
        var character = other.GetComponent<Character>();
        if (character == null) { return; }
        if (character!=Singleton<MoveManager>.instance.currentCharacter) { return; }
        // OnTriggerStay fires every physics step while the colliders overlap, so this flag stops
        // repeated captures.
        if (entered) { return; }
        entered = true;
        ItemManager.OnCaptureItem(this);
        SoundManager.PlayAudio("CaptureItem",volume:0.5f);
        ItemManager.CaptureAnimation(string.Empty,-1,this,string.Empty,character,0.5f,true,true);
    }


    void OnTriggerExit(Collider other){
        // Any collider leaving clears the flag, not only the character.
        entered = false;
    }
}
