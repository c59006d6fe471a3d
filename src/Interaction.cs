/*
 * Stores paired dialog lines in two parallel lists, bra and usa, kept the same length.
 */
using System.Collections.Generic;

[System.Serializable]
public class Interaction
{
	public List<string> dialogsBra = new List<string>();
	public List<string> dialogsUSA = new List<string>();

	public Interaction()
	{

	}

	public Interaction(string dialogBra, string dialogUSA)
	{
		this.Add(dialogBra, dialogUSA);
	}

	public Interaction(List<string> _dialogsBra, List<string> _dialogsUSA)
	{
		// Uses the bra count for both lists, so the usa list must be at least as long.
		for (int i = 0; i < _dialogsBra.Count; i++)
		{
			this.Add(_dialogsBra[i], _dialogsUSA[i]);
		}
	}

	public Interaction(string[] _dialogsBra, string[] _dialogsUSA)
	{
		for (int i = 0; i < _dialogsBra.Length; i++)
		{
			this.Add(_dialogsBra[i], _dialogsUSA[i]);
		}
	}

	public bool IsEmpty
	{
		get
		{
			if (dialogsBra.Count == 0 || dialogsUSA.Count == 0)
			{
				return true;
			}

			return false;
		}
	}

	public void Add(string bra, string usa)
	{
		// A pair with either side empty is dropped whole, which keeps both lists aligned by index.
		if (bra == string.Empty || usa == string.Empty)
		{
			return;
		}

		this.dialogsBra.Add(bra);
		this.dialogsUSA.Add(usa);
	}
}
