/// <summary>
/// Character recipe names.
/// </summary>
public static class Characters
{
	/// <summary>
	/// Each value is spelled exactly like its constant, and code comparing these strings depends on
	/// that spelling.
	/// </summary>
	public const string Moses = "Moses";
	public const string Sheep = "Sheep";
	public const string Zippora = "Zippora";
	public const string Gershom = "Gershom";
	public const string Eliezer = "Eliezer";
	public const string Jetro = "Jetro";
	public const string Donkey = "Donkey";
}
