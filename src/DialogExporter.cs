/*
 * Listens to raised game events and collects dialog, narration and scenario interaction lines as
 * text, writing them to .txt files under the application's data path in a TextExporter folder.
 * Every event passes through all four processors: ExtractLine turns matching events into lines
 * kept in the in-memory lists, and Export writes a list out when its trigger event,
 * OnFinishedStage or OnUnloadScenario, arrives. The lists are kept between events, so each export
 * holds every line gathered so far.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DialogExporter : Singleton<DialogExporter>
{
	public List<string> dialogFile = new List<string>();
	public List<string> scenarioFile = new List<string>();
	public List<string> narratives = new List<string>();
	public Dictionary<string, List<string>> characterDialogs = new Dictionary<string, List<string>>();

	public override void OnEventRaised(CustomHash hash)
	{
		base.OnEventRaised(hash);

		this.ProcessAllText(hash);
		this.ProcessScenarios(hash);
		this.ProcessCharacterDialogs(hash);
		this.ProcessNarratives(hash);
	}

	private void ProcessCharacterDialogs(CustomHash hash)
	{
		// Target is null here, so repeated lines are not filtered out; the callback files each
		// line under its speaker, adding a scene header the first time a speaker appears.
		this.ExtractLine(hash, null, "OnDialogStart", "\t", args: new[] { "content" }, onsucceed: (result) =>
		{
			if (!this.characterDialogs.ContainsKey(hash.Get("speaker"))) // Character has no dialogs yet
			{
				this.characterDialogs.Add(hash.Get("speaker"), new List<string>()); // Add Key
				this.characterDialogs[hash.Get("speaker")].Add("\nCena " + StageManager.GetCurrentStageId + " " + StageManager.GetCurrentStage().GetTitleLocalized + "\n"); // Add Scene of Character with his first stage/cena
			}
			this.characterDialogs[hash.Get("speaker")].Add(result);
		});

		foreach (string key in this.characterDialogs.Keys)
		{
			// Each speaker gets a file named after them, appended to unless the current stage is
			// both the first stage and the first chapter.
			this.Export(hash, this.characterDialogs[key], "DialogosPersonagem", "OnFinishedStage", key, useAppendFile: !(StagePersistence.IsFirtStage && StagePersistence.IsFirtChapter));
		}
	}

	private void ProcessNarratives(CustomHash hash)
	{
		this.ExtractLine(hash, this.narratives, "OnNarrative", "\t", args: new[] { "content" }, onsucceed: (result) =>
		{
			// Count 1 means the line just added is the first narration, so the scene header is
			// inserted at index 0 ahead of it.
			if (this.narratives.Count == 1)
			{
				this.narratives.Insert(this.narratives.Count - 1, "\nCena " + StageManager.GetCurrentStageId + " " + StageManager.GetCurrentStage().GetTitleLocalized + "\n"); // Add Scene of Character with his first stage/cena
			}
		});

		this.Export(hash, this.narratives, "Narrador", "OnFinishedStage", "Narrador", useAppendFile: !(StagePersistence.IsFirtStage && StagePersistence.IsFirtChapter));
	}

	private void ProcessAllText(CustomHash hash)
	{
		this.ExtractLine(hash, this.dialogFile, "OnDialogStart", postfixargs: new[] { "speaker", ": " }, args: new[] { "speaker", "content" });
		this.ExtractLine(hash, this.dialogFile, "OnNarrative", prefixargs: new[] { "content", "Narrador: " }, args: new[] { "content" });
		this.ExtractLine(hash, this.dialogFile, "OnAddInteractionStage", postfixargs: new[] { "character", ": " }, args: new[] { "character", "bra" });
		this.Export(hash, this.dialogFile, "TodosDialogos", "OnFinishedStage", args: new[] { "id", "title" });
	}

	private void ProcessScenarios(CustomHash hash)
	{
		this.ExtractLine(hash, this.scenarioFile, "OnAddInteractionScenario", postfixargs: new[] { "character", ": " }, args: new[] { "character", "bra" });
		this.Export(hash, this.scenarioFile, "Cenarios", "OnUnloadScenario", args: new[] { "title" });
	}

	/// <summary>
	/// Does nothing unless the event name equals evFilter. prefixargs and postfixargs are wrapped
	/// in CustomHash and queried with each key in args to place text before or after that key's
	/// value; e.g. postfixargs {"speaker", ": "} with args {"speaker", "content"} forms the
	/// speaker, ": ", then the content.
	/// </summary>
	private void ExtractLine(CustomHash hash = null, List<string> target = null, string evFilter = "", string prefix = "", string[] postfixargs = null, string[] prefixargs = null, string[] args = null, string[] argsFilter = null, System.Action<string> onsucceed = null)
	{
		if (hash.Get("event") != evFilter)
		{
			return;
		}

		CustomHash prefixCustomHash = new CustomHash(prefixargs);
		CustomHash postfixCustomHash = new CustomHash(postfixargs);

		string result = string.Empty;
		if (prefix != string.Empty)
		{
			result += prefix;
		}

		for (int i = 0; i < args.Length; i++)
		{
			result += prefixCustomHash.Get(args[i]) + hash.Get(args[i]) + postfixCustomHash.Get(args[i]);
		}

		if (result == null || result == string.Empty)
		{
			return;
		}

		if (target != null)
		{
			// A line already in the list is dropped, and onsucceed is then not called.
			if (target.Contains(result))
			{
				Debug.Log("addin repetitive dialog=" + result);
				return;
			}

			target.Add(result);
		}

		if (onsucceed != null)
		{
			onsucceed(result);
		}
	}

	private void Export(CustomHash hash = null, List<string> target = null, string folder = "", string evFilter = "", string title = "", string[] args = null, bool useAppendFile = false)
	{
		if (hash.Get("event") != evFilter)
		{
			return;
		}

		target.RemoveAll(l => l == string.Empty || l == null);

		if (target.Count == 0)
		{
			return;
		}

		// Title parts are joined with spaces and appended to any given title, e.g. args {"id",
		// "title"} with values 3 and Intro give "3 Intro".
		if (args != null)
		{
			for (int i = 0; i < args.Length; i++)
			{
				title += hash.Get(args[i]) + (i == args.Length - 1 ? string.Empty : " ");
			}
		}

		if (title == string.Empty)
		{
			Debug.Log("___Failed to export file title is empty!");
			return;
		}

		string dir = Application.dataPath + "/" + "TextExporter" + "/";
		if (folder != string.Empty)
		{
			dir += folder + "/";
		}
		string path = dir + title + ".txt";

		Debug.Log("DialogExporter " + "Saving At " + path);

		if (!Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}

		// Appending joins the lines with newline separators, while the other branch replaces the
		// whole file.
		if (useAppendFile)
		{
			File.AppendAllText(path, target.ToStringValues("\n"));
		}
		else
		{
			File.WriteAllLines(path, target.ToArray());
		}
	}

}
