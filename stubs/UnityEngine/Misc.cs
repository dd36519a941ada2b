// Stand-in for the Unity engine: Time, Input (with the host's setters), Screen (size set by the
// host), PlayerPrefs (saved to a file that a later run reads) and Application.LoadLevel.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Host.time; } }
		public static float timeScale = 1;
	}

	public enum KeyCode { Backspace, Tab, Return, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static string typed = "";

		public static string inputString { get; private set; }
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>True only on the step the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		/// <summary>The host holds an axis at a value until it sets another.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>The host holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool hold)
		{
			if (hold && held.Add(key)) pressed.Add(key);
			if (!hold) held.Remove(key);
		}
		/// <summary>The host types text; the next step's inputString has it.</summary>
		public static void Type(string text) { typed += text; }

		internal static void BeginStep()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
			inputString = typed;
			typed = "";
		}
		internal static void EndStep() { down.Clear(); inputString = ""; }
		internal static void Reset()
		{
			axes.Clear();
			held.Clear();
			pressed.Clear();
			down.Clear();
			typed = "";
			inputString = "";
		}
	}

	public static class Screen
	{
		/// <summary>Set by the host.</summary>
		public static int width = 1024, height = 768;
	}

	public static class PlayerPrefs
	{
		/// <summary>The file that Save writes and the next run reads.</summary>
		static readonly string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values.TryGetValue("i:" + key, out v) ? int.Parse(v) : defaultValue;
		}
		public static void SetInt(string key, int value) { Values["i:" + key] = value.ToString(); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue("s:" + key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Values["s:" + key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values)); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Clears the scene at the end of the step and builds level n with Host.LevelBuilder.</summary>
		public static void LoadLevel(int index)
		{
			Host.pendingLevel = index;
			if (!Host.inStep) Host.LoadLevel();
		}
	}
}
