/*
 * Shows one scroll item. Start wires the close button and the header, and each OnEnable loads the
 * scroll named by currentScroll. It fills one text child per paragraph, sizes the scroll to the
 * paragraph count and tints its images. currentScroll must be set before the object is activated,
 * as InventoryItemUI does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollReader : MovingRectTransform
{
	public Text scrollReaderTitle;
	public Text scrollTitle;
	public Button closeButton;
	public Transform textListParent;
	public RectTransform scroll;
	public RectTransform content;

	// Initializing
	public string currentScroll;

	void Start()
	{
		closeButton.onClick.AddListener(() =>
		{
			gameObject.SetActive(false);
			Singleton<MenuManager>.instance.RaiseEvent("event", "OnHideInventoryBook");
		});

		scrollReaderTitle.text = LocalizationManager.Get("Pergaminho", "Scroll");
	}

	// ONENABLE
	void OnEnable()
	{
		ScrollInfo scrollInfo = ItemManager.GetScrollInfo(currentScroll);
		ItemRecipe itemRecipe = ItemManager.GetItemRecipe(currentScroll);

		// An unknown name leaves the texts and sizes from the previously shown scroll.
		if (scrollInfo == null || itemRecipe == null)
		{
			Debug.Log("failed scroll reader=" + currentScroll);
			return;
		}

		scrollTitle.text = LocalizationManager.Get(itemRecipe.title_bra, itemRecipe.title_usa);

		// Spare text children are disabled, and paragraphs beyond the child count are not shown.
		for (int i = 0; i < textListParent.childCount; i++)
		{
			Text text = textListParent.GetComponentChild<Text>(i);
			text.enabled = i < scrollInfo.paragraphs.Count;
			if (text.enabled)
				text.text = scrollInfo.paragraphs[i].GetLocalizedText;
		}

		// 4 pars have 300 height, there's margin between. the first par starts -150, and the last ends +150
		float scrollHeight = (300 * scrollInfo.paragraphs.Count) - (80 * scrollInfo.paragraphs.Count);
		scroll.SetHeight(scrollHeight);

		// Works out to 300 per paragraph, so 3 paragraphs give 900.
		content.SetHeight(1200*scrollInfo.paragraphs.Count/4);

		foreach (Image image in scroll.GetComponentsInChildren<Image>())
		{
			image.color = ColorHelper.ParseColor(itemRecipe.color);

			// TINTS
			HSBColor c = HSBColor.FromColor(image.color);
			// Halving saturation and forcing full brightness gives a pale version of the recipe
			// color.
			c.s *= 0.5f;
			c.b = 1f;
			image.color = c.ToColor();
		}
	}
}
