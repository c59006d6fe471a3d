/// <summary>
/// Names the stages pass to the managers: character recipes, chunks, spots, sounds and items.
/// </summary>
public static class GameProgress
{
	public static class CharactersNames
	{
		public const string Pharaoh = "Pharaoh";
		public const string Moses = "Moses";
		public const string Frog = "Frog";
	}

	/// <summary>
	/// Chunk names.
	/// </summary>
	public static class StagesNames
	{
		public const string PharaohPalace = "PharaohPalace";
		public const string PharaohChamber = "PharaohChamber";
	}

	/// <summary>
	/// Spot names.
	/// </summary>
	public static class Scenarios
	{
		public const string Bed = "Bed";
		public const string Entrance = "Entrance";
	}

	public static class AudiosNames
	{
		public const string Frogs = "Frogs";
		public const string DarkTheme = "DarkTheme";
	}

	public static class Items
	{
		public const string Plague2 = "Plague2";
	}
}
