// Stand-in for the Unity player loop. Engine is the host's driver (not Unity's API): the host
// registers the build's scenes and prefabs, then calls Tick(dt). A tick sets Time.deltaTime, runs
// pending Starts, Updates, coroutines, trigger checks, then a pending scene load and destructions.
// Messages (Awake, Start, Update, OnDestroy, OnLevelWasLoaded, OnTriggerEnter, SendMessage) are
// found by reflection, public or private, the most derived method of a name winning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double resumeAt;
		internal int yieldedAt;
		internal bool done;
	}

	public static class Engine
	{
		/// <summary>The build's scenes in build order: name and the builder that makes its objects.</summary>
		public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
		/// <summary>Resources prefabs by name, built once on first Load.</summary>
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		/// <summary>Exceptions thrown by messages and coroutines: logged, and the loop goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		static readonly Queue<(string obj, string method, string arg)> nativeMessages = new Queue<(string, string, string)>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int loading, pendingLevel = -1, ticks;
		internal static bool buildingAsset;

		/// <summary>A native plug-in's answer: sent at the start of the next tick to the named object.</summary>
		public static void UnitySendMessage(string objectName, string method, string message) => nativeMessages.Enqueue((objectName, method, message));

		public static void Tick(float dt)
		{
			ticks++;
			Time.deltaTime = dt;
			Time.time += dt;
			while (nativeMessages.Count > 0)
			{
				var (obj, method, arg) = nativeMessages.Dequeue();
				GameObject.Find(obj)?.SendMessage(method, arg);
			}
			foreach (Component c in Live().Where(c => c.awoken && !c.started).ToList())
				if (Runs(c)) { c.started = true; Send(c, "Start", null); }
			foreach (Component c in Live().Where(c => c.started).ToList())
				if (Runs(c)) Send(c, "Update", null);
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (!Runs(co.owner)) { coroutines.Remove(co); continue; }
				bool ready = co.wait switch
				{
					WaitForSeconds _ => Time.time + 1e-4 >= co.resumeAt,
					WWW www => www.isDone,
					_ => ticks > co.yieldedAt,
				};
				if (ready) Step(co);
				if (co.done) coroutines.Remove(co);
			}
			CheckTriggers();
			if (pendingLevel >= 0) Load();
			foreach (Object o in destroyQueue.ToList()) o.DestroyNow();
			destroyQueue.Clear();
		}

		/// <summary>Ticks until the condition holds (network answers arrive in real time), at most the given real seconds.</summary>
		public static bool TickUntil(Func<bool> condition, float dt = 0.1f, double seconds = 10)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.UtcNow > end) return false;
				Tick(dt);
				if (coroutines.Any(c => c.wait is WWW w && !w.isDone)) System.Threading.Thread.Sleep(5);
			}
			return true;
		}

		/// <summary>Ticks for the given game time.</summary>
		public static void Run(float seconds, float dt = 0.05f)
		{
			for (int i = 0, n = (int)Math.Round(seconds / dt); i < n; i++) Tick(dt);
		}

		/// <summary>A fresh start: every object gone, no coroutines, queues or time; scenes stay registered.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) g.DestroyNow();
			objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); assets.Clear(); nativeMessages.Clear(); touching.Clear(); Errors.Clear();
			pendingLevel = -1; loading = 0; Time.time = 0; Application.loadedLevel = 0;
		}

		internal static IEnumerable<Component> Live() =>
			objects.Where(g => g.Alive && g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyPending);

		static bool Runs(Component c) =>
			c.gameObject.Alive && !c.destroyPending && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled);

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Send(c, "Awake", null);
		}

		/// <summary>Awake for every active component of the tree that has not had it (not while a
		/// scene or clone is being built, nor for prefab assets).</summary>
		internal static void AwakeTree(GameObject root)
		{
			if (loading > 0 || root.isAsset || !root.activeInHierarchy) return;
			foreach (Component c in root.components.ToList()) Awake(c);
			foreach (Transform child in root.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls the named method if the component's class (or a base class) declares one.
		/// A method without parameters is called without the argument.</summary>
		internal static void Send(Component c, string name, object arg)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}

		static object Convert(object arg, Type type) =>
			arg == null || type.IsInstanceOfType(arg) || !(arg is IConvertible) ? arg : System.Convert.ChangeType(arg, type);

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		static void Log(Exception e)
		{
			Errors.Add(e);
			Debug.Log(e);
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
				co.wait = co.routine.Current;
				co.yieldedAt = ticks;
				if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			}
			catch (Exception e)
			{
				co.done = true;
				Log(e);
			}
		}

		internal static void StopCoroutines(Component owner) => coroutines.RemoveAll(co => ReferenceEquals(co.owner, owner));

		static void Load()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject g in objects.ToList())
				if (g.transform.parent == null && !g.keepOnLoad && !g.destroyed) g.DestroyNow();
			coroutines.RemoveAll(co => co.owner.gameObject.destroyed);
			Application.loadedLevel = level;
			loading++;
			try { Scenes[level].build(); }
			finally { loading--; }
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) AwakeTree(g);
			foreach (Component c in Live().ToList()) Send(c, "OnLevelWasLoaded", level);
		}

		internal static void RequestLoad(int level)
		{
			if (level < 0 || level >= Scenes.Count) throw new ArgumentException("No scene " + level + " in the build");
			pendingLevel = level;
		}

		/// <summary>Each pair of active box colliders whose world boxes start to overlap gets OnTriggerEnter.</summary>
		static void CheckTriggers()
		{
			List<BoxCollider> boxes = Live().OfType<BoxCollider>().Where(b => b.enabled).ToList();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			var enter = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
					{
						now.Add((boxes[i], boxes[j]));
						if (!touching.Contains((boxes[i], boxes[j]))) enter.Add((boxes[i], boxes[j]));
					}
			touching = now;
			foreach (var (a, b) in enter)
			{
				if (Runs(a) && Runs(b)) a.gameObject.SendMessage("OnTriggerEnter", b);
				if (Runs(a) && Runs(b)) b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}
	}
}
