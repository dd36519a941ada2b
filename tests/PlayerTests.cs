/*
 * Checks the player in level 1 through simulated axes and keys: walking, jumping, weapons,
 * pickups, damage and death, pause, the super state, afterimages and the opening dialogue.
 * Play.PickUp ids 1 to 4 unlock weapons, -1 refills ammo and -2 restores health. Play.Fill(0) and
 * Play.Fill(1) read the health and ammo bars, and Hp reads j1's text. Speeds are checked against a
 * 0.02 s step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static string Hp(RudeBear bear) { return bear.j1.GetComponent<GUIText>().text; }

	/// <summary>
	/// Holds the key for exactly one step, so it registers as one press.
	/// </summary>
	static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Step();
		Input.SetKey(key, false);
	}

	static Sprite Sprite(Component c) { return c.GetComponent<SpriteRenderer>().sprite; }

	[Fact]
	public void WalkingSetsSpeedAndFacingMovesAndCyclesTheWalkFrames()
	{
		RudeBear bear = Play.Level(1);
		Input.SetAxis("Horizontal", 1);
		Host.Run(2);
		// Walking speed is 14, so 12 steps cover 12 × 0.28. Every walkingnormal frame appears
		// within those steps.
		Assert.Equal(14f, bear.rigidbody2D.velocity.x, 3);
		Assert.True(bear.rightface);
		float x = bear.transform.position.x;
		var seen = new System.Collections.Generic.HashSet<Sprite>();
		for (int i = 0; i < 12; i++)
		{
			Host.Step();
			seen.Add(Sprite(bear));
		}
		Assert.Equal(x + 12 * 0.28f, bear.transform.position.x, 3);
		Assert.Equal(bear.walkingnormal, seen);

		Input.SetAxis("Horizontal", -1);
		Host.Run(2);
		Assert.Equal(-14f, bear.rigidbody2D.velocity.x, 3);
		Assert.False(bear.rightface);

		// Weapon 3 raises walking speed by half, from 14 to 21.
		Play.PickUp(bear, 3);
		Host.Step();
		Assert.Equal(-21f, bear.rigidbody2D.velocity.x, 3);
	}

	/// <summary>Holds A on the ground until the jump, then leaves the ground.</summary>
	static void Jump(RudeBear bear)
	{
		Input.SetAxis("A", 1);
		Host.Run(5);
		Assert.Equal(30f, bear.rigidbody2D.velocity.y, 3);
		// Ending the contact with the Contact object takes the bear off the ground, so the
		// following steps run airborne.
		Play.Contact(bear, (Object.FindObjectOfType(typeof(Contact)) as Contact).gameObject, "OnCollisionExit2D");
	}

	[Fact]
	public void HeldJumpLiftsUntilReleased()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Jump(bear);
		Assert.Same(bear.jumpingnormal, bear.GetComponent<SpriteRenderer>().sprite);
		Host.Step();
		float lifted = bear.rigidbody2D.velocity.y;
		// Holding A keeps adding upward speed past the jump's 30. After release, the speed stays
		// fixed for 3 steps.
		Assert.True(lifted > 30f);
		Host.Step();
		Assert.True(bear.rigidbody2D.velocity.y > lifted);
		Input.SetAxis("A", 0);
		Host.Step();
		float released = bear.rigidbody2D.velocity.y;
		Host.Run(3);
		Assert.Equal(released, bear.rigidbody2D.velocity.y);
	}

	[Fact]
	public void WallJumpWithWeaponOneNeedsASideContact()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Play.PickUp(bear, 1);
		Jump(bear);
		Input.SetAxis("A", 0);
		Host.Step();
		float vy = bear.rigidbody2D.velocity.y;
		Input.SetAxis("A", 1);
		Host.Step();
		// With weapon 1, a press in the air without a side contact gives less than 57. After a
		// contact with normal (-1, 0) from a wall on the right, the same press gives exactly 57.
		Assert.True(bear.rigidbody2D.velocity.y < 57f);

		Input.SetAxis("A", 0);
		Host.Step();
		GameObject wall = Play.Thing("wall", "Untagged", bear.transform.position + new Vector3(1, 0, 0));
		Play.Contact(bear, wall, "OnCollisionEnter2D", new Vector2(-1, 0));
		Input.SetAxis("A", 1);
		Host.Step();
		Assert.Equal(57f, bear.rigidbody2D.velocity.y, 3);
	}

	[Fact]
	public void DoubleJumpWithWeaponFour()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Play.PickUp(bear, 4);
		Jump(bear);
		Input.SetAxis("A", 0);
		Host.Step();
		Input.SetAxis("A", 1);
		Host.Step();
		// Weapon 4 gives an air jump at 75, and the speed still reads 75 after a further press.
		Assert.Equal(75f, bear.rigidbody2D.velocity.y, 3);
		Input.SetAxis("A", 0);
		Host.Step();
		Input.SetAxis("A", 1);
		Host.Step();
		Assert.Equal(75f, bear.rigidbody2D.velocity.y, 3);
	}

	[Fact]
	public void FiringEachWeaponSpawnsItsShotAndSpendsAmmo()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		for (int id = 1; id <= 4; id++) Play.PickUp(bear, id);
		Host.Step();
		for (int i = 0; i < 5; i++) Play.Press("B");
		// Four weapon 4 presses give three shots each, at x speeds 5, 10 and 15, which empties the
		// ammo. The fifth press fires nothing.
		Assert.Equal(12, Play.Shots(4).Count);
		Assert.Equal(new[] { 5f, 10f, 15f }, Play.Shots(4).Take(3).Select(m => m.rigidbody2D.velocity.x).OrderBy(v => v));
		Assert.Equal(0f, Play.Fill(1), 2);

		// Key 2 selects Shots(1). The weapon on key 3 fires once for three presses and again only
		// after 50 more steps. Key 1 fires ten shots at 30, and its ammo then recovers over time.
		Key(KeyCode.Alpha2);
		Play.Press("B");
		Assert.Single(Play.Shots(1));
		Key(KeyCode.Alpha3);
		for (int i = 0; i < 3; i++) Play.Press("B");
		Assert.Single(Play.Shots(2));
		Host.Run(50);
		Play.Press("B");
		Assert.Equal(2, Play.Shots(2).Count);

		Host.Run(50);
		Key(KeyCode.Alpha1);
		for (int i = 0; i < 10; i++) Play.Press("B");
		Assert.Equal(10, Play.Shots(0).Count);
		Assert.Equal(30f, Play.Shots(0)[0].rigidbody2D.velocity.x);
		float spent = Play.Fill(1);
		Assert.True(spent < 0.8f);
		Assert.True(Play.Fill(1) > spent);
	}

	[Fact]
	public void ChargeShotGrowsWhileHeldAndFiresOnReleaseOrEmpty()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Play.PickUp(bear, 3);
		// Starting a charge removes a chargeblast left under ActionPoint. The new charge grows
		// while B is held, and on release it detaches and flies at 30.
		var leftover = (GameObject)Object.Instantiate(bear.chargeblast, Vector3.zero, Quaternion.identity);
		leftover.transform.parent = bear.ActionPoint.transform;
		Input.SetAxis("B", 1);
		Host.Run(20);
		Assert.True(leftover == null);
		Megablast charge = Play.Shots(3)[0];
		Assert.Same(bear.ActionPoint.transform, charge.transform.parent);
		Assert.True(charge.transform.localScale.x > 0.3f);
		Input.SetAxis("B", 0);
		Host.Step();
		Assert.Null(charge.transform.parent);
		Assert.Equal(30f, charge.rigidbody2D.velocity.x);

		Host.Run(5);
		Input.SetAxis("B", 1);
		Host.Run(3);
		Megablast second = Play.Shots(3).Find(m => m != charge);
		// Held long enough, the second charge fires by itself between 303 and 453 steps in,
		// leaving ammo empty.
		Host.Run(300);
		Assert.Same(bear.ActionPoint.transform, second.transform.parent);
		Host.Run(150);
		Assert.Null(second.transform.parent);
		Assert.Equal(0f, Play.Fill(1), 2);
	}

	[Fact]
	public void WeaponKeysAndSwitchAxisPickUnlockedWeaponsOnly()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		BarResize frame = null, fill = null;
		// Bar 1's fill and frame are told apart by slide.
		foreach (BarResize b in Object.FindObjectsOfType(typeof(BarResize)))
			if (b.bar == 1) { if (b.slide) fill = b; else frame = b; }
		// Key 2 does nothing while weapon 1 is locked. Unlocking it brings the black walk frames,
		// the sine texture and a purple fill.
		Key(KeyCode.Alpha2);
		Assert.Contains(Sprite(bear), bear.walkingnormal);
		Assert.Null(frame.guiTexture.texture);

		Play.PickUp(bear, 1);
		Host.Step();
		Assert.Contains(Sprite(bear), bear.walkingblack);
		Assert.Same(frame.sine, frame.guiTexture.texture);
		Assert.Equal((Color)new Color32(90, 0, 120, 255), fill.guiTexture.color);

		Key(KeyCode.Alpha1);
		Assert.Contains(Sprite(bear), bear.walkingnormal);
		Assert.Same(frame.lemon, frame.guiTexture.texture);
		Assert.Equal((Color)new Color32(255, 222, 0, 255), fill.guiTexture.color);

		// Switch steps between the unlocked weapons and wraps, and a negative axis steps too.
		Play.Press("Switch");
		Assert.Same(frame.sine, frame.guiTexture.texture);
		Play.Press("Switch");
		Assert.Same(frame.lemon, frame.guiTexture.texture);
		Input.SetAxis("Switch", -1);
		Host.Step();
		Assert.Same(frame.sine, frame.guiTexture.texture);
	}

	[Fact]
	public void PickupsRestoreHealthRefillAmmoOrUnlockAndAreDestroyed()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		// A Death contact with normal (0, 1) costs one HP. Pickup -2 restores it and is destroyed.
		// Two weapon 4 shots use half the ammo, and pickup -1 refills it.
		Play.Contact(bear, Play.Thing("spikes", "Death", Vector3.zero), "OnCollisionEnter2D", new Vector2(0, 1));
		Host.Step();
		Assert.Equal("HP: 9", Hp(bear));
		GameObject drop = Play.PickUp(bear, -2);
		Host.Step();
		Assert.Equal("HP: 10", Hp(bear));
		Assert.True(drop == null);

		Play.PickUp(bear, 4);
		Host.Step();
		Assert.Contains(Sprite(bear), bear.walkingzombie);
		Play.Press("B");
		Play.Press("B");
		Assert.Equal(0.5f, Play.Fill(1), 2);
		Play.PickUp(bear, -1);
		Assert.Equal(1f, Play.Fill(1), 2);
	}

	[Fact]
	public void DeathContactsHurtWithAFlashAndDeathRestartsTheLevel()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		GameObject spikes = Play.Thing("spikes", "Death", Vector3.zero);
		// Each round sends enter and stay for the same spikes yet costs one HP, with 100 steps
		// between rounds. At 1 HP the health bar reads 0.1.
		for (int hp = 9; hp >= 1; hp--)
		{
			Play.Contact(bear, spikes, "OnCollisionEnter2D", new Vector2(0, 1));
			Play.Contact(bear, spikes, "OnCollisionStay2D", new Vector2(0, 1));
			Host.Step();
			Assert.Equal("HP: " + hp, Hp(bear));
			Host.Run(100);
		}
		Assert.Equal(0.1f, Play.Fill(0), 2);
		// The last hit hides the bear, disables its collider and spawns one death particle system.
		// Within 100 steps the bear is gone and level 1 reloads with a new RudeBear.Bear. A Death
		// trigger such as the pit kills the same way.
		Play.Contact(bear, spikes, "OnCollisionEnter2D", new Vector2(0, 1));
		Host.Step();
		Assert.False(bear.renderer.enabled);
		Assert.False(bear.collider2D.enabled);
		Assert.Single(Object.FindObjectsOfType(typeof(ParticleSystem)), p => p.name == "death(Clone)");
		Host.Run(100);
		Assert.True(bear == null);
		RudeBear again = RudeBear.Bear;
		Assert.Equal(1, Application.loadedLevel);

		Host.Step();
		Play.Trigger(again, Play.Thing("pit", "Death", Vector3.zero));
		Assert.False(again.renderer.enabled);
		Host.Run(100);
		Assert.True(again == null);
	}

	[Fact]
	public void OtherDeathsStopInputAndBleedOnce()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		// After Drown, input no longer moves the bear and blood plays. The later deaths leave
		// emission off, so the bleeding starts only once.
		bear.Drown();
		Input.SetAxis("Horizontal", 1);
		Host.Step();
		Assert.Equal(0f, bear.rigidbody2D.velocity.x);
		Assert.True(bear.blood.particleSystem.enableEmission);
		Assert.True(bear.bloodsound.GetComponent<AudioSource>().enabled);
		bear.blood.particleSystem.enableEmission = false;
		bear.Fry();
		bear.squishdeath();
		bear.Wizardkill();
		Assert.False(bear.blood.particleSystem.enableEmission);
	}

	[Fact]
	public void PauseStopsTimeAndTheAudioThatPlayedAndResumesThem()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		AudioSource music = Camera.main.audio;
		music.Play();
		AudioSource quiet = bear.blood.audio;
		// Pause sets timeScale to 0, stops the music and freezes Time.time. Unpausing resumes only
		// the audio that was playing, not the silent blood source.
		Play.Press("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(music.isPlaying);
		float time = Time.time;
		Host.Run(5);
		Assert.Equal(time, Time.time);
		Play.Press("Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(music.isPlaying);
		Assert.False(quiet.isPlaying);
	}

	[Fact]
	public void PoweredUpAtTheApexAndSaiyanOffRestores()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Play.PickUp(bear, 2);
		// With weapon 2 and superinputallowed, holding A for 5 steps halves HP to 5, stops input,
		// starts light1 and shows the super sprite in place of the bear. SaiyanOff restores all of
		// this, and B then fires Shots(0) instead of Shots(2).
		bear.superinputallowed = true;
		Host.Run(3);
		Assert.Equal("HP: 10", Hp(bear));
		Input.SetAxis("A", 1);
		Host.Run(5);
		Assert.Equal("HP: 5", Hp(bear));
		Assert.False(bear.inputallowed);
		Assert.True(bear.light1.particleSystem.enableEmission);
		Assert.True(bear.super.renderer.enabled);
		Assert.False(bear.renderer.enabled);
		Assert.Same(bear.saiyantransformright, bear.super.GetComponent<SpriteRenderer>().sprite);

		bear.SaiyanOff();
		Host.Step();
		Assert.Equal("HP: 10", Hp(bear));
		Assert.True(bear.inputallowed);
		Assert.False(bear.light1.particleSystem.enableEmission);
		Assert.False(bear.super.renderer.enabled);
		Assert.True(bear.renderer.enabled);
		Play.Press("B");
		Assert.Single(Play.Shots(0));
		Assert.Empty(Play.Shots(2));
	}

	[Fact]
	public void AfterimagesAppearEveryNinthStepAndFadeOut()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		Input.SetAxis("Horizontal", 1);
		int steps = 0;
		// The first afterimage appears on the tenth walking step and copies the bear's sprite. It
		// starts at alpha 88/255, survives 40 steps and is gone on the 41st.
		while (Object.FindObjectsOfType(typeof(BearTrail)).Length == 0) { Host.Step(); steps++; }
		Assert.Equal(10, steps);
		var ghost = (BearTrail)Object.FindObjectOfType(typeof(BearTrail));
		Assert.Same(Sprite(bear), Sprite(ghost));
		Input.SetAxis("Horizontal", 0);
		Host.Step();
		Assert.Equal(88 / 255f, ghost.renderer.material.color.a, 3);
		Host.Run(39);
		Assert.True(ghost != null);
		Host.Step();
		Assert.True(ghost == null);
		Assert.Empty(Object.FindObjectsOfType(typeof(BearTrail)));
	}

	[Fact]
	public void PlayersLinesHandOverToTheCompanionAndBack()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		// Activate(-108) starts the dialogue. A speaker's line is recorded when its new text no
		// longer extends the previous one, so a line typed letter by letter counts once. At the
		// end, the companion has a rigidbody with start set, and the bear's text is hidden.
		bear.Activate(-108);
		var said = new System.Collections.Generic.List<string>();
		TextMesh[] speakers = { bear.rudetext.GetComponent<TextMesh>(), Fairytext.fairy.GetComponent<TextMesh>() };
		string[] lines = { "", "" };
		for (int i = 0; i < 3000; i++)
		{
			Host.Step();
			for (int k = 0; k < 2; k++)
			{
				if (!speakers[k].text.StartsWith(lines[k]) && lines[k].Trim().Length > 0) said.Add(lines[k]);
				lines[k] = speakers[k].text;
			}
		}
		said.AddRange(lines.Where(l => l.Trim().Length > 0));
		Assert.Equal(new[] { ".. It's all gone.", ".. There's nothing left.", ".. I'm done.", "But.. Claire! Come on!",
			"You have to survive.", "You know that.", ".. Why?", "If you have all the answers..\nThen why?",
			"Claire, there are plenty of things to live for!", "Like..", "Like..", "...", "That's what I thought." }, said);
		Assert.NotNull(Fairy.fairy.rigidbody2D);
		Assert.True(Fairy.fairy.start);
		Assert.False(bear.rudetext.renderer.enabled);
	}
}
