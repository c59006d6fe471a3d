/*
 * One inventory slot. Initialize fills it from an item name, title, count and sprite, or as a
 * greyed "NoItem" placeholder when the name is empty. Clicking a real item plays a sound, opens
 * the panel for its category and marks it inspected, which hides the "new" badge.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryItemUI : MonoBehaviour, IPointerClickHandler
{
	public Image item;
	public Sprite noItem;
	public Text title;
	public Text quantity;
	public Image newBackground;
	public Text newText;

	// INITIALIZE
	public void Initialize(string itemName, string _title, int _quantity, Sprite sprite)
	{
		// The GameObject name becomes the item key that OnPointerClick later looks up.
		name = itemName == string.Empty ? "NoItem" : itemName;

		transform.SetParent(Singleton<MenuManager>.instance.inventoryPanel.itemUIParent);
		// Owned items go to the front of the list and placeholders to the back.
		if (itemName == string.Empty)
			transform.SetAsLastSibling();
		else
			transform.SetAsFirstSibling();

		transform.localScale = Vector3.one;

		if (sprite != null)
			item.sprite = sprite;
		else
			item.sprite = noItem;

		item.color = name != "NoItem" ? Color.white : Color.grey;

		quantity.text = "x" + _quantity;

		// A zero count or a placeholder hides the whole quantity box, not just its text.
		if (_quantity == 0 || itemName == string.Empty)
			quantity.transform.parent.gameObject.SetActive(false);

		title.text = _title;

		newText.text = LocalizationManager.Get("Novo", "New");

		// An item counts as new until its "_AlreadyInspected" key exists in PlayerPrefs; the
		// stored value is never read.
		bool isNew = !PlayerPrefs.HasKey(itemName + "_AlreadyInspected") && itemName != string.Empty;
		newBackground.gameObject.SetActive(isNew);
	}

	// EVENTS
	public void OnPointerClick(PointerEventData data)
	{
		// Don't process
		if (name == "NoItem")
			return;

		SoundManager.PlayAudio("Confirm");

		ItemRecipe itemRecipe = ItemManager.GetItemRecipe(name);

		// Categories not listed here open nothing, but the click still clears the badge.
		switch (itemRecipe.GetCategory)
		{
			case ItemCategory.Book:
				Singleton<MenuManager>.instance.inventoryPanel.bookArea.book = name;
				Singleton<MenuManager>.instance.inventoryPanel.bookArea.gameObject.SetActive(true);
				break;

			case ItemCategory.Relic:
			case ItemCategory.Money:
			case ItemCategory.Furniture:
				Singleton<MenuManager>.instance.inventoryPanel.inventoryInspector.currentSelected = name;
				Singleton<MenuManager>.instance.inventoryPanel.inventoryInspector.gameObject.SetActive(true);
				break;

			case ItemCategory.Scroll:
				Singleton<MenuManager>.instance.inventoryPanel.scrollReader.currentScroll = name;
				Singleton<MenuManager>.instance.inventoryPanel.scrollReader.gameObject.SetActive(true);
				break;
		}

		// Is New
		PlayerPrefs.SetString(itemRecipe.name + "_AlreadyInspected", string.Empty);
		newBackground.gameObject.SetActive(false);
	}
}
