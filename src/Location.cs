/// <summary>
/// The regions of the story; a region scene and its baked chunks are named by these values.
/// </summary>
public enum Location
{
	None,
	Egypt,
	Midian,
	RedSea,
	Desert,
	Sinai,
	Nebo
}
