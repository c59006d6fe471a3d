/// <summary>
/// A text in Portuguese and English, Portuguese first; LocalizedValue gives the one for the chosen
/// language.
/// </summary>
public class DataLocalized
{
	public string bra;
	public string usa;

	public DataLocalized(string bra, string usa)
	{
		this.bra = bra;
		this.usa = usa;
	}

	public static DataLocalized Construct(string bra, string usa)
	{
		return new DataLocalized(bra, usa);
	}

	public string LocalizedValue
	{
		get
		{
			return LocalizationManager.Get(bra, usa);
		}
	}
}
