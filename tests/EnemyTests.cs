/*
 * Drives level 1 enemies and player shots through the Play and Host helpers, advancing the scene
 * step by step and checking movement, sprites, health, sounds, drops and destruction. The expected
 * numbers assume a 0.02 s step. Each test builds its scene with Play.Level, places objects with
 * Play.Enemy, Play.Shot or Play.Thing, and assigns prefabs and sprites by hand before stepping.
 * Hits arrive as collision messages through Hit, usually an enter followed by a stay, so a test
 * can count how many contacts a kill takes. Health fields such as Cralien.Crahp are static, so
 * they are shared by every instance and persist across tests, which is why each test sets the one
 * it relies on.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Sends the collision message from shot to target with a contact normal of (1, 0). Passing
	/// OnCollisionStay2D lets the same shot deliver a second hit.
	/// </summary>
	static void Hit(Component target, GameObject shot, string message = "OnCollisionEnter2D")
	{
		Play.Contact(target, shot, message, new Vector2(1, 0));
	}

	static Sprite[] Sprites(string name) { return Levels.Sprites(name, 2); }

	[Fact]
	public void ShotsMoveByTypeHitWithTheirSoundAndExpire()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		// The target is on layer 13 and the wall on layer 9. A megablast hitting the layer 13
		// target plays the first hit clip, while the sine shot hitting the layer 9 wall vanishes
		// without sound.
		var target = Play.Thing("target", "Untagged", new Vector3(0, 40, 0));
		target.layer = 13;
		GameObject[] shots = { Play.Shot(bear.megablast, new Vector3(0, 5, 0)), Play.Shot(bear.sineblast, new Vector3(0, 10, 0)),
			Play.Shot(bear.rocketblast, new Vector3(0, 15, 0)), Play.Shot(bear.bone, new Vector3(0, 20, 0)) };
		foreach (GameObject shot in shots) shot.rigidbody2D.velocity = new Vector2(30, 0);
		// Damage follows shot type: megablast 1, sineblast 1.5, rocketblast 2, bone 3.
		Assert.Equal(new[] { 1f, 1.5f, 2f, 3f }, System.Array.ConvertAll(shots, s => s.GetComponent<Megablast>().damage));
		Megablast sine = shots[1].GetComponent<Megablast>();
		var seen = new System.Collections.Generic.List<Sprite>();
		// The sine shot's vertical speed is 15 sin(4π t), with its age t counted as steps × 0.02:
		// step 6 gives t = 0.12 and step 19 gives t = 0.38.
		for (int k = 1; k <= 19; k++)
		{
			Host.Step();
			seen.Add(sine.GetComponent<SpriteRenderer>().sprite);
			if (k == 6) Assert.Equal(15 * Mathf.Sin(4 * Mathf.PI * 0.12f), sine.rigidbody2D.velocity.y, 2);
		}
		Assert.Equal(15 * Mathf.Sin(4 * Mathf.PI * 0.38f), sine.rigidbody2D.velocity.y, 2);
		// Entries 1 to 4 are the sprites after steps 2 to 5, reading s1, s1, s2, s2, so the sprite
		// changes every two steps.
		Assert.Equal(new[] { sine.s1, sine.s1, sine.s2, sine.s2 }, seen.GetRange(1, 4));
		// The rocket starts with no vertical speed and has exactly 19 × 3 after 19 steps, so it
		// gains 3 per step. The bone gains more than 1.5 per step.
		Assert.Equal(19 * 3f, shots[2].rigidbody2D.velocity.y, 2);
		Assert.True(shots[3].rigidbody2D.velocity.y > 19 * 1.5f);

		AudioSource sound = Spawnstuff.spawn.audio;
		var wall = Play.Thing("wall", "Untagged", Vector3.zero);
		wall.layer = 9;
		Hit(shots[1].transform, wall);
		Host.Step();
		Assert.False(sound.isPlaying);
		Assert.True(shots[1] == null);
		Hit(shots[0].transform, target);
		Host.Step();
		Assert.True(sound.isPlaying);
		Assert.Same(Spawnstuff.spawn.hits[0], sound.clip);
		Assert.True(shots[0] == null);
		// Counting from their creation, the shots have had 19 + 1 + 1 + 475 = 496 steps here and
		// the rocket still exists. Five more steps make 501, and the rocket and bone are gone,
		// which puts their lifetime near 10 s.
		Host.Run(475);
		Assert.True(shots[2] != null);
		Host.Run(5);
		Assert.True(shots[2] == null && shots[3] == null);
	}

	[Fact]
	public void ChargeShotGrowsToFullThenFiresAndPassesLayerThirteen()
	{
		RudeBear bear = Play.Level(1);
		Host.Step();
		// The charge starts at scale 0.3 and grows 0.015 per step, reaching 0.45 after 10 steps.
		// Its damage is scale / 1.6 × 5, computed from 0.435, one growth step behind the scale
		// shown.
		Megablast charge = Play.Shot(bear.chargeblast, new Vector3(0, 5, 0)).GetComponent<Megablast>();
		Assert.Equal(0.3f, charge.transform.localScale.x, 3);
		Host.Run(10);
		Assert.Equal(0.45f, charge.transform.localScale.z, 3);
		Assert.Equal(0.435f / 1.6f * 5, charge.damage, 3);
		// Full size lies between 1.6 and 1.62, and damage is then exactly 5.
		Host.Run(100);
		float full = charge.transform.localScale.z;
		Assert.InRange(full, 1.6f, 1.62f);
		Assert.Equal(5f, charge.damage);
		// Fire(false) sends the charge left at 30 and sets its mass to scale / 1.6 × 1000. Once
		// fired, it no longer grows.
		charge.Fire(false);
		Assert.Equal(-30f, charge.rigidbody2D.velocity.x);
		Assert.Equal(full / 1.6f * 1000f, charge.rigidbody2D.mass, 1);
		Host.Run(5);
		Assert.Equal(full, charge.transform.localScale.z);
		// A charge survives a hit on the layer 13 target. It is destroyed only by the wall, whose
		// layer is left unset.
		var target = Play.Thing("target", "Untagged", Vector3.zero);
		target.layer = 13;
		Hit(charge, target);
		Host.Step();
		Assert.True(charge != null);
		Hit(charge, Play.Thing("wall", "Untagged", Vector3.zero));
		Host.Step();
		Assert.True(charge == null);
	}

	[Fact]
	public void CralienBobsSummonsEyesThenSkullsAndDiesDroppingTheUpgrade()
	{
		RudeBear bear = Play.Level(1);
		Cralien boss = Play.Enemy<Cralien>("Cralien", new Vector3(0, 10, 0));
		boss.summon = new Sprite { name = "summon" };
		boss.floating = new Sprite { name = "floating" };
		boss.eye = Levels.Prefab("eye");
		boss.skull = Levels.Prefab("skull");
		boss.gunupgrade = Levels.Prefab("gunupgrade");
		// With 5 HP and a bone dealing 3, the enter hit leaves 2 and the stay hit kills.
		Cralien.Crahp = 5;
		// The boss bobs up past 10.3 within 20 steps. By step 103 it shows the summon sprite and
		// five eyes. By step 203 it is floating again with no skulls, and by step 603 four skulls
		// exist. At step 2213 a second wave has brought the eyes to ten, but still only four
		// skulls.
		Host.Run(20);
		Assert.True(boss.transform.position.y > 10.3f);
		Host.Run(83);
		Assert.Same(boss.summon, boss.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(5, Play.Count("eye(Clone)"));
		Host.Run(100);
		Assert.Same(boss.floating, boss.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0, Play.Count("skull(Clone)"));
		Host.Run(400);
		Assert.Equal(4, Play.Count("skull(Clone)"));
		Host.Run(1610);
		Assert.Equal(10, Play.Count("eye(Clone)"));
		Assert.Equal(4, Play.Count("skull(Clone)"));

		GameObject bone = Play.Shot(bear.bone, boss.transform.position);
		Hit(boss, bone);
		Assert.Equal(2f, Cralien.Crahp);
		Hit(boss, bone, "OnCollisionStay2D");
		Vector3 at = boss.transform.position;
		Host.Step();
		Assert.True(boss == null);
		// The upgrade appears 3 units above the boss's last position. No further skulls are
		// spawned after the boss dies.
		var upgrade = (GameObject)System.Array.Find(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "gunupgrade(Clone)");
		Assert.Equal(at.y + 3, upgrade.transform.position.y, 3);
		Host.Run(2000);
		Assert.Equal(4, Play.Count("skull(Clone)"));
	}

	[Fact]
	public void DethkubeDrainsAmmoWithinSixUnitsAndDiesCubespinHovers()
	{
		RudeBear bear = Play.Level(1);
		Dethkube far = Play.Enemy<Dethkube>("far", new Vector3(100, 3.5f, 0));
		far.gunupgrade = Levels.Prefab("gunupgrade");
		// Play.Fill(1) is the ammo fraction. The far cube at x 100 leaves it full, while the near
		// cube drains it below half.
		Assert.Equal(1f, Play.Fill(1), 2);
		Dethkube near = Play.Enemy<Dethkube>("near", new Vector3(0, 3.5f, 0));
		near.gunupgrade = far.gunupgrade;
		Assert.True(Play.Fill(1) < 0.5f);
		// With 4 HP, one bone hit of 3 leaves the cube alive and the stay hit kills it. The kill
		// drops exactly one upgrade.
		Dethkube.Dethkubehp = 4;
		GameObject bone = Play.Shot(bear.bone, near.transform.position);
		Hit(near, bone);
		Assert.True(near != null);
		Hit(near, bone, "OnCollisionStay2D");
		Host.Step();
		Assert.True(near == null);
		Assert.Equal(1, Play.Count("gunupgrade(Clone)"));

		// With the bear moved to (10, 0), the Cubespin settles within x 9.5 to 10.1 and y 2.8 to
		// 4.2 after 300 steps.
		Cubespin spin = (Cubespin)Object.FindObjectOfType(typeof(Cubespin));
		bear.transform.position = new Vector3(10, 0, 0);
		Host.Run(300);
		Assert.InRange(spin.transform.position.x, 9.5f, 10.1f);
		Assert.InRange(spin.transform.position.y, 2.8f, 4.2f);
	}

	[Fact]
	public void ChasersPushTowardThePlayerAndDieToShots()
	{
		RudeBear bear = Play.Level(1);
		FairyOpponent opponent = Play.Enemy<FairyOpponent>("opponent", new Vector3(10, 0, 0));
		opponent.gunupgrade = Levels.Prefab("gunupgrade");
		Fleance fleance = Play.Enemy<Fleance>("fleance", new Vector3(-10, 0, 0));
		fleance.ammobox = Levels.Prefab("ammobox");
		Host.Step();
		// After one step, the opponent placed at x 10 moves at -20 and Fleance at -10 moves at
		// 0.2, with its x axis pointing along +x.
		Assert.Equal(-20f, opponent.rigidbody2D.velocity.x, 3);
		Assert.Equal(0.2f, fleance.rigidbody2D.velocity.x, 3);
		Assert.Equal(1f, (fleance.transform.rotation * new Vector3(1, 0, 0)).x, 3);
		opponent.rigidbody2D.velocity = Vector2.zero;
		// From rest, 2 units right of the bear, the opponent gains 100 × 2 × 0.02 = 4 in one step.
		// Repeating the same offset at x 22 with the bear at 20 gives the same 4, so the push
		// depends on the offset, not on absolute position. Fleance 2 units left of the bear gets
		// -0.1 × 2 × 0.02 = -0.004.
		opponent.transform.position = new Vector3(2, 1, 0);
		Host.Step();
		Assert.Equal(100 * 2 * 0.02f, opponent.rigidbody2D.velocity.x, 3);
		bear.transform.position = new Vector3(20, 0, 0);
		opponent.rigidbody2D.velocity = Vector2.zero;
		opponent.transform.position = new Vector3(22, 0, 0);
		fleance.transform.position = new Vector3(18, 0, 0);
		fleance.rigidbody2D.velocity = Vector2.zero;
		Host.Step();
		Assert.Equal(100 * 2 * 0.02f, opponent.rigidbody2D.velocity.x, 3);
		Assert.Equal(-0.1f * 2 * 0.02f, fleance.rigidbody2D.velocity.x, 3);

		// With fairyhp at 3, the enter and stay hits delivered before the step kill the opponent,
		// which drops one upgrade.
		FairyOpponent.fairyhp = 3;
		GameObject bone = Play.Shot(bear.bone, Vector3.zero);
		Hit(opponent, bone);
		Hit(opponent, bone, "OnCollisionStay2D");
		Host.Step();
		Assert.True(opponent == null);
		Assert.Equal(1, Play.Count("gunupgrade(Clone)"));

		// Two hundred Fleances all survive the enter hit and all die from the stay hit. Ammo boxes
		// drop only for some kills; the test bounds the count between 20 and 60.
		var fleances = new System.Collections.Generic.List<Fleance> { fleance };
		for (int i = 0; i < 199; i++) fleances.Add(Play.Enemy<Fleance>("fleance", new Vector3(-10, i, 0)));
		foreach (Fleance f in fleances) f.ammobox = fleance.ammobox;
		Host.Step();
		foreach (Fleance f in fleances) Hit(f, bone);
		Host.Step();
		Assert.True(fleance != null);
		foreach (Fleance f in fleances) Hit(f, bone, "OnCollisionStay2D");
		Host.Step();
		Assert.Empty(Object.FindObjectsOfType(typeof(Fleance)));
		Assert.InRange(Play.Count("ammobox(Clone)"), 20, 60);
	}

	[Fact]
	public void ImmortalCrabWakesSpinsFiresAndSleepsAndDiesAfterFiveDamage()
	{
		RudeBear bear = Play.Level(1);
		ImmortalCrab crab = Play.Enemy<ImmortalCrab>("crab", new Vector3(5, 0, 0));
		crab.asleepsprite = new Sprite { name = "asleep" };
		crab.awakesprite = new Sprite { name = "awake" };
		crab.projectile = Levels.Prefab("crabshot");
		// The shot prefab is given a Rigidbody2D so each clone's velocity can be read.
		crab.projectile.AddComponent<Rigidbody2D>();
		// With the bear nearby, the crab wakes within 5 steps, shows the awake sprite and spins
		// with negative angular velocity. Its first shot appears on step 6 at speed 8, and a
		// second by step 12.
		Host.Run(5);
		Assert.Same(crab.awakesprite, crab.GetComponent<SpriteRenderer>().sprite);
		Assert.True(crab.rigidbody2D.angularVelocity < 0);
		Assert.Equal(0, Play.Count("crabshot(Clone)"));
		Host.Step();
		Assert.Equal(1, Play.Count("crabshot(Clone)"));
		var shot = (GameObject)System.Array.Find(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "crabshot(Clone)");
		Assert.Equal(8f, shot.rigidbody2D.velocity.magnitude, 3);
		Host.Run(6);
		Assert.Equal(2, Play.Count("crabshot(Clone)"));

		// With the bear at x 30, the crab sleeps within 12 steps and fires no more. One bone hit
		// does not kill it; a second one does.
		bear.transform.position = new Vector3(30, 0, 0);
		Host.Run(12);
		Assert.Same(crab.asleepsprite, crab.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(2, Play.Count("crabshot(Clone)"));
		GameObject bone = Play.Shot(bear.bone, Vector3.zero);
		Hit(crab, bone);
		Host.Step();
		Assert.True(crab != null);
		Hit(crab, bone, "OnCollisionStay2D");
		Host.Step();
		Assert.True(crab == null);
	}

	/// <summary>
	/// Places a skull under its own new parent object and assigns the trail, hpbox and both facing
	/// sprites, so the parent can be checked after the skull dies.
	/// </summary>
	static Skull NewSkull(Vector3 position, Vector3 vel)
	{
		var parent = new GameObject("skulls");
		Skull skull = Play.Enemy<Skull>("skull", position);
		skull.transform.parent = parent.transform;
		skull.vel = vel;
		skull.trail = new GameObject("trail");
		skull.hpbox = Levels.Prefab("hpbox");
		skull.right = new Sprite { name = "right" };
		skull.left = new Sprite { name = "left" };
		return skull;
	}

	[Fact]
	public void SkullsWaveOrHomeAndDieWithTheirParent()
	{
		RudeBear bear = Play.Level(1);
		Skull waving = NewSkull(new Vector3(-20, 5, 0), new Vector3(1, 0, 0));
		Skull homing = NewSkull(new Vector3(5, 5, 0), new Vector3(1, 1, 0));
		homing.cray = true;
		Host.Step();
		// A waving skull moves at 28 in x and 0.6 sin(10 t) in y, and keeps its trail one unit
		// further along z. The cray skull, with velocity (1, 1), shows the left sprite.
		Assert.Equal(28f, waving.rigidbody2D.velocity.x);
		Assert.Equal(0.6f * Mathf.Sin(Time.time * 10), waving.rigidbody2D.velocity.y, 4);
		Assert.Equal(waving.transform.position + new Vector3(0, 0, 1), waving.trail.transform.position);
		Assert.Same(homing.left, homing.GetComponent<SpriteRenderer>().sprite);
		// After 45 steps, the homing skull's x speed rises each step by its offset to the bear × 4
		// × 0.02.
		Host.Run(45);
		Vector2 before = homing.rigidbody2D.velocity;
		Vector2 toward = (bear.transform.position - homing.transform.position) * 4 * 0.02f;
		Host.Step();
		Assert.Equal(before.x + toward.x, homing.rigidbody2D.velocity.x, 1);

		// One bone hit kills the waving skull. Its parent outlives it by at most 8 steps.
		GameObject bone = Play.Shot(bear.bone, Vector3.zero);
		GameObject parent = waving.transform.parent.gameObject;
		Hit(waving, bone);
		Host.Step();
		Assert.True(waving == null);
		Assert.True(parent != null);
		Host.Run(8);
		Assert.True(parent == null);

		// A skull with blowup set is destroyed on touching the wall.
		Skull bomb = NewSkull(new Vector3(-20, 5, 0), new Vector3(1, 0, 0));
		bomb.blowup = true;
		Host.Step();
		Hit(bomb, Play.Thing("wall", "Untagged", Vector3.zero));
		Host.Step();
		Assert.True(bomb == null);
	}

	[Fact]
	public void SmashiesShareHealthAndDieDroppingTheUpgradeAndAPlatform()
	{
		RudeBear bear = Play.Level(1);
		Smashy first = Play.Enemy<Smashy>("smashy", new Vector3(0, 10, 0));
		Smashy second = Play.Enemy<Smashy>("smashy", new Vector3(10, 10, 0));
		GameObject platform = Levels.Prefab("greenplat");
		platform.transform.position = new Vector3(5, 20, 0);
		foreach (Smashy s in new[] { first, second })
		{
			s.gunupgrade = Levels.Prefab("gunupgrade");
			s.greenplat = platform;
		}
		// All smashies share one static health pool of 4. The hit on first takes 3 and sets its
		// audio playing; the hit on second takes the rest and kills only second.
		Smashy.smashyhp = 4;
		Host.Step();
		GameObject bone = Play.Shot(bear.bone, Vector3.zero);
		Hit(first, bone);
		Assert.True(first.audio.isPlaying);
		Hit(second, bone);
		Host.Step();
		Assert.True(first != null);
		Assert.True(second == null);
		var drop = (GameObject)System.Array.Find(Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "greenplat(Clone)");
		// The dying smashy drops a greenplat 2 units above the given platform's (5, 20), plus one
		// upgrade.
		Assert.Equal(new Vector3(5, 22, 0), drop.transform.position);
		Assert.Equal(1, Play.Count("gunupgrade(Clone)"));
	}

	[Fact]
	public void SwarnileHomesSlowsLeavesShrinkingGhostsAndDies()
	{
		RudeBear bear = Play.Level(1);
		GameObject effect = Levels.Prefab("effect");
		effect.AddComponent<SwarnileEffect>();
		Swarnile near = Play.Enemy<Swarnile>("near", new Vector3(10, 0, 0));
		Swarnile far = Play.Enemy<Swarnile>("far", new Vector3(40, 0, 0));
		foreach (Swarnile s in new[] { near, far })
		{
			s.AP = Levels.Child(s.gameObject, "AP");
			s.effect = effect;
		}
		far.rigidbody2D.velocity = new Vector2(10, 0);
		Host.Step();
		// From rest, near at x 10 gets -0.5. Far at x 40, moving at 10, slows to 9 in one step.
		Assert.Equal(-0.5f, near.rigidbody2D.velocity.x, 3);
		Assert.Equal(9f, far.rigidbody2D.velocity.x, 3);
		Assert.Equal(0, Play.Count("effect(Clone)"));
		Host.Step();
		// Each swarnile leaves one effect on the second step. The effect shrinks 0.03 per step and
		// is gone within 60 more steps.
		Assert.Equal(2, Play.Count("effect(Clone)"));
		var ghost = (SwarnileEffect)Object.FindObjectOfType(typeof(SwarnileEffect));
		Host.Step();
		Assert.Equal(0.97f, ghost.transform.localScale.x, 3);
		Host.Run(60);
		Assert.True(ghost == null);

		// Damage(4) kills near outright. Far dies to a bone's enter and stay hits.
		near.Damage(4);
		Host.Step();
		Assert.True(near == null);
		GameObject bone = Play.Shot(bear.bone, Vector3.zero);
		Hit(far, bone);
		Hit(far, bone, "OnCollisionStay2D");
		Host.Step();
		Assert.True(far == null);
	}
}
