/*
 * Drives the menu scenes through the Fresh harness and the Engine: each test starts with
 * Fresh.Start, then taps buttons, loads scenes and checks scene names, camera position, saved
 * DataHelper values, plugin flags and audio state. Engine.Run or Engine.Tick advances frames
 * wherever an effect needs time, such as a camera slide or a spinner. Static state such as
 * GameBase.Mode and TranslateHelper.language is set before a load so the loaded scene reads it.
 * Every test ends by asserting that Engine.Errors is empty.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

/// <summary>The menu scenes: Home, store, games list, settings, about, dialog, global objects.</summary>
public class MenuTests
{
	/// <summary>
	/// Tiles are named by scene number, so scene 4's tile is the object "4", the same name
	/// Fresh.Tap("4") uses.
	/// </summary>
	static Transform Tile(int scene) => GameObject.Find(scene.ToString()).transform;
	/// <summary>
	/// Reads the lock icon's own active flag, not whether it is visible through its parents.
	/// </summary>
	static bool Locked(int scene) => Tile(scene).Find("Thumb/GameItem/Btn/lock").gameObject.activeSelf;
	/// <summary>
	/// The background music source lives on GlobalObjects, so it outlives scene loads.
	/// </summary>
	static AudioSource Music => Fresh.Find<AudioSource>("GlobalObjects");
	static tk2dUIToggleButton Toggle(string name) => Fresh.Find<tk2dUIToggleButton>(name);

	/// <summary>Start, Train, Setting load their scenes in their modes; the camera slides; Android-only objects hidden.</summary>
	[Fact]
	public void HomeButtonsLoadScenesAndSlideTheCamera()
	{
		Fresh.Start("Home");
		Assert.Null(GameObject.Find("MoreGames"));
		Assert.Null(GameObject.Find("Leaderboard"));
		// Each button slides the camera to a fixed x: store 768, home 0, profile -768. After 1.5
		// seconds of frames the slide must be done, and the check holds to three decimals.
		foreach (var (btn, x) in new[] { ("btnStore", 768f), ("btnHome", 0f), ("btnProfile", -768f) })
		{
			Fresh.Tap(btn);
			Engine.Run(1.5f, Fresh.Frame);
			Assert.Equal(x, Camera.main.transform.position.x, 3);
		}
		// Easy is set first to show that Start switches to Normal whatever the mode was.
		GameBase.Mode = GameMode.Easy;
		Fresh.Tap("btnStart");
		Assert.Equal(("Games", GameMode.Normal), (Fresh.Scene, GameBase.Mode));
		Fresh.Load("Home");
		// The mode is Normal here, left by Start, and Train turns it into Easy.
		Fresh.Tap("btnTrain");
		Assert.Equal(("Games", GameMode.Easy), (Fresh.Scene, GameBase.Mode));
		Fresh.Load("Home");
		// A free mode survives Train, while Normal did not.
		GameBase.Mode = GameMode.FreeLow;
		Fresh.Tap("btnTrain");
		Assert.Equal(("Games", GameMode.FreeLow), (Fresh.Scene, GameBase.Mode));
		Fresh.Load("Home");
		Fresh.Tap("btnSetting");
		Assert.Equal("Setting", Fresh.Scene);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Each store button asks billing with the spinner; unpaid grants nothing, paid grants gems and removes ads; rating gives 20.</summary>
	[Fact]
	public void StoreAsksBillingAndGrantsOnlyPaidAnswers()
	{
		Fresh.Start("Home");
		var plugin = PluginsHelper.GetPlugin();
		Assert.NotNull(GameObject.Find("RemoveAdsBtn"));
		// Each click turns the spinner on at once, and one frame later the billing answer turns it
		// off.
		foreach (string b in new[] { "StoreItem_Buy1", "StoreItem_Buy2", "btnRemoveAds", "btnRestore" })
		{
			Fresh.Find<tk2dUIItem>(b).SimulateClick();
			Assert.True(Handheld.ActivityIndicatorOn);
			Engine.Tick(Fresh.Frame);
			Assert.False(Handheld.ActivityIndicatorOn);
		}
		// Only three of the four clicks are recorded as purchases.
		Assert.Equal(3, plugin.Purchases.Count);
		Assert.Equal((0, "0", false), (DataHelper.GetStone(), Fresh.Find<TextMesh>("Gems").text, DataHelper.GetAds()));
		// With paid answers, Buy1 gives 100 gems and sets the ads flag. Buy2 adds 300 more, for
		// 400.
		plugin.Paid = true;
		Fresh.Tap("StoreItem_Buy1");
		Assert.Equal((100, "100", true), (DataHelper.GetStone(), Fresh.Find<TextMesh>("Gems").text, DataHelper.GetAds()));
		Fresh.Tap("StoreItem_Buy2");
		Assert.Equal((400, "400"), (DataHelper.GetStone(), Fresh.Find<TextMesh>("Gems").text));
		// Rating adds 20 gems: 400 becomes 420.
		GameObject.Find("GlobalObjects").SendMessage("UserRated");
		Assert.Equal(420, DataHelper.GetStone());
		// The remove-ads button stays until Home is loaded again; only then is it hidden.
		Assert.NotNull(GameObject.Find("RemoveAdsBtn"));
		Fresh.Load("Home");
		Assert.Null(GameObject.Find("RemoveAdsBtn"));
		Assert.Equal("420", Fresh.Find<TextMesh>("Gems").text);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Five rows of tiles for scenes 2-10 and the more-games tile; a tap loads; the mode toggle; Exit.</summary>
	[Fact]
	public void GamesListShowsTilesAndSetsFreeModes()
	{
		string[] titles = { "Dino Run", "Hide and Seek", "Compare", "Bubble Order", "Equation", "Meat Grid", "Wall Escape", "Rock Paper Scissors", "Lightning" };
		Fresh.Start("Games");
		Assert.Equal(5, GameObject.Find("Content").transform.childCount);
		// Scenes 2 to 10 use titles[i - 2] and a two-digit sprite name, so scene 4 gives
		// "thumb_04" and "Compare". Scenes 6 and up start locked.
		for (int i = 2; i <= 10; i++)
		{
			Assert.Equal("thumb_" + i.ToString("00"), Tile(i).Find("Thumb").GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.Equal(titles[i - 2], Tile(i).Find("Thumb/GameItem/Btn/Txt").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(i >= 6, Locked(i));
		}
		Transform more = GameObject.Find("UIItemR").transform;
		Assert.Equal("thumb_moreGames", more.Find("Thumb").GetComponent<tk2dSprite>().CurrentSprite.name);
		// The more-games tile shows its thumbnail but keeps its button inactive.
		Assert.False(more.Find("Thumb/GameItem/Btn").gameObject.activeSelf);
		// The toggle is absent on this first load. It appears after Mode is set to Easy and the
		// scene is reloaded.
		Assert.Null(GameObject.Find("ModeToggle"));
		Fresh.Tap("4");
		Assert.Equal("Compare", Fresh.Scene);
		GameBase.Mode = GameMode.Easy;
		Fresh.Load("Games");
		Assert.False(Toggle("ModeToggle").IsOn);
		// Each tap steps the mode, first to FreeLow and then to FreeHigh.
		Fresh.Tap("ModeToggle");
		Assert.Equal(GameMode.FreeLow, GameBase.Mode);
		Fresh.Tap("ModeToggle");
		Assert.Equal(GameMode.FreeHigh, GameBase.Mode);
		Fresh.Tap("btnExit");
		Assert.Equal("Home", Fresh.Scene);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Toggles show saved values, save and apply changes; Clear progress through the dialog; Home, About.</summary>
	[Fact]
	public void SettingsShowSaveAndApplyTogglesAndClearProgress()
	{
		Fresh.Start();
		// These are saved before Home loads, and Home applies the saved notification flag to the
		// plugin, so the plugin's true becomes false.
		DataHelper.SetNotification(false);
		DataHelper.SetScore(4, 120);
		DataHelper.SetScore(10, 30);
		var plugin = PluginsHelper.GetPlugin();
		plugin.NotificationsOn = true;
		Fresh.Load("Home");
		Assert.False(plugin.NotificationsOn);
		Fresh.Load("Setting");
		// The toggles show the saved values: notifications off, and sound and music left on.
		Assert.Equal((false, true, true), (Toggle("Notification").IsOn, Toggle("SoundEffect").IsOn, Toggle("BGMusic").IsOn));
		Assert.True(Music.isPlaying);
		Fresh.Tap("BGMusic");
		Assert.Equal((false, false), (DataHelper.GetBgMusic(), Music.isPlaying));
		Fresh.Tap("BGMusic");
		Assert.Equal((true, true), (DataHelper.GetBgMusic(), Music.isPlaying));
		Fresh.Tap("SoundEffect");
		// With sound effects off, a clip sent through AudioHelper must never reach
		// AudioSource.Played.
		var clip = new AudioClip { name = "right" };
		AudioHelper.Play(clip);
		Assert.False(DataHelper.GetSoundEffect());
		Assert.DoesNotContain(clip, AudioSource.Played);
		Fresh.Tap("Notification");
		Assert.Equal((true, true), (DataHelper.GetNotification(), plugin.NotificationsOn));
		Fresh.Tap("Notification");
		Assert.Equal((false, false), (DataHelper.GetNotification(), plugin.NotificationsOn));
		// Clear only opens the dialog; the scores for scenes 4 and 10 are reset by OK.
		Fresh.Tap("btnClear");
		Assert.NotNull(GameObject.Find("Dialog(Clone)"));
		Fresh.Tap("OK");
		Assert.Equal((0, 0), (DataHelper.GetScore(4), DataHelper.GetScore(10)));
		Fresh.Tap("btnAbout");
		Assert.Equal("About", Fresh.Scene);
		Fresh.Load("Setting");
		Fresh.Tap("btnHome");
		Assert.Equal("Home", Fresh.Scene);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>About translates its texts at Start; Back loads Setting.</summary>
	[Fact]
	public void AboutTranslatesAndGoesBack()
	{
		Fresh.Start();
		// The language is set before loading because About translates its texts in Start. The
		// version text stays as it is.
		TranslateHelper.language = SystemLanguage.Chinese;
		Fresh.Load("About");
		Assert.Equal("设置", Fresh.Find<TextMesh>("Title").text);
		Assert.Equal("Version 1.0", Fresh.Find<TextMesh>("Version").text);
		Fresh.Tap("btnBack");
		Assert.Equal("Setting", Fresh.Scene);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The dialog fills six texts; Close sends nothing; OK sends the callback and closes.</summary>
	[Fact]
	public void DialogFillsTextsAndOnlyOkCallsBack()
	{
		Fresh.Start("Home");
		GameObject target = GameObject.Find("GlobalObjects");
		// The target is GlobalObjects with UserRated, so a callback shows up as 20 added gems.
		PopUpDialog.ShowDialog("T", "M", "M2", "M3", "Yes", "No", target, "UserRated");
		PopUpDialog d = PopUpDialog.Inst;
		Assert.Equal(new[] { "T", "M", "M2", "M3", "Yes", "No" }, new[] { d.Title.text, d.Message.text, d.MessageLine2.text, d.MessageLine3.text, d.Confirm.text, d.Cancel.text });
		// Close destroys the dialog without the callback, so the gem count stays 0.
		Fresh.Tap("Close");
		Assert.Null(GameObject.Find("Dialog(Clone)"));
		Assert.Equal(0, DataHelper.GetStone());
		PopUpDialog.ShowDialog("T", "M", "", "", "Yes", "No", target, "UserRated");
		Fresh.Tap("OK");
		Assert.Null(GameObject.Find("Dialog(Clone)"));
		Assert.Equal(20, DataHelper.GetStone());
		Assert.Empty(Engine.Errors);
	}

	/// <summary>GlobalObjects made with Home, kept across loads, one copy after coming back (the kept one, not started again); analytics started.</summary>
	[Fact]
	public void GlobalObjectsStayOneAcrossScenes()
	{
		Fresh.Start("Home");
		Assert.True(PluginsHelper.GetPlugin().AnalyticsStarted);
		GlobalHandler first = Fresh.Find<GlobalHandler>("GlobalObjects");
		Fresh.Load("Games");
		// This uses Unity's null check, which is false for a destroyed object, so it proves the
		// first copy survived the load.
		Assert.True(first != null);
		// Clearing the flag lets the test see whether a returning Home starts analytics again.
		PluginsHelper.GetPlugin().AnalyticsStarted = false;
		for (int i = 0; i < 2; i++)
		{
			// Home is loaded twice, with 0.2 seconds of frames each time, so any duplicate has
			// time to remove itself.
			Fresh.Load("Home");
			Engine.Run(0.2f, Fresh.Frame);
			Assert.Single(Object.FindObjectsOfType(typeof(GlobalHandler)));
		}
		Assert.True(first != null && GlobalHandler.Inst == first);
		Assert.False(PluginsHelper.GetPlugin().AnalyticsStarted);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The PlayMaker action loads the named scene on entering its state.</summary>
	[Fact]
	public void PlayMakerActionLoadsNamedScene()
	{
		Fresh.Start("Home");
		// OnEnter is called directly, with no FSM. The scene changes only after one tick.
		new ApplicationLoadLevel { name = new FsmString { Value = "Setting" } }.OnEnter();
		Engine.Tick(Fresh.Frame);
		Assert.Equal("Setting", Fresh.Scene);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Rules: four games free, five locked; an unlock is saved and shows in the games list.</summary>
	[Fact]
	public void LockRulesAndSavedUnlock()
	{
		Fresh.Start();
		// Lock indices run 0 to 8 and stand for scenes 2 to 10. Indices 4 and up are locked.
		for (int i = 0; i < 9; i++) Assert.Equal(i >= 4, DataHelper.CheckLock(i));
		// Index 5 is scene 7, so after a reload only tile 7 of tiles 6 to 8 shows unlocked.
		DataHelper.UnLock(5);
		Assert.False(DataHelper.CheckLock(5));
		Fresh.Load("Games");
		Assert.Equal((true, false, true), (Locked(6), Locked(7), Locked(8)));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Rules: the toggled settings survive a reload of Setting, and the music stays off.</summary>
	[Fact]
	public void SettingsSurviveReload()
	{
		Fresh.Start("Home");
		Fresh.Load("Setting");
		// Each toggle is tapped once. After the reload, the toggles and the saved data both read
		// all off, and the music stays stopped.
		foreach (string t in new[] { "Notification", "SoundEffect", "BGMusic" }) Fresh.Tap(t);
		Fresh.Load("Setting");
		Assert.Equal((false, false, false), (Toggle("Notification").IsOn, Toggle("SoundEffect").IsOn, Toggle("BGMusic").IsOn));
		Assert.Equal((false, false, false), (DataHelper.GetNotification(), DataHelper.GetSoundEffect(), DataHelper.GetBgMusic()));
		Assert.False(Music.isPlaying);
		// Turning music back on is saved too, and the reload plays it again.
		Fresh.Tap("BGMusic");
		Fresh.Load("Setting");
		Assert.True(Toggle("BGMusic").IsOn);
		Assert.True(Music.isPlaying);
		Assert.Empty(Engine.Errors);
	}
}
