/// <summary>
/// Serializable record of a character's prefab, names, variation, item and customization string
/// lists, and starting active state.
/// </summary>
[System.Serializable]
public class CharacterRecipe
{
	public string prefab = string.Empty;
	public string name_usa = string.Empty;
	public string name_bra = string.Empty;
	public string variation = string.Empty;
	public string[] items;
	public string[] customization;
	public string[] customization_items;
	public bool startActive = true;
}
