public static class ChunkManager
{
	/// <summary>
	/// Chunk names, used through ToString().
	/// </summary>
	public enum Key
	{
		PharaohHall,
		PharaohPalace
	}
}
