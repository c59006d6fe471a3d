/*
 * Holds a list of dialog interactions and reports whether it has usable dialog.
 */
using System.Collections.Generic;

[System.Serializable]
public class DialogInfo
{
	public List<Interaction> interactions = new List<Interaction>();
	public DialogInfo()
	{

	}

	public DialogInfo(string _dialogBra, string _dialogUSA)
	{
		this.Add(new Interaction(_dialogBra, _dialogUSA));
	}

	public DialogInfo(List<string> _dialogsBra, List<string> _dialogsUSA)
	{
		// Unlike Add, this adds the interaction without the empty check.
		this.interactions.Add(new Interaction(_dialogsBra, _dialogsUSA));
	}

	public bool HasAnyDialog
	{
		get
		{
			if (this.interactions.Count == 0)
			{
				return false;
			}

			// True only when at least one interaction exists and none is empty.
			return this.interactions.TrueForAll(i => !i.IsEmpty);
		}
	}

	public void Add(Interaction interaction)
	{
		if (interaction.IsEmpty)
		{
			return;
		}

		this.interactions.Add(interaction);
	}
}
