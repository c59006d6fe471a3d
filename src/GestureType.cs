/// <summary>
/// SwipeController picks gestures by number, in this order, to match its gesture graphics.
/// </summary>
public enum GestureType
{
	SwipeUp,
	SwipeDown,
	SwipeLeft,
	SwipeRight
}
