/// <summary>
/// Character recipe names.
/// </summary>
public static class CharactersNames
{
	public const string Moses = "Moses";
	public const string Miriam = "Miriam";
	public const string Frog = "Frog";
}
