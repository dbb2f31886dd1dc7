// Stand-ins for the rest of the engine the scripts touch: Application (scene loading), Resources,
// PlayerPrefs (in memory), WWW (a real HTTP GET), physics colliders, audio (a device that keeps
// what it played, nothing is heard), text meshes, the camera and the activity indicator.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount => Engine.Scenes.Count;
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;

		/// <summary>Takes effect at the end of the tick.</summary>
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static void LoadLevel(string name) => Engine.RequestLoad(Engine.Scenes.FindIndex(s => s.name == name));
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered in Engine.Prefabs; it lives outside the scene.</summary>
		public static Object Load(string name)
		{
			if (!Engine.assets.TryGetValue(name, out GameObject asset) && Engine.Prefabs.TryGetValue(name, out var build))
			{
				Engine.buildingAsset = true;
				try { Engine.assets[name] = asset = build(); }
				finally { Engine.buildingAsset = false; }
			}
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteKey(string key) => ints.Remove(key);
		public static void DeleteAll() => ints.Clear();
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A real HTTP GET through HttpClient, so the standard proxy setting applies.</summary>
	public class WWW
	{
		readonly Task<string> request;
		public WWW(string url) { request = Get(url); }
		public bool isDone => request.IsCompleted;
		/// <summary>Null when nothing came back.</summary>
		public string text => request.IsCompleted ? request.Result : null;

		static async Task<string> Get(string url)
		{
			try
			{
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
				return await client.GetStringAsync(url);
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
			{
				Debug.Log("WWW " + url + ": " + e.Message);
				return null;
			}
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>World box: centre = position + center turned by the world z angle; half
		/// extents = size / 2, turned by the same angle (z is not used: the game is 2D). Two boxes
		/// overlap unless an edge direction of either one separates them.</summary>
		internal bool Overlaps(BoxCollider other)
		{
			Vector3[] mine = Axes, theirs = other.Axes;
			Vector3 gap = other.Center - Center;
			foreach (Vector3 axis in mine.Concat(theirs))
				if (Math.Abs(Dot(gap, axis)) >= Reach(mine, axis) + other.Reach(theirs, axis)) return false;
			return true;
		}

		Vector3 Center => transform.position + Transform.Rotate(center, transform.eulerAngles.z);

		/// <summary>The box's own x and y directions in the world.</summary>
		Vector3[] Axes => new[] { Transform.Rotate(new Vector3(1, 0, 0), transform.eulerAngles.z), Transform.Rotate(new Vector3(0, 1, 0), transform.eulerAngles.z) };

		/// <summary>How far the box, with its own directions, reaches from its centre along a world direction.</summary>
		float Reach(Vector3[] own, Vector3 axis) => size.x / 2 * Math.Abs(Dot(own[0], axis)) + size.y / 2 * Math.Abs(Dot(own[1], axis));

		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>The audio device: every clip played, in order.</summary>
		public static readonly List<AudioClip> Played = new List<AudioClip>();
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Played.Add(clip);
		}

		public void Stop() => isPlaying = false;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Played.Add(clip);
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera.</summary>
		public static Camera main => (Camera)Array.Find(Object.FindObjectsOfType(typeof(Camera)), c => ((Camera)c).enabled);

		/// <summary>The screen point plus the camera's x and y.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x + transform.position.x, p.y + transform.position.y, p.z);
	}

	public static class Handheld
	{
		/// <summary>Whether the activity indicator (spinner) is showing.</summary>
		public static bool ActivityIndicatorOn { get; private set; }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() => ActivityIndicatorOn = true;
		public static void StopActivityIndicator() => ActivityIndicatorOn = false;
	}
}
