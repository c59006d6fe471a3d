public static class EffectData
{
	/// <summary>
	/// Effect names, used through ToString().
	/// </summary>
	public enum Key
	{
		Flies
	}
}
