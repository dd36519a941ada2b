/*
 * Checks the console overlay through the text of its child named Topleft: Tab toggling it along
 * with a noise overlay, the conditions each level lists, and how switches, coins and doors change
 * its values or the level. Value reads one value off that text, and CorrectDoor finds a door by
 * walking the player over each one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ConsoleTests
{
	static GUIText Topleft { get { return Console.console.transform.Cast<Transform>().First(t => t.name == "Topleft").guiText; } }

	/// <summary>The live value after "NAME:" in the console's conditions.</summary>
	static string Value(string name)
	{
		// Takes the last line that begins with the name and a colon and returns the rest, trimmed,
		// so a line "A: 011" gives "011". When no line matches, Last throws.
		return Topleft.text.Split('\n').Last(l => l.StartsWith(name + ":")).Substring(name.Length + 1).Trim();
	}

	static void Up()
	{
		Play.Press("Vertical");
	}

	/// <summary>Puts the player at each door in turn and returns the one the console measures A from.</summary>
	static GameObject CorrectDoor(RudeBear bear)
	{
		foreach (GameObject door in GameObject.FindGameObjectsWithTag("Door"))
		{
			bear.transform.position = door.transform.position;
			Host.Step();
			// Each probe costs a step and leaves the player where that door was placed, so a hit
			// leaves the player at the correct door, which the winning test relies on.
			if (float.Parse(Value("A")) < 2) return door;
		}
		return null;
	}

	[Fact]
	public void TabShowsTheConsoleWithNoiseByTheMagnetsDistanceAndHidesIt()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Assert.False(Topleft.enabled);
		GUITexture noise = Console.console.transform.Cast<Transform>().First(t => t.name == "Noise").guiTexture;
		GameObject magnet = GameObject.FindGameObjectsWithTag("Magnet")[0];
		bear.transform.position = magnet.transform.position + new Vector3(5, 0, 0);
		Input.SetKey(KeyCode.Tab, true);
		Host.Step();
		Assert.True(Topleft.enabled);
		Host.Step();
		Assert.True(noise.enabled);
		Assert.True(noise.audio.isPlaying);
		// The volume is 1 - 135/255, the complement of the text's alpha of 135.
		Assert.Equal(1 - 135 / 255f, noise.audio.volume, 3);
		Assert.Equal(135, ((Color32)Topleft.color).a);
		Assert.Equal(120, ((Color32)noise.color).a);
		Host.Run(3);
		int index = System.Array.IndexOf(Console.console.noises, noise.texture);
		Host.Run(3);
		// Three steps later the noise shows the next of the three textures.
		Assert.Same(Console.console.noises[(index + 1) % 3], noise.texture);
		Input.SetKey(KeyCode.Tab, false);
		Host.Step();
		// Letting go of Tab keeps the console shown, and only a fresh press hides it.
		Assert.True(Topleft.enabled);
		Input.SetKey(KeyCode.Tab, true);
		Host.Step();
		Assert.False(Topleft.enabled);
		Assert.False(noise.enabled);
		Assert.False(noise.audio.isPlaying);
	}

	[Fact]
	public void EveryLevelShowsItsWinConditions()
	{
		// Play.Level(n) gives levelnumber n - 1, so Play.Level(1) is level number 0.
		for (int level = 1; level <= 16; level++)
		{
			Play.Level(level);
			Host.Run(3);
			Assert.Equal(level - 1, Console.console.levelnumber);
			Assert.Contains("Win Conditions:\n", Topleft.text);
		}
	}

	[Fact]
	public void SwitchConditionsReleaseTheLatchesAndSwitchesToggleOnlyWithinReach()
	{
		RudeBear bear = Play.Level(11);
		Host.Step();
		Assert.StartsWith("Latch Release Conditions:\nA == 010 \nB <= 10\n\nWin Conditions:\nB > 20\n", Topleft.text);
		Assert.Equal("011", Value("A"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Latch").Length);
		GameObject[] switches = GameObject.FindGameObjectsWithTag("Switch");
		bear.transform.position = switches[2].transform.position + new Vector3(3, 0, 0);
		Up();
		// At 3 units the switch ignores Up. At 1.5 units it flips A to 010, which meets the latch
		// condition, so both latches go.
		Assert.Equal("011", Value("A"));
		bear.transform.position = switches[2].transform.position + new Vector3(1.5f, 0, 0);
		Up();
		Assert.Equal("010", Value("A"));
		Assert.Equal(Color.blue, switches[2].renderer.material.color);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Latch"));
		Up();
		Assert.Equal("011", Value("A"));
		switches[0].name = "2";
		switches[1].name = "1";
		Host.Step();
		Assert.Equal("011", Value("A"));
	}

	[Fact]
	public void CoinsCountOnceTowardsTheConditions()
	{
		RudeBear bear = Play.Level(14);
		Host.Step();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Latch"));
		Assert.Equal("0", Value("D"));
		GameObject coin = Play.Thing("10000", "Untagged", bear.transform.position);
		coin.AddComponent<Coin>();
		Host.Step();
		Play.Trigger(coin.transform, bear.gameObject);
		// Two triggers from the same coin still add 10000 only once, and D shows the total with a
		// thousands separator.
		Play.Trigger(coin.transform, bear.gameObject);
		Host.Step();
		Assert.Equal(10000f, Console.console.coins);
		Assert.Equal("10,000", Value("D"));
		Host.Run(5);
		Assert.True(coin == null);
	}

	[Fact]
	public void LevelFifteenMovesTheCorrectDoorEvery500Steps()
	{
		RudeBear bear = Play.Level(16);
		Host.Step();
		string first = Value("B");
		// B holds through the first 500 steps and changes on step 501.
		Host.Run(499);
		Assert.Equal(first, Value("B"));
		Host.Step();
		Assert.NotEqual(first, Value("B"));
		GameObject correct = CorrectDoor(bear);
		Object.Destroy(GameObject.FindGameObjectsWithTag("Door").First(d => d != correct));
		Host.Run(500);
		Assert.Same(correct, CorrectDoor(bear));
	}

	[Fact]
	public void WinningAtTheCorrectDoorFadesToTheNextLevel()
	{
		RudeBear bear = Play.Level(2);
		Host.Step();
		CorrectDoor(bear);
		Play.Press("Vertical");
		// Without the console shown, Up at the correct door keeps level 2. With Tab pressed it
		// fades and loads level 3 within 50 steps.
		Assert.Equal(2, Application.loadedLevel);
		Input.SetKey(KeyCode.Tab, true);
		Host.Step();
		Up();
		var fade = (fade)Object.FindObjectOfType(typeof(fade));
		Assert.True(fade.guiTexture.color.a > 0);
		Host.Run(50);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, Console.console.levelnumber);
	}

	[Fact]
	public void WrongDoorsRecordTheLevelsFlagAndLevelZeroClearsThem()
	{
		PlayerPrefs.DeleteAll();
		RudeBear bear = Play.Level(2);
		Host.Step();
		GameObject correct = CorrectDoor(bear);
		GameObject wrong = GameObject.FindGameObjectsWithTag("Door").First(d => d != correct && d.name.EndsWith("door") && d.name != "door");
		bear.transform.position = wrong.transform.position;
		Up();
		// The flag's key is the wrong door's first character.
		Assert.Equal(1, PlayerPrefs.GetInt(wrong.name.Substring(0, 1), 0));
		Assert.Equal(0, PlayerPrefs.GetInt(wrong.name == "gooddoor" ? "b" : "g", 0));

		bear = Play.Level(4);
		Host.Step();
		// First calls CorrectDoor for every candidate, so each check walks the player over all the
		// doors and steps again before the wrong door is chosen.
		bear.transform.position = GameObject.FindGameObjectsWithTag("Door").First(d => d != CorrectDoor(bear)).transform.position;
		Up();
		Assert.Equal(1, PlayerPrefs.GetInt("3", 0));

		// Level number 0 clears both flags.
		Play.Level(1);
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt(wrong.name.Substring(0, 1), 0));
		Assert.Equal(0, PlayerPrefs.GetInt("3", 0));
	}
}
