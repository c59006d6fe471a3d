/// <summary>
/// The language choice, saved by name under the "Language" key (SettingsMenu).
/// </summary>
public enum Country
{
	USA,
	Brazil
}
