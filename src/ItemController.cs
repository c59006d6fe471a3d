/*
 * Tracks the CharacterItem objects attached to the Character on the same GameObject, matched by
 * object name. Setup checks each name against a prefab in Resources before spawning it through
 * ItemManager and attaching it. Removing an item detaches it from the character, and destroying it
 * removes it first and then deletes its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemController : MonoBehaviour
{
    public List<CharacterItem> items = new List<CharacterItem>();
    private Character _npc;

    /// <summary>
    /// The Character is fetched from this GameObject on first use and cached.
    /// </summary>
    public Character npc
    {
        get {
            if (_npc == null)
            {
                _npc = GetComponent<Character>();
            }
            return _npc;
        }
    }

    public void Setup(string[] items)
    { 
        if (items == null) { return; }
        foreach (var item in items)
        {
            var itemPrefab = GetItemPrefab(item);
            // The loaded prefab serves only as an existence check; the spawn itself goes through
            // ItemManager by name.
            if (itemPrefab != null)
            {
                AddItem(item);
            }
            else
            {
                print("__ itemPrefab item not found="+item);
            }   
                   
        }
    }

    public static CharacterItem GetItemPrefab(string item)
    {
        return Resources.Load<CharacterItem>("Prefabs/CharacterItems/" + item);
    }

    public CharacterItem AddItem(CharacterItem item)
    {
        // A duplicate name is not listed twice, but the item is still reparented to the character
        // either way.
        if (GetItem(item.name))
        {
            print("already have this item=" + item.name);
        }
        else {
            items.Add(item);
        }
         
        item.UpdateParenting(npc);
        return item;
    }

    public CharacterItem AddItem(string item)
    {
        var newItem = ItemManager.SpawnItem(item);
        AddItem(newItem);
        return newItem;
    }

    public CharacterItem GetItem(string item)
    {
        return items.Find(i => i.name == item);
    }


    public void DestroyItem(string item)
    {
        var it = RemoveItem(item);
        if (it == null)
        {
            Debug.Log("There was no item to be removed!");
            return;
        }
        Destroy(it.gameObject);
    }

    public CharacterItem RemoveItem(string itemName) {
        var item = GetItem(itemName);
        if (item == null) { return null; }
        items.Remove(item);
        item.transform.parent = null;
        item.OnRemoveItem(npc);
        return item;
    }
}
