// The host's part of the build: the scene list in build order, each scene's objects made in code
// with their fields set as the scene would set them (engine scenes are not written), and the two
// Resources prefabs. Art and sounds are blank placeholders: a sprite is only its name.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The position in this array is the build index that Application.LoadLevel and loadedLevel
	/// use, so Compare is scene 4 and its best score is saved under 4.
	/// </summary>
	public static readonly string[] Names = { "Home", "Games", "DinoRun", "HideAndSeek", "Compare", "BubbleOrder", "Equation", "MeatGrid", "WallEscape", "RockPaperScissors", "Lightning", "Setting", "About" };

	/// <summary>Registers the scenes and prefabs with the engine.</summary>
	public static void Register()
	{
		// Parallel to Names, entry for entry; scenes without a builder of their own get only the
		// shared game UI.
		Action[] builders = { Home, Games, GameUI, GameUI, Compare, GameUI, GameUI, MeatGrid, WallEscape, GameUI, Lightning, Setting, About };
		// Clearing first lets Register run again without adding every scene twice.
		Engine.Scenes.Clear();
		for (int i = 0; i < Names.Length; i++) Engine.Scenes.Add((Names[i], builders[i]));
		// Each prefab is a builder called whenever the engine is asked for that name, so every
		// load makes fresh objects.
		Engine.Prefabs["GlobalObjects"] = GlobalObjects;
		Engine.Prefabs["Dialog"] = Dialog;
	}

	// ---- helpers

	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent; with no
		// parent they are world positions.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		// A new GameObject starts active, so only the inactive case needs a call.
		if (!active) go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) where T : Component =>
		Make(name, parent, x, y, active).AddComponent<T>();

	static T Sprite<T>(string name, string sprite, Transform parent, bool active = true) where T : tk2dBaseSprite
	{
		T s = Add<T>(name, parent, 0, 0, active);
		// The sprite is set after the component exists; only its name is kept.
		s.SetSprite(sprite);
		return s;
	}

	static TextMesh Text(string name, Transform parent, string text = "")
	{
		TextMesh t = Add<TextMesh>(name, parent);
		t.text = text;
		return t;
	}

	/// <summary>A button: a click sends the method to the target, as tk2dUIItem does.</summary>
	static tk2dUIItem Button(string name, Component target, string method, Transform parent = null)
	{
		tk2dUIItem b = Add<tk2dUIItem>(name, parent);
		// The click goes to the target's GameObject by message, so the method must exist on a
		// component of that object, not only on the given component.
		b.sendMessageTarget = target.gameObject;
		b.SendMessageOnClickMethodName = method;
		return b;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static GameObject Camera()
	{
		GameObject cam = Make("tk2dCamera");
		cam.AddComponent<Camera>();
		// A rect 768 wide and 1024 tall centred on the origin, which is why side panels below sit
		// at x ±768 or further out.
		cam.AddComponent<tk2dCamera>().ScreenExtents = new Rect(-384, -512, 768, 1024);
		return cam;
	}

	/// <summary>A scrollable list with its inactive row prefab.</summary>
	static tk2dUILayout ScrollList(GameObject owner)
	{
		// The list fills its Content layout from the returned Row, which starts inactive so the
		// template itself never shows.
		owner.AddComponent<tk2dUIScrollableArea>().ContentLayoutContainer = Add<tk2dUILayout>("Content", owner.transform);
		return Add<tk2dUILayout>("Row", owner.transform, 0, 0, false);
	}

	// ---- prefabs

	public static GameObject GlobalObjects()
	{
		GameObject g = Make("GlobalObjects");
		// All four helpers share one GameObject, so code that keeps it loaded keeps them together.
		g.AddComponent<GlobalHandler>();
		AudioHelper audio = g.AddComponent<AudioHelper>();
		audio.defaultClip = Clip("bgMusic");
		// The AudioSource starts with the same clip AudioHelper holds as its default.
		g.AddComponent<AudioSource>().clip = audio.defaultClip;
		g.AddComponent<NetWorkHelper>();
		g.AddComponent<CrossSceneMessage>();
		return g;
	}

	public static GameObject Dialog()
	{
		PopUpDialog d = Add<PopUpDialog>("Dialog");
		d.Title = Text("Title", d.transform);
		d.Message = Text("Message", d.transform);
		d.MessageLine2 = Text("MessageLine2", d.transform);
		d.MessageLine3 = Text("MessageLine3", d.transform);
		d.Confirm = Text("Confirm", d.transform);
		d.Cancel = Text("Cancel", d.transform);
		// Both dialog buttons send their message to the dialog itself.
		Button("OK", d, "OKClicked", d.transform);
		Button("Close", d, "CloseDialog", d.transform);
		return d.gameObject;
	}

	// ---- menus

	static void Home()
	{
		// Home is scene 0, so building the global object here puts it in place at boot; no other
		// scene builds it.
		GlobalObjects();
		GameObject cam = Camera();
		// The handler sits on the camera object; each "btn" + name button sends name + "Clicked",
		// so btnStart calls StartClicked.
		HomeSwitcher home = cam.AddComponent<HomeSwitcher>();
		home.Logo = Sprite<tk2dSprite>("Logo", "title", null).gameObject;
		home.Logo.AddComponent<SpriteSwitcher>();
		home.AndroidDisableObjects = new[] { Make("MoreGames"), Make("Leaderboard") };
		foreach (string b in new[] { "Start", "Train", "Setting", "Store", "Home", "Profile", "Rate" })
			Button("btn" + b, home, b + "Clicked");
		// These five buttons share one handler method.
		foreach (string b in new[] { "StoreItem_Buy1", "StoreItem_Buy2", "btnRemoveAds", "btnRestore", "StoreItem_Rate" })
			Button(b, home, "StoreItemClicked", null);
		// Gems and the remove-ads button sit one screen width to the right, and the score list one
		// screen width to the left, at x 768 and -768.
		Add<TextMesh>("Gems", null, 768).gameObject.AddComponent<GemIndicator>();
		RemoveAdsBtn removeAds = Add<RemoveAdsBtn>("RemoveAdsBtn", null, 768);
		Button("Btn", removeAds, "RemoveAdsClicked", removeAds.transform);
		tk2dSpriteAnimator dino = Add<tk2dSpriteAnimator>("Dino");
		dino.gameObject.AddComponent<AnimationSound>().Sound = Clip("dinoStep");

		GameScoreList scores = Add<GameScoreList>("GameScoreList", null, -768);
		scores.prefabItem = ScrollList(scores.gameObject);
		// The row template is UIItem/ScoreFrame holding a thumbnail, a text and a clipped bar.
		Transform frame = Make("ScoreFrame", Make("UIItem", scores.prefabItem.transform).transform).transform;
		Sprite<tk2dSprite>("Thumb", "thumb_00", frame);
		Text("Txt", frame);
		Sprite<tk2dClippedSprite>("Clipped Sprite", "scoreBar", frame);
	}

	static void Games()
	{
		Camera();
		GamesList list = Add<GamesList>("GamesList");
		list.prefabItem = ScrollList(list.gameObject);
		foreach (string side in new[] { "L", "R" })
		{
			// Two tiles per row, at x -180 and 180, named UIItemL and UIItemR.
			Transform item = Add<tk2dUIItem>("UIItem" + side, list.prefabItem.transform, side == "L" ? -180 : 180).transform;
			// Builds Thumb/GameItem/Btn with Txt and lock under Btn, the exact path Program walks
			// for each tile.
			Transform btn = Make("Btn", Make("GameItem", Sprite<tk2dSprite>("Thumb", "thumb_00", item).transform).transform).transform;
			Add<tk2dTextMesh>("Txt", btn);
			Sprite<tk2dSprite>("lock", "lock", btn);
		}
		// The mode toggle that the games list reads.
		list.switchMode = Add<tk2dUIToggleButton>("ModeToggle");
		Button("btnExit", list, "Exit");
	}

	static void Setting()
	{
		Camera();
		Setting s = Add<Setting>("Setting");
		s.Notification = Add<tk2dUIToggleButton>("Notification", s.transform);
		s.SoundEffect = Add<tk2dUIToggleButton>("SoundEffect", s.transform);
		s.BGMusic = Add<tk2dUIToggleButton>("BGMusic", s.transform);
		// The label text is an English key that TranslateHelper.CheckTranslate can replace with
		// Chinese.
		Text("Label", s.transform, "Clear Progress");
		Button("btnClear", s, "ClearProgressClick");
		Button("btnHome", s, "HomeClicked");
		Button("btnAbout", s, "AboutClicked");
	}

	static void About()
	{
		Camera();
		About a = Add<About>("About");
		Text("Title", a.transform, "Setting");
		Text("Version", a.transform, "Version 1.0");
		Button("btnBack", a, "BackClicked");
	}

	// ---- the game UI every game scene shares

	static void GameUI()
	{
		Camera();
		ScoreBoard board = Add<ScoreBoard>("ScoreBoard");
		// The "Time" text is the clock Program prints after each answer.
		board.CountDownTxt = Text("Time", board.transform);
		board.ScoreTxt = Text("Score", board.transform);
		Make("Sprite2", board.ScoreTxt.transform, 200, 480);
		board.TimeRunOut = Clip("timeRunOut");
		// The star starts hidden.
		board.NewStar = Sprite<tk2dSprite>("Star", "star", board.transform, false);
		Add<ScreenFitter>("PauseBtn", board.transform).FitterSide = Fitter.Top;

		Prompter prompter = Add<Prompter>("Prompter");
		// The icon starts hidden; Program reads its sprite name after each answer to see right or
		// wrong.
		prompter.Icon = Sprite<tk2dSprite>("Icon", "icon_right", prompter.transform, false);
		// The icon is given a sprite collection named "UI".
		prompter.Icon.Collection = new tk2dSpriteCollectionData { name = "UI" };
		prompter.RightSound = Clip("right");
		prompter.WrongSound = Clip("wrong");
		prompter.ComboSound = Clip("combo");

		CountDownIndicator count = Add<CountDownIndicator>("CountDownIndicator");
		// The countdown digit sprite lives on an inactive Indicator.
		count.Indicator = Make("Indicator", count.transform, 0, 0, false);
		count.NumSprite = count.Indicator.AddComponent<tk2dSprite>();
		// Four clips in countdown order, 3, 2, 1 and go; Program prints the last one played each
		// second.
		count.Sounds = new[] { Clip("count3"), Clip("count2"), Clip("count1"), Clip("go") };

		// The info panel starts at x 500, off to the side of the 768-wide view.
		GameInfo info = Add<GameInfo>("GameInfo", null, 500);
		info.HighScoreText = Text("HighScore", info.transform);
		info.HighScoreText.gameObject.AddComponent<HighScoreIndicator>();
		info.InfoTexts = new TextMesh[4];
		for (int i = 0; i < 4; i++) info.InfoTexts[i] = Text("Info" + i, info.transform);
		info.Thumbnail = Sprite<tk2dSprite>("Thumb", "thumb_00", info.transform);
		info.TitleText = Add<tk2dTextMesh>("Title", info.transform);
		// The lock button's normal and pressed sprites.
		info.btnLock = Sprite<tk2dSprite>("btnGo", "gameInfoBtnGo", info.transform);
		info.btnLockPress = Sprite<tk2dSprite>("btnGoPressed", "gameInfoBtnGo_pressed", info.transform);
		// Each button sends its own suffix as the method, so btnGameStart calls GameStart, the tap
		// that begins the countdown.
		foreach (string b in new[] { "GameStart", "Exit", "ToStore", "Unlock" }) Button("btn" + b, info, b, info.transform);

		// The result panel waits at x -1000; Program prints its x once the result shows.
		GameScore score = Add<GameScore>("GameScore", null, -1000);
		score.ScoreTxt = Add<tk2dTextMesh>("Score", score.transform);
		score.BeatTxt = Add<tk2dTextMesh>("Beat", score.transform);
		score.TitleTxt = Add<tk2dTextMesh>("Title", score.transform);
		// Hidden at first; Program reports whether it was shown.
		score.NewRecoredSprite = Sprite<tk2dSprite>("NewRecord", "newRecord", score.transform, false);
		score.Sound = Clip("result");
		foreach (string b in new[] { "Restart", "Next", "Menu", "ShareF", "ShareT" }) Button("btn" + b, score, b, score.transform);

		Pauser pauser = Add<Pauser>("Pauser", null, -1000);
		// btnPause sits at the scene root, while Resume and Menu are children of the pauser.
		Button("btnPause", pauser, "Pause");
		foreach (string b in new[] { "Resume", "Menu" }) Button("btn" + b, pauser, b, pauser.transform);
	}

	// ---- the four playable games

	static void Compare()
	{
		// Builds the shared UI first, so ScoreBoard, Prompter and the other panels exist beside
		// the controller.
		GameUI();
		MathController math = Add<MathController>("MathController");
		Make("Dino", Make("BG", math.transform).transform);
		// Finds the BG made on the line before and hangs the Bulb under it next to the Dino.
		Make("Bulb", math.transform.Find("BG"));
		foreach (string side in new[] { "Left", "Right" })
		{
			// Left and right buttons at x -180 and 180, y 66, each holding a background sprite and
			// a Txt.
			Transform btn = Make(side + "Btn", math.transform, side == "Left" ? -180 : 180, 66).transform;
			Sprite<tk2dSprite>(side + "Btn", "compareBtn", btn);
			TextMesh t = Text("Txt", btn);
			// The two texts Program parses as the sides of the comparison.
			if (side == "Left") math.leftTxt = t; else math.rightTxt = t;
		}
		// btnGreater sends BtnGreater and so on, which is why Program taps "btn" plus the answer.
		foreach (string b in new[] { "Greater", "Smaller", "Equal" }) Button("btn" + b, math, "Btn" + b);
	}

	static void MeatGrid()
	{
		GameUI();
		MatrixController m = Add<MatrixController>("MatrixController");
		// An inactive tile template.
		m.Tile = Sprite<tk2dSprite>("Tile", "meat", m.transform, false).gameObject;
		tk2dSprite click = Sprite<tk2dSprite>("ClickTile", "meat", m.transform, false);
		// Fully transparent yet fitted with a 140 by 140 collider, so it can be clicked without
		// being seen.
		click.color = new Color(1, 1, 1, 0);
		click.gameObject.AddComponent<HideTile>();
		click.gameObject.AddComponent<BoxCollider>().size = new Vector3(140, 140, 1);
		m.ClickTile = click.gameObject;
		m.ResultContainer = Make("ResultContainer", m.transform);
		m.EquationContainer = Make("EquationContainer", m.transform);
		m.Matrixs4 = new GameObject[4];
		m.IsPlus3 = new GameObject[3];
		// Four matrices at x -540, -180, 180 and 540, 360 apart.
		for (int i = 0; i < 4; i++) m.Matrixs4[i] = Make("Matrix" + i, m.EquationContainer.transform, i * 360 - 540);
		for (int i = 0; i < 3; i++)
		{
			// Signs at x -360, 0 and 360, each halfway between two matrices, each holding both an
			// add and a minus sprite.
			m.IsPlus3[i] = Make("Sign" + i, m.EquationContainer.transform, i * 360 - 360);
			Sprite<tk2dSprite>("Add", "add", m.IsPlus3[i].transform);
			Sprite<tk2dSprite>("Minus", "minus", m.IsPlus3[i].transform);
		}
		// The done button sends SwitchToResult to the controller.
		Button("btnDone", m, "SwitchToResult");
	}

	static void WallEscape()
	{
		GameUI();
		WallController c = Add<WallController>("WallController");
		c.Bg = Sprite<tk2dTiledSprite>("Bg", "wallBg", c.transform);
		c.bgMusic = Clip("wallMusic");
		c.wall = Add<Wall>("Wall", c.transform);
		foreach (string side in new[] { "Left", "Right" })
		{
			// Each half reaches 700 to its own side of its position, so the two meet at x 0.
			GameObject half = Make("Wall" + side, c.wall.transform, side == "Left" ? -700 : 700);
			// A box of width 700 centred 350 out from the half covers local x 0 to -700 for the
			// left half and 0 to 700 for the right, so each box starts at its half's own position.
			half.AddComponent<BoxCollider>().center = new Vector3(side == "Left" ? -350 : 350, 0, 0);
			half.GetComponent<BoxCollider>().size = new Vector3(700, 200, 1);
			if (side == "Left") c.wall.LeftWall = half; else c.wall.RightWall = half;
		}
		// The player is a sprite carrying the player script and a 100 by 100 collider.
		c.player = Sprite<tk2dSprite>("Player", "homeBulb", c.transform);
		c.player.gameObject.AddComponent<WallPlayer>();
		c.player.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
	}

	static void Lightning()
	{
		GameUI();
		GThorController t = Add<GThorController>("GThorController");
		// An inactive mirror with a 60 by 60 collider.
		GameObject mirror = Make("Reflector", t.transform, 0, 0, false);
		mirror.AddComponent<GMirror>();
		mirror.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		t.Reflector = mirror;
		// The emitter starts inactive with its own 60 by 60 collider.
		t.emitter = Add<GThorPlayer>("Player", t.transform, 0, 0, false);
		t.emitter.gameObject.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		tk2dSprite body = Sprite<tk2dSprite>("Sprite", "caveman", t.emitter.transform);
		body.gameObject.AddComponent<tk2dSpriteAnimator>();
		Sprite<tk2dSprite>("Sprite7", "caveman_glow", body.transform);
		// The Tap button is a child of the emitter and sends CavemanAttack to it.
		Button("Tap", t.emitter, "CavemanAttack", t.emitter.transform);
		// The lightning starts inactive and carries its animator, sprite, collider and script on
		// one object.
		t.lightning = Add<tk2dSpriteAnimator>("Lightning", t.transform, 0, 0, false);
		t.lightning.gameObject.AddComponent<tk2dSprite>().SetSprite("lightning");
		t.lightning.gameObject.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
		t.lightning.gameObject.AddComponent<GLightning>();
		// The frame and matrix line are sliced sprites; the inner line is tiled and starts hidden.
		t.MatrixLine = Sprite<tk2dSlicedSprite>("MatrixLine", "line", t.transform);
		t.InnerLine = Sprite<tk2dTiledSprite>("InnerLine", "line", t.transform, false);
		t.Frame = Sprite<tk2dSlicedSprite>("Frame", "frame", t.transform);
		// The day and night backgrounds are empty objects under the controller.
		t.BGDay = Make("BGDay", t.transform);
		t.BGNight = Make("BGNight", t.transform);
	}
}
