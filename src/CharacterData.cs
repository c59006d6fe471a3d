public static class CharacterData
{
	/// <summary>
	/// Character names, used through ToString().
	/// </summary>
	public enum Key
	{
		Egyptian,
		EgyptianWoman,
		HebrewSlave
	}
}
