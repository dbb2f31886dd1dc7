// Stand-in for Unity's Transform, kept 2D: world position = parent's world position + the
// local offset turned by the parent's world z angle; world z angle = parent's + local.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		float localAngle;
		Vector3 scale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Vector3 localEulerAngles { get => new Vector3(0, 0, Normalize(localAngle)); set => localAngle = value.z; }
		public Vector3 eulerAngles { get => new Vector3(0, 0, Normalize(WorldAngle)); set => localAngle = value.z - (parentT?.WorldAngle ?? 0); }

		float WorldAngle => localAngle + (parentT?.WorldAngle ?? 0);

		public Vector3 position
		{
			get => parentT == null ? localPos : parentT.position + Rotate(localPos, parentT.WorldAngle);
			set => localPos = parentT == null ? value : Rotate(value - parentT.position, -parentT.WorldAngle);
		}

		/// <summary>Setting it keeps the world position and angle.</summary>
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 world = position;
				float angle = WorldAngle;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = world;
				eulerAngles = new Vector3(0, 0, angle);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			parentT.children.Remove(this);
			parentT.children.Insert(Math.Min(index, parentT.children.Count), this);
		}

		/// <summary>A child by name, or a path of names ("a/b"); inactive children included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part && !c.destroyPending && !c.gameObject.destroyPending);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) => Find(path);

		internal static Vector3 Rotate(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		static float Normalize(float a)
		{
			a %= 360;
			return a < 0 ? a + 360 : a;
		}
	}
}
