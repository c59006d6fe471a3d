/// <summary>
/// Picks the Portuguese or the English value by the language saved in SettingsMenu; Brazil unless
/// USA was chosen.
/// </summary>
public static class LocalizationManager
{
	public static string Get(string bra, string usa)
	{
		return Get<string>(bra, usa);
	}

	public static T Get<T>(T bra, T usa)
	{
		return SettingsMenu.GetCountry() == Country.USA ? usa : bra;
	}
}
