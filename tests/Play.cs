using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a level through the example's level builder and plays the host's part.</summary>
public static class Play
{
	public static RudeBear Level(int level)
	{
		Host.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		Levels.Start(level);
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

	/// <summary>A pickup with a Drop of that id, touched by the player.</summary>
	public static GameObject PickUp(RudeBear bear, int id)
	{
		GameObject drop = Thing("drop", "Upgrade", bear.transform.position);
		drop.AddComponent<Drop>().id = id;
		Trigger(bear, drop);
		return drop;
	}

	public static System.Collections.Generic.List<Megablast> Shots(int attacktype)
	{
		var found = new System.Collections.Generic.List<Megablast>();
		foreach (Megablast m in Object.FindObjectsOfType(typeof(Megablast)))
			if (m.attacktype == attacktype) found.Add(m);
		return found;
	}

	/// <summary>Presses a button for one step and releases it for two.</summary>
	public static void Press(string axis)
	{
		Input.SetAxis(axis, 1);
		Host.Step();
		Input.SetAxis(axis, 0);
		Host.Run(2);
	}

	/// <summary>A HUD fill's share of its full height, once it has eased to its target.</summary>
	public static float Fill(int bar)
	{
		Host.Run(150);
		foreach (BarResize b in Object.FindObjectsOfType(typeof(BarResize)))
			if (b.bar == bar && b.slide) return b.guiTexture.pixelInset.height / (0.9007353f * Screen.height / 5f);
		return -1;
	}

	/// <summary>A copy of one of the player's shot prefabs, as a shot hitting something.</summary>
	public static GameObject Shot(GameObject prefab, Vector3 position)
	{
		return (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
	}

	/// <summary>An object with a body and a script of that type, as a scene holds an enemy.</summary>
	public static T Enemy<T>(string name, Vector3 position) where T : MonoBehaviour, new()
	{
		GameObject go = Thing(name, "Untagged", position);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	public static int Count(string name)
	{
		int n = 0;
		foreach (GameObject g in Object.FindObjectsOfType(typeof(GameObject))) if (g.name == name) n++;
		return n;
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
