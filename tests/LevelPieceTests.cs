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
		int direction = sprite.sprite == frames[1] ? 1 : -1;
		for (int k = 1; k <= 5; k++)
		{
			Assert.Same(frames[(8 + k * direction) % 4], sprite.sprite);
			Host.Run(3);
			Assert.Same(frames[(8 + k * direction) % 4], sprite.sprite);
			Host.Step();
		}
	}
}
