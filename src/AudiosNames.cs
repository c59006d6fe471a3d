/// <summary>
/// Sound names for SoundManager.
/// </summary>
public static class AudiosNames
{
	public const string Confirm = "Confirm";
	public const string DarkTheme = "DarkTheme";
}
