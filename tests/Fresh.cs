using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh state (no objects, saved values or plug-in records,
/// statics as at launch) with the example's scenes registered, and taps as a player would.</summary>
public static class Fresh
{
	public const float Frame = 0.05f;

	public static void Start(string scene = null)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		AudioSource.Played.Clear();
		PluginsHelper.Reset();
		GameBase.Mode = GameMode.Normal;
		TranslateHelper.language = SystemLanguage.English;
		Set(typeof(NetWorkHelper), "gameList", null);
		Set(typeof(AdsController), "disabled", false);
		Set(typeof(CrossSceneMessage), "objStr", null);
		Set(typeof(CrossSceneMessage), "msgStr", null);
		// Nothing listens there: no score server unless the test starts one.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
		Scenes.Register();
		if (scene != null) Load(scene);
	}

	/// <summary>Loads a scene and ticks until its Starts have run.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Tick(Frame);
		Engine.Tick(Frame);
	}

	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static void Tap(string name)
	{
		Find<tk2dUIItem>(name).SimulateClick();
		Engine.Tick(Frame);
	}

	public static string Scene => Scenes.Names[Application.loadedLevel];

	static void Set(Type type, string field, object value) =>
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
}
