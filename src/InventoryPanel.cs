/*
 * Shows the inventory one category at a time. Start localizes the title and tab labels and makes
 * each tab redraw its category and highlight itself. OnEnable redraws Money each time the panel
 * opens. RedrawItems clears the slots and creates one InventoryItemUI per recipe in the category,
 * filled from the player's inventory or left as an empty placeholder when the item isn't owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour
{
	public Button closeButton;
	public Text inventoryTitle;

	public InventoryItemUI itemUIPrefab;
	public Transform itemUIParent;

	public Transform tabsParent;

	public InventoryInspector inventoryInspector;
	public BookArea bookArea;
	public ScrollReader scrollReader;

	// Initialize
	private ItemCategory currentCategory;

	Color normal;
	Color selected;

	// START
	void Start()
	{
		inventoryTitle.text = LocalizationManager.Get("Inventário", "Inventory");

		closeButton.onClick.AddListener(() =>
		{
			gameObject.SetActive(false);
			Singleton<MenuManager>.instance.RaiseEvent("event", "OnHideInventory");
		});

		// Tab tints are read from the scene: child 1's starting color becomes the idle tint and
		// child 0's becomes the selected tint.
		normal = tabsParent.GetComponentChild<Button>(1).image.color;
		selected = tabsParent.GetComponentChild<Button>(0).image.color;

		foreach (Button button in tabsParent.GetComponentsInChildren<Button>())
		{
			if (button.name == "Relic")
				button.GetComponentInChildren<Text>().text = LocalizationManager.Get("Relíquias", "Relics");
			if (button.name == "Money")
				button.GetComponentInChildren<Text>().text = LocalizationManager.Get("Moedas", "Coins");
			if (button.name == "Scroll")
				button.GetComponentInChildren<Text>().text = LocalizationManager.Get("Pergaminhos", "Scrolls");
			if (button.name == "Book")
				button.GetComponentInChildren<Text>().text = LocalizationManager.Get("Livros", "Books");
			if (button.name == "Furniture")
				button.GetComponentInChildren<Text>().text = LocalizationManager.Get("Mobília", "Furniture");

			button.onClick.AddListener(() => {

				// The tab's GameObject name is parsed as an ItemCategory, so tab names must match
				// category names.
				ItemCategory itemCategory = button.name.ToEnum<ItemCategory>();
				RedrawItems(itemCategory);

				// Every tab is reset to idle first, so only the clicked tab ends up highlighted.
				Button[] buttons = tabsParent.GetComponentsInChildren<Button>();
				for (int index = 0; index < buttons.Length; index++)
				{
					Button b = buttons[index];
					b.image.color = normal;
				}
				button.image.color = selected;
			});
		}
	}

	// ENABLE
	void OnEnable()
	{
		// Money is shown by default each time the panel opens.
		RedrawItems(ItemCategory.Money);
	}

	// REDRAW ITEMS
	private void RedrawItems(ItemCategory itemCategory)
	{
		currentCategory = itemCategory;

		// Destroy All Childs
		itemUIParent.DestroyChildren(false, true);

		// Draw New Ones
		List<ItemRecipe> itemRecipes = ItemManager.GetItemRecipesByCategory(currentCategory);
		foreach (ItemRecipe itemRecipe in itemRecipes)
		{
			// A null result means the player doesn't own this recipe's item.
			ItemInventory itemInventory = Singleton<ItemManager>.instance.inventory.GetItem(itemRecipe.name);

			if (itemInventory != null)
			{
				GenerateItemUI(itemInventory.itemName, LocalizationManager.Get(itemRecipe.title_bra, itemRecipe.title_usa), itemInventory.quantity, IconManager.GetIcon(Item.iconidPrefix + itemRecipe.name).sprite);
			}
			else
			{
				// An unowned recipe still takes a slot, shown as an empty placeholder that sorts
				// last.
				GenerateItemUI(string.Empty, string.Empty, 0, null);
			}
		}
	}

	private void GenerateItemUI(string itemName, string title, int quantity, Sprite sprite)
	{
		// Initialize places the new slot under itemUIParent.
		InventoryItemUI itemUI = Instantiate(itemUIPrefab);

		itemUI.Initialize(itemName, title, quantity, sprite);
	}
}
