/// <summary>
/// Spot names.
/// </summary>
public static class Scenarios
{
	public const string Bed = "Bed";
}
