/*
 * Drives the name entry scene, level 0, with typed text and held keys, and checks the text shown,
 * the saved name and which level Return loads.
 */
using UnityEngine;
using Xunit;

public class NameTests
{
	static GUIText Name() { return ((EnterName)Object.FindObjectOfType(typeof(EnterName))).guiText; }

	static void Type(string text)
	{
		Input.Type(text);
		Host.Step();
	}

	static void Key(KeyCode key, int steps)
	{
		Input.SetKey(key, true);
		Host.Run(steps);
		Input.SetKey(key, false);
		Host.Step();
	}

	[Fact]
	public void TypingReplacesThePlaceholderBackspaceRepeatsAndReturnSavesAndFades()
	{
		PlayerPrefs.DeleteAll();
		Play.Level(0);
		Host.Step();
		// With no saved name, ___ is shown. Characters such as - are dropped, and a name stops at
		// 10 characters.
		Assert.Equal("___", Name().text);
		Type("ab-c");
		Assert.Equal("abc", Name().text);
		foreach (char c in "defghijkl") Type(c.ToString());
		Assert.Equal("abcdefghij", Name().text);
		// Holding Backspace deletes once at once, again on the ninth step, then again within 4
		// steps.
		Input.SetKey(KeyCode.Backspace, true);
		Host.Step();
		Assert.Equal("abcdefghi", Name().text);
		Host.Run(8);
		Assert.Equal("abcdefghi", Name().text);
		Host.Step();
		Assert.Equal("abcdefgh", Name().text);
		Host.Run(4);
		Assert.Equal("abcdefg", Name().text);
		Input.SetKey(KeyCode.Backspace, false);
		Key(KeyCode.Return, 1);
		Assert.Equal("abcdefg", PlayerPrefs.GetString("lastname", ""));
		Host.Run(50);
		// Return saves lastname, and level 1 is loaded within 51 steps. An empty name leaves level
		// 0 loaded.
		Assert.Equal(1, Application.loadedLevel);

		Play.Level(0);
		Host.Step();
		Assert.Equal("abcdefg", Name().text);
		Type("h");
		Assert.Equal("abcdefgh", Name().text);
		Key(KeyCode.Backspace, 100);
		Assert.Equal("", Name().text);
		Key(KeyCode.Return, 1);
		Host.Run(60);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MessageRefusesTheUntouchedPlaceholder()
	{
		Play.Level(0);
		Host.Step();
		EnterName entry = (EnterName)Object.FindObjectOfType(typeof(EnterName));
		// In message mode, Return on the untouched ___ loads nothing. Text is capped at 46
		// characters, and a 47th is ignored.
		entry.AllowMsgEntry();
		Host.Step();
		Assert.Equal("___", Name().text);
		Key(KeyCode.Return, 1);
		Host.Run(60);
		Assert.Equal(0, Application.loadedLevel);
		foreach (string word in new[] { "a message of more than ", "forty characters in all" }) Type(word);
		Assert.Equal("a message of more than forty characters in all", Name().text);
		Type("x");
		Assert.Equal("a message of more than forty characters in all", Name().text);
		Key(KeyCode.Return, 1);
		Host.Run(60);
		Assert.Equal(1, Application.loadedLevel);
	}
}
