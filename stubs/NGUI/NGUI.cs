// Stand-in for the NGUI user-interface kit: labels, the SetActive helper and the localization
// lookup over the game's table, Resources/Localization.csv beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public int width = 100;
	public int height = 20;
	public Font trueTypeFont;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

/// <summary>The first row of the table names the languages; each other row is a key and its texts in that order.</summary>
public static class Localization
{
	static string[] languages;
	static Dictionary<string, string[]> table;
	static string current;

	public static string[] knownLanguages { get { load(); return languages; } }

	/// <summary>Starts as the first language of the table; a name the table lacks is kept, and texts fall back to their keys.</summary>
	public static string language
	{
		get { load(); return current; }
		set { load(); current = value; }
	}

	/// <summary>The text of the key in the current language, or the key itself where it has none.</summary>
	public static string Get(string key)
	{
		load();
		int column = Array.IndexOf(languages, current);
		string[] texts;
		if (column >= 0 && table.TryGetValue(key, out texts) && column < texts.Length && texts[column] != string.Empty)
			return texts[column];
		return key;
	}

	static void load()
	{
		if (table != null) return;
		string[] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv"));
		languages = split(rows[0]).Skip(1).ToArray();
		table = rows.Skip(1).Where(r => r.Length > 0).Select(split).ToDictionary(r => r[0], r => r.Skip(1).ToArray());
		current = languages[0];
	}

	/// <summary>Comma-separated, with double-quoted fields for texts that hold commas.</summary>
	static string[] split(string row)
	{
		List<string> fields = new List<string>();
		string field = string.Empty;
		bool quoted = false;
		for (int i = 0; i < row.Length; i++)
		{
			char c = row[i];
			if (c == '"' && quoted && i + 1 < row.Length && row[i + 1] == '"') { field += '"'; i++; }
			else if (c == '"') quoted = !quoted;
			else if (c == ',' && !quoted) { fields.Add(field); field = string.Empty; }
			else field += c;
		}
		fields.Add(field);
		return fields.ToArray();
	}
}
