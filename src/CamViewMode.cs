/// <summary>
/// Saved in PlayerPrefs by its number (SettingsGame), so the order stays.
/// </summary>
public enum CamViewMode
{
	ThirdPerson,
	Panoramic
}
