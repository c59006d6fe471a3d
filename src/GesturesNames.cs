/// <summary>
/// Gesture names for CharacterManager.GestureStart and GestureStop.
/// </summary>
public static class GesturesNames
{
	public const string RaiseHand = "RaiseHand";
}
