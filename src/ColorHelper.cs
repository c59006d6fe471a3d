/*
 * Turns color names into Unity colors using two JSON lookup tables loaded lazily from Resources:
 * named colors and an indexed skin color list. ParseColor first tries a skinN name, then a named
 * color, and finally treats the input as an HTML color string.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public static class ColorHelper
{
	private static Dictionary<string, string> _colorNames;
	public static Dictionary<string, string> colorNames
	{
		get
		{
			if (_colorNames == null)
			{
				InitializeColorNames();
			}

			return _colorNames;
		}
	}

	private static List<string> _skinColors;
	public static List<string> skinColors
	{
		get
		{
			if (_skinColors == null)
			{
				InitializeSkinColors();
			}

			return _skinColors;
		}
	}

	private static void InitializeColorNames()
	{
		_colorNames = new Dictionary<string, string>();
		string jsonColorNames = Resources.Load<TextAsset>("Utils/css-color-names").text;
		JSONNode jsonNode = JSONNode.Parse(jsonColorNames);
		foreach (KeyValuePair<string, JSONNode> pair in jsonNode)
		{
			// Keys are stored as written in the JSON, while GetColorHex looks up the lowercased
			// name, so only lowercase keys can ever match.
			_colorNames.Add(pair.Key, pair.Value.Value.ToLower());
		}
	}

	private static void InitializeSkinColors()
	{
		_skinColors = new List<string>();
		string jsonSkinColors = Resources.Load<TextAsset>("Utils/skin-colors").text;
		// Expects a top-level object whose skinColors field is an array; each entry is lowercased
		// and its position becomes the skin index.
		JSONArray jsonArray = JSONNode.Parse(jsonSkinColors)["skinColors"].AsArray;

		foreach (var pair in jsonArray)
		{
			_skinColors.Add(pair.Value.Value.ToLower());
		}
	}

	public static Color ParseColor(string name)
	{
		Color result = new Color();
		string skinHex = GetSkinColorHex(name);
		if (skinHex != string.Empty)
		{
			name = skinHex;
		}

		string colorHex = GetColorHex(name);
		if (colorHex == string.Empty)
		{
			colorHex = name;
		}
		ColorUtility.TryParseHtmlString(colorHex, out result);
		return result;
	}

	public static string GetColorHex(string name)
	{
		if (colorNames.ContainsKey(name.ToLower()) == false)
		{
			return string.Empty;
		}
		return colorNames[name.ToLower()];
	}

	public static string GetSkinColorHex(string name)
	{
		if (name.Contains("skin") == false)
		{
			return string.Empty;
		}

		int index = 0;
		// Example: "skin3" becomes "3" and picks skinColors[3]; if the rest is not a number, index
		// stays 0, so "skinny" gets the first skin color.
		int.TryParse(name.Replace("skin", string.Empty), out index);

		if (index < 0 || index >= skinColors.Count)
		{
			return string.Empty;
		}

		string hex = skinColors[index];

		return hex;
	}

}
