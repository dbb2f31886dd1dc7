// Stand-in for Unity's object model: Object (fake null, Instantiate, Destroy), GameObject,
// Component, Behaviour and MonoBehaviour. The frame loop and messages live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		internal bool destroyPending;

		public virtual string name { get => objName; set => objName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		/// <summary>Marks an object (with its children) or a component; it is gone at the end of the tick.</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyPending) return;
			obj.destroyPending = true;
			Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.keepOnLoad = true;
		}

		/// <summary>Active objects' components (or active GameObjects) of that type, oldest first.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found = type == typeof(GameObject)
				? Engine.objects.Where(g => g.Alive && g.activeInHierarchy)
				: Engine.Live().Where(c => type.IsInstanceOfType(c));
			Object[] list = found.ToArray();
			Array result = Array.CreateInstance(type, list.Length);
			Array.Copy(list, result, list.Length);
			return (Object[])result;
		}

		/// <summary>Clones a GameObject tree at the same world position (given a component, returns
		/// the clone's component of that type), field by field, references inside the tree pointed
		/// at their clones.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copies = new List<(Component from, Component to)>();
			Engine.loading++;
			GameObject clone;
			try
			{
				clone = CloneTree(source, map, copies);
				foreach (var (from, to) in copies)
				{
					// Every instance field of each class down to Component is copied shallowly,
					// private and unserialized ones included and delegates left out, whereas
					// Unity's Instantiate carries over only serialized fields.
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
								f.SetValue(to, Remap(f.GetValue(from), map));
				}
				clone.transform.parentT = null;
				clone.name = source.name + "(Clone)";
				clone.transform.position = source.transform.position;
				clone.transform.eulerAngles = source.transform.eulerAngles;
			}
			finally { Engine.loading--; }
			Engine.AwakeTree(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> copies)
		{
			var go = new GameObject(source.name) { activeSelf = source.activeSelf, keepOnLoad = false };
			map[source] = go;
			map[source.transform] = go.transform;
			copies.Add((source.transform, go.transform));
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyPending) continue;
				var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				go.Attach(copy);
				map[c] = copy;
				copies.Add((c, copy));
			}
			foreach (Transform child in source.transform.children.ToList())
			{
				GameObject childClone = CloneTree(child.gameObject, map, copies);
				childClone.transform.parentT = go.transform;
				go.transform.children.Add(childClone.transform);
			}
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o when map.TryGetValue(o, out Object mapped): return mapped;
				case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
					Array arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case IList l when l.GetType().IsGenericType && typeof(Object).IsAssignableFrom(l.GetType().GetGenericArguments()[0]):
					var list = (IList)Activator.CreateInstance(l.GetType());
					foreach (object item in l) list.Add(Remap(item, map));
					return list;
				default: return value;
			}
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);

		internal override void DestroyNow()
		{
			if (destroyed) return;
			// OnDestroy is sent even to a component that never had Awake, while Unity sends it
			// only to objects that were once active.
			Engine.Send(this, "OnDestroy", null);
			Engine.StopCoroutines(this);
			owner.components.Remove(this);
			base.DestroyNow();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field, so changing it sends no OnEnable or OnDisable, as setting Unity's enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield now, then resumes in later ticks (see Engine).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.Step(co);
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class ScriptableObject : Object { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, keepOnLoad, isAsset;
		internal bool Alive => !destroyed && !destroyPending;

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get => activeSelf_; internal set => activeSelf_ = value; }
		public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			isAsset = Engine.buildingAsset;
			if (!isAsset) Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			if (value) Engine.AwakeTree(this);
			else Engine.coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (Engine.loading == 0 && !isAsset && activeInHierarchy) Engine.Awake(c);
			return c;
		}

		/// <summary>
		/// Components marked by Destroy are skipped at once, whereas Unity still returns them until
		/// the destruction happens at the end of the frame.
		/// </summary>
		public T GetComponent<T>() => components.Where(c => !c.destroyPending).OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.Where(c => !c.destroyPending).OfType<T>().ToArray();

		/// <summary>Calls the method of that name on every component (see Engine.Send).</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no component declares is silently ignored, while Unity's default
			// RequireReceiver option logs an error.
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName, value);
		}

		/// <summary>An active object by name, or by path from a root ("a/b").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/', 2);
			foreach (GameObject g in Engine.objects)
			{
				if (!g.Alive || !g.activeInHierarchy) continue;
				if (parts.Length == 1 && g.name == name) return g;
				if (parts.Length == 2 && g.transform.parent == null && g.name == parts[0])
				{
					Transform t = g.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
			foreach (Component c in components.Where(c => !(c is Transform)).ToList()) c.DestroyNow();
			transform.parent?.children.Remove(transform);
			Engine.objects.Remove(this);
			transform.destroyed = true;
			base.DestroyNow();
		}
	}
}
