// Stand-in for the Unity engine: the host's side of it. The scene, the step loop and its order
// (Awake, Start, physics, FixedUpdate, Update, coroutines, end of frame, destroys, level loads),
// coroutines, and the few calls that the host part (example/, tests/) makes: Step, Run, Reset and
// the LevelBuilder hook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double wakeTime;
		internal long wakeStep;
	}

	public static class Host
	{
		internal const float StepSeconds = 0.02f;
		/// <summary>Builds level n into the empty scene; Application.LoadLevel calls it.</summary>
		public static Action<int> LevelBuilder;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> pendingAwakes = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static double time;
		internal static long step;
		internal static bool inStep, inEndOfFrame;
		internal static int pendingLevel = -1;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Empties the scene and sets time, time scale, input and the level builder back.</summary>
		public static void Reset()
		{
			ClearScene();
			time = 0;
			step = 0;
			Time.timeScale = 1;
			Input.Reset();
			LevelBuilder = null;
			Application.loadedLevel = 0;
			pendingLevel = -1;
			// Random is seeded with the fixed value 1 on every Reset, so runs repeat, whereas
			// Unity seeds its generator differently on each start.
			Random.generator = new System.Random(1);
		}

		public static void Run(int steps)
		{
			for (int i = 0; i < steps; i++) Step();
		}

		/// <summary>One step of 0.02 s of game time, times Time.timeScale.</summary>
		public static void Step()
		{
			inStep = true;
			step++;
			Input.BeginStep();
			foreach (MonoBehaviour b in pendingAwakes.ToList())
				if (b.destroyed || b.gameObject.activeInHierarchy) RunAwake(b);
			List<MonoBehaviour> fresh;
			while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			// Each step runs physics, then FixedUpdate, then Update, each exactly once. Unity
			// calls FixedUpdate before its physics update and may call it any number of times per
			// frame.
			if (Time.timeScale > 0)
			{
				time += StepSeconds * Time.timeScale;
				foreach (Rigidbody2D body in Object.FindObjectsOfType(typeof(Rigidbody2D)))
					body.Move(StepSeconds * Time.timeScale);
				Each("FixedUpdate");
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.wait is WaitForSeconds ? time + 1e-6 >= c.wakeTime : !(c.wait is WaitForEndOfFrame) && c.wakeStep <= step)
					Resume(c);
			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToList())
				if (c.wait is WaitForEndOfFrame && c.wakeStep <= step) Resume(c);
			inEndOfFrame = false;
			foreach (var d in pendingDestroys.ToList())
				if (d.Value <= time + 1e-6)
				{
					pendingDestroys.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndStep();
			inStep = false;
			if (pendingLevel >= 0) LoadLevel();
		}

		internal static void LoadLevel()
		{
			int n = pendingLevel;
			pendingLevel = -1;
			ClearScene();
			Application.loadedLevel = n;
			if (LevelBuilder != null) LevelBuilder(n);
		}

		static void ClearScene()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			objects.Clear();
			pendingAwakes.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, method, null);
		}

		internal static void Added(MonoBehaviour b)
		{
			if (inStep && b.gameObject.activeInHierarchy) RunAwake(b);
			else pendingAwakes.Add(b);
		}

		internal static void RunAwake(MonoBehaviour b)
		{
			pendingAwakes.Remove(b);
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		/// <summary>Calls a method of that name, private or inherited, with no parameter or with one.</summary>
		internal static void Call(MonoBehaviour b, string name, object value)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				// The script's exception leaves Step here and skips the rest of the step, whereas
				// Unity logs such an exception and goes on with the frame.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			// Only a destroyed owner ends a coroutine here, whereas Unity also stops a behaviour's
			// coroutines when its GameObject is deactivated.
			if (c.owner.destroyed || !coroutines.Contains(c)) { coroutines.Remove(c); return; }
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.wait = c.routine.Current;
			c.wakeStep = step + (inEndOfFrame || !(c.wait is WaitForEndOfFrame) ? 1 : 0);
			if (c.wait is WaitForSeconds) c.wakeTime = time + ((WaitForSeconds)c.wait).seconds;
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform) DestroyNow(child.gameObject);
				g.transform.Attach(null);
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Component)
				((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		internal static void Log(object message) { System.Console.Error.WriteLine(message); }
	}
}
