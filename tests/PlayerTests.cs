using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void WalkingSetsSpeedAndFacingMovesAndCyclesTheWalkFrames()
	{
		RudeBear bear = Play.Level(1);
		Input.SetAxis("Horizontal", 1);
		Host.Run(2);
		Assert.Equal(14f, bear.rigidbody2D.velocity.x, 3);
		Assert.True(bear.rightface);
		float x = bear.transform.position.x;
		var seen = new System.Collections.Generic.HashSet<Sprite>();
		for (int i = 0; i < 12; i++)
		{
			Host.Step();
			seen.Add(bear.GetComponent<SpriteRenderer>().sprite);
		}
		Assert.Equal(x + 12 * 0.28f, bear.transform.position.x, 3);
		Assert.Equal(bear.walkingnormal, seen);

		Input.SetAxis("Horizontal", -1);
		Host.Run(2);
		Assert.Equal(-14f, bear.rigidbody2D.velocity.x, 3);
		Assert.False(bear.rightface);

		GameObject drop = Play.Thing("drop", "Upgrade", Vector3.zero);
		drop.AddComponent<Drop>().id = 3;
		Play.Trigger(bear, drop);
		Host.Step();
		Assert.Equal(-21f, bear.rigidbody2D.velocity.x, 3);
	}
}
