/// <summary>
/// Chunk names.
/// </summary>
public static class Chunks
{
	public const string JetroHouse = "JetroHouse";
}
