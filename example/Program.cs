using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the level given as the first argument (default 0), then plays each line of
/// standard input, "STEPS NAME=VALUE ...": for STEPS steps each named axis holds VALUE, each named
/// KeyCode is held where VALUE is 1, and type=TEXT types TEXT on the first step. After each line it
/// prints a status line and every text on screen that changed.
/// </summary>
public static class Program
{
	static readonly string[] axes = { "Horizontal", "Vertical", "A", "B", "Pause", "Switch" };

	public static void Main(string[] args)
	{
		Levels.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		var shown = new Dictionary<string, string>();
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			foreach (string axis in axes) Input.SetAxis(axis, 0);
			foreach (KeyCode held in Enum.GetValues(typeof(KeyCode))) Input.SetKey(held, false);
			foreach (string word in words[1..])
			{
				string[] pair = word.Split('=', 2);
				KeyCode key;
				if (pair[0] == "type") Input.Type(pair[1]);
				else if (Array.IndexOf(axes, pair[0]) >= 0) Input.SetAxis(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
				else if (Enum.TryParse(pair[0], out key)) Input.SetKey(key, pair[1] == "1");
				else System.Console.Error.WriteLine("unknown input " + pair[0]);
			}
			Host.Run(int.Parse(words[0]));
			Report(shown);
		}
	}

	static void Report(Dictionary<string, string> shown)
	{
		string status = "t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " level=" + Application.loadedLevel;
		if (RudeBear.Bear != null)
			status += " player=" + RudeBear.Bear.transform.position + " " + RudeBear.Bear.j1.GetComponent<GUIText>().text;
		System.Console.WriteLine(status);
		var texts = new Dictionary<string, string>();
		foreach (GUIText t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			if (t.enabled && t.name != "j1") texts[t.name] = t.text;
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			if (t.renderer.enabled) texts[t.name] = t.text;
		foreach (var text in texts)
		{
			string before;
			if (!shown.TryGetValue(text.Key, out before) || before != text.Value)
				System.Console.WriteLine("  " + text.Key + ": " + text.Value.Replace("\n", "\n    "));
		}
		foreach (string name in new List<string>(shown.Keys))
			if (!texts.ContainsKey(name)) shown.Remove(name);
		foreach (var text in texts) shown[text.Key] = text.Value;
	}
}
