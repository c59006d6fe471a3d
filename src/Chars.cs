/// <summary>
/// Character nicknames, as the dialogs name the speakers.
/// </summary>
public static class Chars
{
	public const string Jetro = "Jetro";
	public const string Zippora = "Zippora";
}
