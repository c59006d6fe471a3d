/// <summary>
/// Parsed from the item data's category and from the inventory's tab button names.
/// </summary>
public enum ItemCategory
{
	Money,
	Scroll,
	Relic,
	Furniture,
	Book
}
