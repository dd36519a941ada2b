using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part that Unity's scenes played: builds each level's scene in code, with blank
/// placeholders for sprites, textures and clips. Level 0 is the name entry; level n of 1 and more
/// is a game level whose Console has levelnumber n - 1.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Starts the game at a level. Unity's game time counts from the start of the game, which opens
	/// at the name entry, so a level is played from one second of game time on, as it would be after
	/// it.
	/// </summary>
	public static void Start(int level)
	{
		Host.LevelBuilder = Build;
		Host.Run(50);
		Application.LoadLevel(level);
	}

	public static void Build(int level)
	{
		if (level == 0)
		{
			Add<GUIText>(new GameObject("Name")).gameObject.AddComponent<EnterName>();
			Fade();
			return;
		}
		RudeBear bear = Player();
		Hud();
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(camera);
		Add<AudioSource>(camera);
		Add<Camerapan>(camera);
		Companion();
		var spawn = new GameObject("Spawnstuff");
		Add<AudioSource>(spawn);
		Add<Spawnstuff>(spawn).hits = Clips("hit", 5);
		Fade();
		Door("gooddoor", 8);
		Door("baddoor", -8);
		Door("door", 24);
		for (int i = 1; i <= 5; i++) Add<Switch>(Piece(i.ToString(), "Switch", 36 + 4 * i));
		Piece("k1", "Latch", 60);
		Piece("k2", "Latch", 64);
		Piece("Magnet", "Magnet", -20);
		Add<Cubespin>(Piece("Cubespin", "Untagged", 0)).transform.position = new Vector3(0, 4, 0);
		var console = Add<Console>(new GameObject("Console"));
		console.levelnumber = level - 1;
		console.noises = new[] { new Texture { name = "noise0" }, new Texture { name = "noise1" }, new Texture { name = "noise2" } };
		Add<GUITexture>(Child(console.gameObject, "Console"));
		Add<GUIText>(Child(console.gameObject, "Topleft"));
		Add<GUIText>(Child(console.gameObject, "PressTab")).text = "Press Tab";
		Add<GUITexture>(Child(console.gameObject, "Face"));
		Add<AudioSource>(Add<GUITexture>(Child(console.gameObject, "Noise")).gameObject);
		// The player starts standing on the floor.
		var floor = Add<Collider2D>(new GameObject("floor"));
		floor.transform.position = new Vector3(0, -1, 0);
		floor.transform.localScale = new Vector3(400, 1, 1);
		Add<Contact>(floor.gameObject).body = bear.gameObject;
	}

	static RudeBear Player()
	{
		var go = new GameObject("RudeBear") { tag = "Player" };
		Add<SpriteRenderer>(go);
		Add<Rigidbody2D>(go);
		Add<Collider2D>(go);
		Add<AudioSource>(go);
		RudeBear b = Add<RudeBear>(go);
		b.walkingnormal = Sprites("walkingnormal", 4);
		b.walkingblack = Sprites("walkingblack", 4);
		b.walkingwhite = Sprites("walkingwhite", 4);
		b.walkingrobot = Sprites("walkingrobot", 4);
		b.walkingzombie = Sprites("walkingzombie", 4);
		b.jumpingnormal = new Sprite { name = "jumpingnormal" };
		b.jumpingblack = new Sprite { name = "jumpingblack" };
		b.jumpingwhite = new Sprite { name = "jumpingwhite" };
		b.jumpingrobot = new Sprite { name = "jumpingrobot" };
		b.jumpingzombie = new Sprite { name = "jumpingzombie" };
		b.saiyanwall = new Sprite { name = "saiyanwall" };
		b.saiyanwallleft = new Sprite { name = "saiyanwallleft" };
		b.saiyantransformright = new Sprite { name = "saiyantransformright" };
		b.saiyantransformleft = new Sprite { name = "saiyantransformleft" };
		b.ActionPoint = Child(go, "ActionPoint");
		b.j1 = Child(go, "j1");
		Add<GUIText>(b.j1);
		b.rudetext = Child(go, "rudetext");
		Add<TextMesh>(b.rudetext);
		Add<Renderer>(b.rudetext);
		b.light1 = Child(go, "light1");
		Add<ParticleSystem>(b.light1).enableEmission = false;
		b.light2 = Child(go, "light2");
		Add<ParticleSystem>(b.light2).enableEmission = false;
		b.super = Child(go, "super");
		Add<SpriteRenderer>(b.super).enabled = false;
		b.blood = Child(go, "blood");
		Add<ParticleSystem>(b.blood).enableEmission = false;
		Add<AudioSource>(b.blood).enabled = false;
		b.bloodsound = Child(go, "bloodsound");
		Add<AudioSource>(b.bloodsound).enabled = false;
		b.death = Prefab("death");
		Add<ParticleSystem>(b.death);
		b.ghost = Prefab("ghost");
		Add<SpriteRenderer>(b.ghost);
		Add<BearTrail>(b.ghost);
		b.megablast = Shot("megablast", 0);
		b.sineblast = Shot("sineblast", 1);
		b.rocketblast = Shot("rocketblast", 2);
		Add<ParticleSystem>(Child(b.rocketblast, "exhaust"));
		b.chargeblast = Shot("chargeblast", 3);
		b.bone = Shot("bone", 4);
		AudioClip[] clips = Clips("clip", 11);
		b.smallhit = clips[0]; b.clickenter = clips[1]; b.gunsound = clips[2]; b.chargesound = clips[3];
		b.sine = clips[4]; b.boom = clips[5]; b.rocket = clips[6]; b.deathsound = clips[7];
		b.bonesound = clips[8]; b.weaponget = clips[9]; b.getthing = clips[10];
		return b;
	}

	static void Hud()
	{
		for (int bar = 0; bar < 2; bar++)
			foreach (bool slide in new[] { false, true })
			{
				var go = new GameObject((bar == 0 ? "health" : "ammo") + (slide ? "fill" : "frame"));
				Add<GUITexture>(go);
				BarResize r = Add<BarResize>(go);
				r.bar = bar;
				r.slide = slide;
				r.lemon = new Texture { name = "lemon" };
				r.sine = new Texture { name = "sine" };
				r.rocket = new Texture { name = "rocket" };
				r.snow = new Texture { name = "snow" };
				r.zomb = new Texture { name = "zomb" };
			}
	}

	static void Companion()
	{
		var go = new GameObject("Fairy") { layer = 9 };
		go.transform.position = new Vector3(-2, 1.5f, 0);
		Add<SpriteRenderer>(go);
		Add<PolygonCollider2D>(go).enabled = false;
		Add<AudioSource>(go);
		Fairy f = Add<Fairy>(go);
		f.normal = Sprites("normal", 4); f.alert = Sprites("alert", 4); f.angry = Sprites("angry", 4);
		f.glitch = Sprites("glitch", 4); f.slide = Sprites("slide", 4); f.load = Sprites("load", 4);
		f.sad = Sprites("sad", 4); f.question = Sprites("question", 4); f.dead = Sprites("dead", 4);
		f.Hotspot = Child(go, "Hotspot");
		Add<LineRenderer>(f.Hotspot);
		f.tractorbeam = new Material { name = "tractorbeam" };
		f.deathray = new Material { name = "deathray" };
		var text = new GameObject("Fairytext");
		Add<TextMesh>(text);
		Add<Renderer>(text).enabled = false;
		Add<AudioSource>(text);
		Add<Fairytext>(text);
	}

	static void Fade()
	{
		Add<fade>(Add<GUITexture>(new GameObject("fade")).gameObject);
	}

	static void Door(string name, float x)
	{
		Add<Door>(Piece(name, "Door", x)).frames = Sprites(name, 4);
	}

	/// <summary>A level piece with a sprite, on the floor at x.</summary>
	static GameObject Piece(string name, string tag, float x)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, 0, 0);
		Add<SpriteRenderer>(go);
		return go;
	}

	/// <summary>A shot prefab on layer 10.</summary>
	static GameObject Shot(string name, int attacktype)
	{
		GameObject go = Prefab(name);
		go.layer = 10;
		Add<SpriteRenderer>(go);
		// The charge shot follows the player until it is fired, which gives it its body.
		if (attacktype != 3) Add<Rigidbody2D>(go);
		Add<Collider2D>(go);
		Megablast m = Add<Megablast>(go);
		m.attacktype = attacktype;
		m.s1 = new Sprite { name = name + "1" };
		m.s2 = new Sprite { name = name + "2" };
		return go;
	}

	/// <summary>A prefab is kept as an inactive GameObject.</summary>
	public static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	public static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	static AudioClip[] Clips(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
	}
}

/// <summary>
/// The host's contact: once the scene has started, tells the body that it stands on this collider.
/// </summary>
public class Contact : MonoBehaviour
{
	public GameObject body;

	void Start()
	{
		body.SendMessage("OnCollisionEnter2D", new Collision2D(collider2D, new Vector2(0, 1)));
	}
}
