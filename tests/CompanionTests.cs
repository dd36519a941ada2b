/*
 * Loads level 1 with Play.Level and checks the companion from outside: where Fairy.fairy stands
 * beside the player and which sprite set it shows, which beam material it uses on a stray player
 * or a corpse, which lines Fairytext.fairy types, and how the bars and Camera.main respond. State
 * is read only after Host.Step or Host.Run, because the scripts' updates and coroutines run only
 * inside a step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CompanionTests
{
	/// <summary>Runs the companion's dialogue and returns its finished lines.</summary>
	static List<string> Lines(int steps)
	{
		TextMesh text = Fairytext.fairy.GetComponent<TextMesh>();
		var said = new List<string>();
		// A hidden line is left over from the last dialogue.
		string line = Fairytext.fairy.renderer.enabled ? text.text : text.text = "";
		// Typing only appends, so a text that still starts with the last one continues that line,
		// while a new line or an empty text closes it. An empty line never counts, because every
		// text starts with the empty string.
		for (int i = 0; i < steps; i++)
		{
			Host.Step();
			if (!text.text.StartsWith(line)) said.Add(line);
			line = text.text;
		}
		if (line.Length > 0) said.Add(line);
		return said;
	}

	[Fact]
	public void FairyFollowsBehindThePlayerOnEitherSideShowingItsExpression()
	{
		RudeBear bear = Play.Level(1);
		Host.Run(100);
		Vector3 fairy = Fairy.fairy.transform.position;
		Assert.Equal(-2f, fairy.x, 1);
		Assert.InRange(fairy.y, 0.8f, 2.2f);
		Assert.Contains(Fairy.fairy.GetComponent<SpriteRenderer>().sprite, Fairy.fairy.normal);
		// One step of leftward input turns the player, and the companion then settles two units on
		// the player's other side, at the bear's x + 2.
		Input.SetAxis("Horizontal", -1);
		Host.Step();
		Input.SetAxis("Horizontal", 0);
		Fairy.fairy.chosen = Fairy.fairy.angry;
		Host.Run(100);
		Assert.Equal(bear.transform.position.x + 2f, Fairy.fairy.transform.position.x, 1);
		Assert.Contains(Fairy.fairy.GetComponent<SpriteRenderer>().sprite, Fairy.fairy.angry);

		Fairy.fairy.Cutscene(1);
		Host.Run(1000);
		Assert.Equal(194.3335f, Fairy.fairy.transform.position.x, 1);
		Assert.InRange(Fairy.fairy.transform.position.y, 264.7f, 266f);
	}

	[Fact]
	public void TractorBeamPullsAStrayPlayerBackAndTheDeathRayEatsCorpses()
	{
		RudeBear bear = Play.Level(1);
		Host.Run(50);
		LineRenderer beam = Fairy.fairy.Hotspot.GetComponent<LineRenderer>();
		bear.transform.position = new Vector3(40, 0, 0);
		Host.Step();
		Assert.Same(Fairy.fairy.tractorbeam, beam.material);
		Assert.True(beam.enabled);
		Assert.Equal(40f, beam.GetPosition(1).x);
		Host.Run(2);
		Assert.True(bear.transform.position.x < 39.9f);

		bear.transform.position = Vector3.zero;
		Host.Run(100);
		Assert.Same(Fairy.fairy.deathray, beam.material);
		GameObject corpse = Play.Thing("corpse", "Corpse", (Fairy.fairy.transform.position + bear.transform.position) / 2);
		corpse.AddComponent<Rigidbody2D>();
		corpse.transform.localScale = new Vector3(2, 2, 2);
		Host.Step();
		// In one step the scale shrinks from 2 to 1.8, a factor of 0.9, and the mass 0.729 is 0.9
		// cubed.
		Assert.Equal(1.8f, corpse.transform.localScale.x, 3);
		Assert.Equal(0.729f, corpse.rigidbody2D.mass, 3);
		Host.Run(2);
		// The corpse lasts two more steps and is gone after the next one. The == null check holds
		// for destroyed objects.
		Assert.True(corpse != null);
		Host.Step();
		Assert.True(corpse == null);
	}

	[Fact]
	public void DialogueTypesItsLinesUntilAResetAndBranchesOnTheFlags()
	{
		// With the flags cleared, Activate(47) and Activate(61) take their unset branch until
		// flags 2 and 3 are set.
		PlayerPrefs.DeleteAll();
		Play.Level(1);
		Host.Step();
		Fairytext.fairy.Activate(0);
		Host.Step();
		Assert.Same(Fairy.fairy.sad, Fairy.fairy.chosen);
		Assert.True(Fairytext.fairy.renderer.enabled);
		List<string> said = Lines(1500);
		Assert.Equal(new[] { "We're really in for it this time.", "Estimated 80% chance of doom.", "We are, colloquially, rather done for.",
			"Ill-omened.", "Bedeviled.", "Foreordained.", "Beyond recall.", "Reprobated.",
			"It's pretty impressive how many words there\nare to describe how screwed we are." }, said);
		Assert.False(Fairytext.fairy.renderer.enabled);
		Assert.Equal(19, Fairytext.fairy.textsequence);

		Fairytext.fairy.Activate(47);
		Assert.Equal("Hey, we did it!", Lines(600)[0]);
		PlayerPrefs.SetInt("2", 1);
		Fairytext.fairy.Activate(47);
		Assert.Equal("No, remember to press tab to use me!", Lines(600)[0]);
		Fairytext.fairy.Activate(61);
		Assert.Equal("There's some dihydrogen monoxide down there.", Lines(600)[0]);
		PlayerPrefs.SetInt("3", 1);
		Fairytext.fairy.Activate(61);
		Assert.Equal("Why didn't you satisfy the condition?", Lines(600)[0]);

		Fairytext.fairy.Activate(500);
		Assert.Equal(new[] { "Shit shit shit shit shit shit shit!", "Shit shit shit shit shit shit shit!" }, Lines(300).GetRange(0, 2));
		Assert.True(Fairytext.fairy.renderer.enabled);
	}

	[Fact]
	public void BarsLayOutForTheScreenEaseTheFillAndFollowTheWeapon()
	{
		Play.Level(1);
		Screen.width = 1000;
		Screen.height = 500;
		Host.Step();
		GUITexture frame = null;
		foreach (BarResize b in Object.FindObjectsOfType(typeof(BarResize)))
			if (b.bar == 0 && !b.slide) frame = b.guiTexture;
		// On a 500-pixel screen the bar is 100 high, a fifth of the screen, and its top sits 5
		// below the screen's top: 500 - 100 - 5 = 395. The width keeps the 160:816 ratio, about
		// 19.6, and the ammo bar starts 5 past the frame, at 10 + 19.6.
		Assert.Equal(new Rect(5, 395, 100 * 160 / 816f, 100), frame.pixelInset);
		Assert.Equal(new Rect(10 + 100 * 160 / 816f, 395, 100 * 160 / 816f, 100), BarResize.Ammobar.guiTexture.pixelInset);
		Assert.Equal((Color)new Color32(255, 53, 255, 255), BarResize.Healthbar.guiTexture.color);
		float full = 0.9007353f * 100;
		Assert.Equal(full, BarResize.Healthbar.guiTexture.pixelInset.height, 2);

		BarResize.Healthbar.Setvalue(5, 10);
		Host.Step();
		// The fill moves a tenth of the way to its target each step: with full ≈ 90.07 and half of
		// it as the target, one step gives 90.07 - 4.50 = 85.57.
		Assert.Equal(full - 0.1f * full / 2, BarResize.Healthbar.guiTexture.pixelInset.height, 2);

		BarResize.Ammo.Changebar(2);
		BarResize.Ammobar.Changebar(2);
		Assert.Equal((Color)new Color32(255, 94, 0, 255), BarResize.Ammo.guiTexture.color);
		Assert.Same(BarResize.Ammobar.rocket, BarResize.Ammobar.guiTexture.texture);

		Screen.height = 1000;
		Host.Step();
		Assert.Equal(new Rect(5, 795, 200 * 160 / 816f, 200), frame.pixelInset);
	}

	[Fact]
	public void CameraPansAfterAStrayingPlayerStopsWhenStillAndEasesItsZoom()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Camera camera = Camera.main;
		// The zoom closes a tenth of the gap each step: 5 + 0.1 × 6.505 ≈ 5.65 after one step.
		// After 101 steps the gap is about 6.505 × 0.9^101 ≈ 0.0002, inside the tolerance.
		Assert.Equal(5 + 0.1f * (11.50496796f - 5), camera.orthographicSize, 3);
		Host.Run(100);
		Assert.Equal(11.50496796f, camera.orthographicSize, 0.01f);

		// A 5-unit offset leaves the camera where it is, both here and from its later rest point,
		// while a 20-unit offset moves it 1 unit in a single step.
		bear.transform.position = new Vector3(5, 0, 0);
		Host.Run(20);
		Assert.Equal(0f, camera.transform.position.x);
		bear.transform.position = new Vector3(20, 0, 0);
		Host.Step();
		Assert.Equal(1f, camera.transform.position.x, 3);
		Host.Run(200);
		Assert.InRange(camera.transform.position.x, 19, 20);
		float still = camera.transform.position.x;
		bear.transform.position = new Vector3(still + 5, 0, 0);
		Host.Run(20);
		Assert.Equal(still, camera.transform.position.x);

		camera.GetComponent<Camerapan>().dethshake = true;
		Host.Step();
		Assert.NotEqual(Quaternion.identity.w, camera.transform.rotation.w);
	}
}
