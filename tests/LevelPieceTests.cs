/*
 * Checks level 1 pieces frame by frame: the door animation, drops that flicker and expire, tinting
 * by door distance, and props that tile, fade, bob, pulse, slide, despawn and drown. Expected
 * values are worked out from Time.time or from a 0.02 s step.
 */
using UnityEngine;
using Xunit;

public class LevelPieceTests
{
	[Fact]
	public void DoorShowsTheNextFrameEveryFourthStepAndWraps()
	{
		Play.Level(1);
		Door door = (Object.FindObjectOfType(typeof(Door)) as Door);
		Sprite[] frames = door.frames;
		var sprite = door.GetComponent<SpriteRenderer>();
		Host.Run(3);
		Assert.Null(sprite.sprite);
		Host.Step();
		// The door can cycle either way, so the direction is read from the first change. Frame k
		// is then (8 + k × direction) % 4; the 8 keeps the index positive, so k = 5 backwards
		// gives (8 − 5) % 4 = 3.
		int direction = sprite.sprite == frames[1] ? 1 : -1;
		for (int k = 1; k <= 5; k++)
		{
			Assert.Same(frames[(8 + k * direction) % 4], sprite.sprite);
			Host.Run(3);
			Assert.Same(frames[(8 + k * direction) % 4], sprite.sprite);
			Host.Step();
		}
	}

	[Fact]
	public void DropFlickersAndOnlyANegativeIdExpiresAfterFifteenSeconds()
	{
		Play.Level(1);
		var drops = new Drop[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = Play.Thing("drop", "Upgrade", new Vector3(50, 0, 0));
			go.AddComponent<SpriteRenderer>();
			drops[i] = go.AddComponent<Drop>();
			drops[i].sprite1 = new Sprite { name = "on" };
			drops[i].sprite2 = new Sprite { name = "off" };
			// The ids are -1 and 0. Both flicker, with sprite1 at step 11 and sprite2 by step 22.
			// Only the negative id expires, between steps 750 and 752, about 15 s.
			drops[i].id = i - 1;
		}
		SpriteRenderer sprite = drops[0].GetComponent<SpriteRenderer>();
		Host.Run(10);
		Assert.Null(sprite.sprite);
		Host.Step();
		Assert.Same(drops[0].sprite1, sprite.sprite);
		Host.Run(11);
		Assert.Same(drops[0].sprite2, sprite.sprite);
		Host.Run(728);
		Assert.True(drops[0] != null);
		Host.Run(2);
		Assert.True(drops[0] == null);
		Assert.True(drops[1] != null);
	}

	[Fact]
	public void ColourerTintsByTheDoorsNearness()
	{
		RudeBear bear = Play.Level(1);
		Colourer colourer = new GameObject("colourer").AddComponent<Colourer>();
		var tinted = new GameObject("wall") { tag = "Colour" }.AddComponent<Renderer>();
		Host.Step();
		// Colour-tagged renderers start at (100, 100, 50). Moving the bear to x 8 gives (75, 150,
		// 50). Assigning gooddoor and baddoor lowers the green to 75.
		Assert.Equal((Color)new Color32(100, 100, 50, 255), tinted.material.color);
		bear.transform.position = new Vector3(8, 0, 0);
		Host.Step();
		Assert.Equal((Color)new Color32(75, 150, 50, 255), tinted.material.color);
		foreach (GameObject door in GameObject.FindGameObjectsWithTag("Door"))
			if (door.name == "door") colourer.gooddoor = door;
			else if (door.name == "baddoor") colourer.baddoor = door;
		Host.Step();
		Assert.Equal((Color)new Color32(75, 75, 50, 255), tinted.material.color);
	}

	/// <summary>
	/// Gives every prop the same Renderer, Rigidbody2D and AudioSource before adding T.
	/// </summary>
	static T Prop<T>(string name, Vector3 position, Vector3 scale) where T : MonoBehaviour, new()
	{
		GameObject go = Play.Thing(name, "Untagged", position);
		go.transform.localScale = scale;
		go.AddComponent<Renderer>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	[Fact]
	public void PropsTileFadeBobPulseSlideDespawnAndDrownsSoundFades()
	{
		RudeBear bear = Play.Level(1);
		Bricks bricks = Prop<Bricks>("bricks", new Vector3(0, 30, 0), new Vector3(10, 3, 1));
		bricks.DethFade = true;
		Bricks big = Prop<Bricks>("big", new Vector3(0, 30, 0), new Vector3(10, 3, 1));
		big.duuuhuhuhuh = true;
		Platform platform = Prop<Platform>("platform", new Vector3(0, 50, 0), Vector3.one);
		Pulse pulse = Prop<Pulse>("pulse", new Vector3(0, 60, 0), Vector3.one);
		Block block = Prop<Block>("block", new Vector3(100, 0, 0), Vector3.one);
		Despawn despawn = Prop<Despawn>("despawn", new Vector3(200, 0, 0), Vector3.one);
		Drown water = Prop<Drown>("water", new Vector3(0, 0, 0), Vector3.one);
		Host.Run(10);
		// Texture scale follows the object's (10, 3) scale, except for the duuuhuhuhuh bricks,
		// which get (2, 1). The block slides 0.2 per step, so 10 steps bring it from 100 to 98.
		Assert.Equal(new Vector2(10, 3), bricks.renderer.material.mainTextureScale);
		Assert.Equal(new Vector2(2, 1), big.renderer.material.mainTextureScale);
		Assert.Equal((byte)Mathf.Max(0, 100 * Mathf.Cos(Time.time)), ((Color32)bricks.renderer.material.color).a);
		Assert.Equal(50 + 20 * Mathf.Sin(Time.time), platform.transform.position.y, 3);
		Assert.Equal((byte)(255f * Mathf.Pow(Mathf.Cos(Time.time * 3f), 2f)), ((Color32)pulse.renderer.material.color).a);
		Assert.Equal(100 - 10 * 0.2f, block.transform.position.x, 3);

		GameObject enters = Play.Thing("enters", "Untagged", despawn.transform.position);
		GameObject leaves = Play.Thing("leaves", "Untagged", despawn.transform.position);
		// Despawn destroys objects on both trigger enter and trigger exit.
		Play.Trigger(despawn, enters);
		Play.Trigger(despawn, leaves, "OnTriggerExit2D");
		Host.Step();
		Assert.True(enters == null && leaves == null);

		for (int i = 0; i < 30; i++)
		{
			Play.Trigger(water, bear.gameObject, "OnTriggerStay2D");
			Host.Step();
		}
		Assert.True(water.audio.isPlaying);
		// While the bear stays in the water, the volume closes 10% of its gap to 0.4 each step:
		// 0.4 × (1 − 0.9^30) ≈ 0.38 after 30 steps. Once the bear leaves, the volume is below 0.4
		// × 0.9³ after 10 steps and the sound stops within 40.
		Assert.Equal(0.4f * (1 - Mathf.Pow(0.9f, 30)), water.audio.volume, 3);
		Play.Trigger(water, bear.gameObject, "OnTriggerExit2D");
		Host.Run(10);
		Assert.True(water.audio.isPlaying);
		Assert.True(water.audio.volume < 0.4f * 0.9f * 0.9f * 0.9f);
		Host.Run(30);
		Assert.False(water.audio.isPlaying);
	}
}
