using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a level through the example's level builder and plays the host's part.</summary>
public static class Play
{
	public static RudeBear Level(int level)
	{
		Host.Reset();
		Host.LevelBuilder = Levels.Build;
		Application.LoadLevel(level);
		return Object.FindObjectOfType(typeof(RudeBear)) as RudeBear;
	}

	/// <summary>An object with a collider, at a position.</summary>
	public static GameObject Thing(string name, string tag, Vector3 position)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		go.AddComponent<Collider2D>();
		return go;
	}

	public static void Trigger(Component body, GameObject other, string message = "OnTriggerEnter2D")
	{
		body.gameObject.SendMessage(message, other.GetComponent<Collider2D>());
	}

	public static void Contact(Component body, GameObject other, string message, params Vector2[] normals)
	{
		body.gameObject.SendMessage(message, new Collision2D(other.GetComponent<Collider2D>(), normals));
	}
}
