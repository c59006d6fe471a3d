/*
 * Keeps a serializable list of item names with counts, and adding or removing by name moves a
 * count up or down. An entry is created on its first add and dropped when its last unit is
 * removed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemInventory
{

    public string itemName;
    public int quantity;

    public ItemInventory(string _itemName) {

        itemName = _itemName;
        quantity = 0;
    }

    /// <summary>
    /// Resolves itemName as a type name; Type.GetType returns null when no such type is found.
    /// </summary>
    public System.Type GetItemType { get { return System.Type.GetType(itemName); } }
}

[System.Serializable]
public class Inventory
{
    public List<ItemInventory> items = new List<ItemInventory>();

    public ItemInventory GetItem(string itemName)
    {
        return items.Find(i=>i.itemName==itemName);
    }

    public void RemoveItem(string item)
    {
        if (items == null)
        {
            Debug.Log("inventory.items==null");
            return;
        }
        ItemInventory itemInventory = items.Find(i => i.itemName == item);
        if (itemInventory == null) {
            Debug.Log("Inventory nothing to remove");
            return;
        }
        // At a count of 1 the entry is dropped rather than left at 0, so 3 becomes 2 while 1
        // removes it.
        if (itemInventory.quantity == 1)
        {
            items.Remove(itemInventory);
        }
        else {
            itemInventory.quantity -= 1;
        }
    }

    public void AddItem(string item)
    {
        if (items == null)
        {
            Debug.Log("inventory.items==null");
            return;
        }
        if (!items.Exists(i => i.itemName == item))
        {
            // New entries start at 0, so the increment below makes a first add give a count of 1.
            items.Add(new ItemInventory(item));
        }
        ItemInventory it = GetItem(item);
        it.quantity += 1;
    }
}
