using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the selected inventory item turning in front of the inspector camera, with its title and
/// description.
/// </summary>
public class InventoryInspector : MonoBehaviour
{
	public Text itemTitle;
	public Text itemDescription;
	public Button closeButton;
	public CameraInspector cameraInspector;

	// Initializing
	public string currentSelected;

	void Start()
	{
		closeButton.onClick.AddListener(() =>
		{
			gameObject.SetActive(false);
			Singleton<MenuManager>.instance.RaiseEvent("event", "OnHideInventoryInspector");
		});
	}

	// ONENABLE
	void OnEnable()
	{
		// currentSelected must be set before the object is activated, because it is read here;
		// InventoryItemUI sets it just before SetActive(true).
		ItemRecipe itemRecipe = ItemManager.GetItemRecipe(currentSelected);

		if (itemRecipe == null)
		{
			Debug.Log("failed inventory inspector=" + currentSelected);
			return;
		}

		itemTitle.text = itemRecipe.GetLocalizedTitle;
		itemDescription.text = itemRecipe.GetLocalizedDescription;

		// The item turns about its vertical axis at the recipe's speed, in degrees per second.
		cameraInspector.UpdateItem(ItemManager.GenerateItemGraphics(itemRecipe), cameraInspector.viewCamLocalOffset, Vector3.up * itemRecipe.inspector_rotation_speed);
	}

	void OnDisable()
	{
		cameraInspector.RemoveItem();
	}
}
