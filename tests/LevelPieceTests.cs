using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelPieceTests
{
	[Fact]
	public void DoorShowsTheNextFrameEveryFourthStepAndWraps()
	{
		Host.Reset();
		var frames = new[] { new Sprite { name = "f0" }, new Sprite { name = "f1" }, new Sprite { name = "f2" } };
		var door = new GameObject("door");
		var sprite = door.AddComponent<SpriteRenderer>();
		door.AddComponent<Door>().frames = frames;
		Host.Run(3);
		Assert.Null(sprite.sprite);
		Host.Step();
		int direction = sprite.sprite == frames[1] ? 1 : -1;
		Assert.Same(frames[(3 + direction) % 3], sprite.sprite);
		for (int k = 2; k <= 3; k++)
		{
			Host.Run(3);
			Assert.Same(frames[(3 + (k - 1) * direction) % 3], sprite.sprite);
			Host.Step();
			Assert.Same(frames[(6 + k * direction) % 3], sprite.sprite);
		}
	}
}
