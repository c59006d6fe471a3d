public static class Itens
{
	/// <summary>
	/// Item names, used through ToString().
	/// </summary>
	public enum Key
	{
		Plague4
	}
}
