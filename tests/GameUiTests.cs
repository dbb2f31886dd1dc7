/*
 * Each test drives the example's scenes through Fresh: it resets all state, loads a scene, taps UI
 * items and advances the engine clock, then checks sprites, texts, positions, played clips,
 * plug-in records and saved values. The online-score tests start a local score server and make it
 * HttpClient's default proxy, so requests to the score host reach it; otherwise Fresh leaves a
 * proxy where nothing listens. Every game scenario ends by checking that Engine.Errors stayed
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;
using static Fresh;

/// <summary>Game UI, audio, ads, online scores, language, helpers.</summary>
public class GameUiTests
{
	/// <summary>
	/// The plug-in records shares, events, interstitial counts and banner state, so the tests read
	/// social and ad effects from it.
	/// </summary>
	static PlayMakerSocialFeatures.SocialPlugin P => PluginsHelper.GetPlugin();
	/// <summary>
	/// Names of the clips recorded as played, in order; Fresh.Start clears the record.
	/// </summary>
	static string[] Played() => AudioSource.Played.Select(c => c.name).ToArray();
	static string Sprite(string name) => Find<tk2dSprite>(name).CurrentSprite.name;
	/// <summary>
	/// The request goes through HttpClient.DefaultProxy, so the score host only answers once Server
	/// has made the local app the proxy.
	/// </summary>
	static string List() => new HttpClient().GetStringAsync("http://scoreserver.example/brains/?format=json").Result;

	/// <summary>
	/// Port 0 lets the server take a free port, read back from app.Urls. A non-null seed such as
	/// "4/200" is sent as one GET and awaited before returning; the tests then expect game 4's
	/// online score to read 200. The caller owns the app and disposes it.
	/// </summary>
	static WebApplication Server(string seed)
	{
		WebApplication app = ScoreServerApp.Start(0);
		HttpClient.DefaultProxy = new WebProxy(app.Urls.First());
		if (seed != null) new HttpClient().GetStringAsync("http://scoreserver.example/brains/" + seed).Wait();
		return app;
	}

	static void Go()
	{
		// 3.1 s runs past the three one-second countdown steps, so the game is running on return.
		Tap("btnGameStart");
		Engine.Run(3.1f);
	}

	/// <summary>
	/// Resolves the i-th row of the profile score list, then a part under its score frame, e.g.
	/// "Thumb" or "Txt".
	/// </summary>
	static T Row<T>(int i, string part) => GameObject.Find("GameScoreList/Content").transform.GetChild(i).Find("UIItem/ScoreFrame/" + part).GetComponent<T>();

	[Fact]
	public void GameInfoShowsTheGameStartsOrUnlocksIt()
	{
		Start("Compare");
		GameInfo info = Find<GameInfo>("GameInfo");
		Assert.Equal(("thumb_04", "Compare"), (info.Thumbnail.CurrentSprite.name, info.TitleText.text));
		Assert.Equal(new[] { "Rule: Compare the values, touch the", "bigger one or equal sign.", "Benefits: Computing, fast compare,", "basic math" }, info.InfoTexts.Select(t => t.text));
		Tap("btnGameStart");
		Assert.Equal("countD_3", CountDownIndicator.Inst.NumSprite.CurrentSprite.name);
		Engine.Run(1);
		// One second after Go the info panel has moved off screen, to x -1000.
		Assert.Equal(-1000, info.transform.position.x);

		// Equation starts locked: its Go button shows the share icon, and sharing (type 0) then OK
		// unlocks game 4 and logs one event.
		Start("Equation");
		Assert.Equal(("icon_fb", "icon_fb"), (Sprite("btnGo"), Sprite("btnGoPressed")));
		Tap("btnGameStart");
		Tap("OK");
		Assert.Equal((0, false, "gameInfoBtnGo", ("SocialShare", "UnLock")), (P.Shares.Single().Type, DataHelper.CheckLock(4), Sprite("btnGo"), P.Events.Single()));

		// 60 stones, less the unlock price, leaves 10, and game 7 is no longer locked.
		DataHelper.SetStone(60);
		Load("RockPaperScissors");
		Tap("btnUnlock");
		Assert.Equal((10, false), (DataHelper.GetStone(), DataHelper.CheckLock(7)));
		Tap("btnToStore");
		// After 1.1 s the store button has loaded Home with the camera at x 768.
		Engine.Run(1.1f);
		Assert.Equal(("Home", 768f), (Scene, Camera.main.transform.position.x));
		Load("DinoRun");
		Tap("btnExit");
		Assert.Equal("Games", Scene);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CountdownShows321WithSoundsThenStarts()
	{
		Start("Home");
		Load("Compare");
		AudioSource.Played.Clear();
		Tap("btnGameStart");
		var shown = new List<string>();
		// Each pass records the countdown digit, checks the game clock is still blank and moves on
		// one second.
		for (int i = 0; i < 3; i++)
		{
			shown.Add(CountDownIndicator.Inst.NumSprite.CurrentSprite.name);
			Assert.Equal("", ScoreBoard.Inst.CountDownTxt.text);
			Engine.Run(1);
		}
		// One more frame lets the game begin after "go": it runs, and the clock reads 59.
		Engine.Tick(Frame);
		Assert.Equal(new[] { "countD_3", "countD_2", "countD_1" }, shown);
		Assert.Equal(new[] { "count3", "count2", "count1", "go" }, Played());
		Assert.Equal((GameStatus.Running, "59"), (GameBase.GetInst<MathController>().Status, ScoreBoard.Inst.CountDownTxt.text));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScoreBoardCountsTrialsAndSecondsWarnsAt9EndsAt0()
	{
		Start("Compare");
		Go();
		ScoreBoard board = ScoreBoard.Inst;
		TextMesh clock = board.CountDownTxt;
		MathController math = GameBase.GetInst<MathController>();
		// A new score shows NewStar briefly: visible at 0.35 s, hidden by 0.65 s.
		board.SetScore(40);
		Engine.Run(0.35f);
		Assert.Equal(("40", true), (board.ScoreTxt.text, board.NewStar.gameObject.activeSelf));
		Engine.Run(0.3f);
		Assert.False(board.NewStar.gameObject.activeSelf);
		// In by-trial mode with 2 trials the first ReduceTrail leaves the clock at "1", Reset has
		// zeroed the score text, and the second ends the game.
		board.CountDown = 2;
		board.Reset(CountDownType.ByTrial);
		board.ReduceTrail();
		Engine.Run(1);
		Assert.Equal(("1", "0", GameStatus.Running), (clock.text, board.ScoreTxt.text, math.Status));
		board.ReduceTrail();
		Assert.Equal(GameStatus.GameOver, math.Status);

		Tap("btnRestart");
		Assert.Equal("59", clock.text);
		// The clock's green channel reaches 0 at "8", with the timeRunOut clip; one frame later it
		// is scaled above 1.
		Engine.TickUntil(() => clock.color.g == 0, Frame);
		Assert.Equal(("8", "timeRunOut"), (clock.text, Played().Last()));
		Engine.Tick(Frame);
		Assert.True(clock.transform.localScale.x > 1);
		Engine.TickUntil(() => math.Status == GameStatus.GameOver, Frame);
		Engine.Run(1);
		// At 0 the result panel sits at x 0; restarting puts back scale 1 and white.
		Assert.Equal(("0", 0f), (clock.text, GameScore.Inst.transform.position.x));
		Tap("btnRestart");
		Engine.Tick(Frame);
		Assert.Equal((1f, Color.white), (clock.transform.localScale.x, clock.color));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseStopsTheClockResumeGoesOnNotAfterGameOver()
	{
		Start("Compare");
		Go();
		MathController math = GameBase.GetInst<MathController>();
		Transform pauser = Pauser.Inst.transform;
		Tap("btnPause");
		// The clock text taken just after pausing must not change over the next second; one
		// interstitial is shown.
		string clock = ScoreBoard.Inst.CountDownTxt.text;
		Engine.Run(1);
		Assert.Equal((GameStatus.Pause, clock, 0f, 1), (math.Status, ScoreBoard.Inst.CountDownTxt.text, pauser.position.x, P.Interstitials));
		Tap("btnResume");
		Engine.Run(1);
		Assert.Equal((GameStatus.Running, -1000f), (math.Status, pauser.position.x));
		Assert.NotEqual(clock, ScoreBoard.Inst.CountDownTxt.text);
		// After the 60 s clock has run out, pausing neither moves the pauser on screen nor shows
		// another ad.
		Engine.Run(60);
		int ads = P.Interstitials;
		Tap("btnPause");
		Engine.Run(1);
		Assert.Equal((GameStatus.GameOver, -1000f, ads), (math.Status, pauser.position.x, P.Interstitials));
		Tap("Pauser/btnMenu");
		Assert.Equal("Games", Scene);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public async Task ResultSavesUploadsAndSharesRecordsInScoredModeOnly()
	{
		Start();
		// await using disposes the server when the test leaves, even on a failed assertion.
		await using WebApplication app = Server("4/200");
		Load("Home");
		Engine.TickUntil(() => NetWorkHelper.GetScore("4") == 200);
		// Start, then the button named "4" opens that game before its countdown.
		Tap("btnStart");
		Engine.Tick(Frame);
		Tap("4");
		Engine.Tick(Frame);
		Go();
		ScoreBoard.Inst.SetScore(300);
		// 62 s runs out the 60 s clock and leaves time for the result panel.
		Engine.Run(62);
		GameScore result = GameScore.Inst;
		Assert.Equal((0f, "300", "Compare", "You beat 55% players", true, 300), (result.transform.position.x, result.ScoreTxt.text, result.TitleTxt.text, result.BeatTxt.text, result.NewRecoredSprite.gameObject.activeSelf, DataHelper.GetScore(4)));
		// The upload is checked by polling the server's list until game 4's entry reads 300.
		Assert.True(Engine.TickUntil(() => List().Contains("{\"gameName\":\"4\",\"score\":300}")));
		Tap("btnShareF");
		Tap("btnShareT");
		string text = "I've got 300 in Compare of Brain Gym Exercises, beat 55% players.";
		// Both share buttons send the same text, as types 0 and 1.
		Assert.Equal(new[] { (0, text), (1, text) }, P.Shares.Select(s => (s.Type, s.Text)));

		// In Easy mode the restart skips the countdown indicator, the result hides the beat text
		// and record mark, and the saved best stays 300.
		GameBase.Mode = GameMode.Easy;
		Tap("btnRestart");
		Assert.Equal(("59", false), (ScoreBoard.Inst.CountDownTxt.text, CountDownIndicator.Inst.Indicator.activeSelf));
		ScoreBoard.Inst.SetScore(400);
		Engine.Run(61);
		Assert.Equal(("400", false, false, 300), (result.ScoreTxt.text, result.BeatTxt.gameObject.activeSelf, result.NewRecoredSprite.gameObject.activeSelf, DataHelper.GetScore(4)));
		Tap("btnNext");
		// Next loads another game scene, within level indexes 2 to 10.
		Assert.InRange(Application.loadedLevel, 2, 10);
		Tap("GameScore/btnMenu");
		Assert.Equal("Games", Scene);
		Assert.Empty(Engine.Errors);
		await app.StopAsync();
	}

	[Fact]
	public async Task ProfileRowsShowBestAndBeatRefreshedWhenServerScoresArrive()
	{
		Start();
		await using WebApplication app = Server("4/500");
		// A local best of 300 beside an online 500 shows as "Beat:70%" with a clip width of 0.7; a
		// row with nothing saved shows 0 and 0.
		DataHelper.SetScore(4, 300);
		Load("Home");
		Assert.True(Engine.TickUntil(() => NetWorkHelper.GetScore("4") == 500));
		// Nine rows, the last with thumb_10.
		Assert.Equal(9, GameObject.Find("GameScoreList/Content").transform.childCount);
		Assert.Equal("thumb_10", Row<tk2dSprite>(8, "Thumb").CurrentSprite.name);
		Assert.Equal(("Best:300  Beat:70%", 0.7f), (Row<TextMesh>(2, "Txt").text, Row<tk2dClippedSprite>(2, "Clipped Sprite").ClipRect.width));
		Assert.Equal(("Best:0  Beat:0%", 0f), (Row<TextMesh>(0, "Txt").text, Row<tk2dClippedSprite>(0, "Clipped Sprite").ClipRect.width));
		Assert.Empty(Engine.Errors);
		await app.StopAsync();
	}

	[Fact]
	public async Task OnlineScoresUploadDownloadOrAreMinusOne()
	{
		Start("Home");
		// Gives the download a chance to run through the dead proxy, so the score stays -1.
		Engine.TickUntil(() => false, Frame, 1);
		Assert.Equal(-1, NetWorkHelper.GetScore("4"));
		await using WebApplication app = Server(null);
		Find<NetWorkHelper>("GlobalObjects").StartCoroutine(NetWorkHelper.SetScore("4", 500));
		Assert.True(Engine.TickUntil(() => List().Contains("500")));
		// Start restores the dead proxy, so the running server is made the proxy again before Home
		// downloads.
		Start();
		HttpClient.DefaultProxy = new WebProxy(app.Urls.First());
		Load("Home");
		Assert.True(Engine.TickUntil(() => NetWorkHelper.GetScore("4") == 500));
		// A game with no uploaded score still reads -1.
		Assert.Equal(-1, NetWorkHelper.GetScore("3"));
		Assert.Empty(Engine.Errors);
		await app.StopAsync();
	}

	[Fact]
	public void AudioPlaysMusicAndEffectsSpawnsGlobalObjectsAndResets()
	{
		Start("Compare");
		var fx = new AudioClip { name = "fx" };
		// The first Play in a fresh scene spawns GlobalObjects(Clone); only bgMusic is recorded.
		AudioHelper.Play(fx);
		Engine.Tick(Frame);
		Assert.NotNull(GameObject.Find("GlobalObjects(Clone)"));
		Assert.Equal(new[] { "bgMusic" }, Played());
		Start("Home");
		AudioSource music = Find<AudioSource>("GlobalObjects");
		Find<tk2dSpriteAnimator>("Dino").AnimationEventTriggered(null, null, 0);
		AudioHelper.Play(fx);
		// After SetClip(false, false) the second Play of fx records nothing, while the music keeps
		// playing.
		AudioHelper.SetClip(false, false);
		AudioHelper.Play(fx);
		Assert.True(music.isPlaying);
		Assert.Equal(new[] { "bgMusic", "dinoStep", "fx" }, Played());
		// Game 6 is unlocked so WallEscape can start; it swaps the music to wallMusic and the menu
		// puts bgMusic back.
		DataHelper.UnLock(6);
		Load("WallEscape");
		Go();
		Assert.Equal("wallMusic", music.clip.name);
		Tap("Pauser/btnMenu");
		Assert.Equal("bgMusic", music.clip.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AdsShowBannerAndInterstitialUntilRemoved()
	{
		Start();
		DataHelper.UnLock(6);
		Load("WallEscape");
		Go();
		// WallEscape shows its banner at the top, Compare at the bottom.
		Assert.Equal((true, true), (P.BannerShown, P.BannerTop));
		Load("Compare");
		Go();
		Assert.Equal((true, false), (P.BannerShown, P.BannerTop));
		Tap("btnPause");
		// DisableAds saves the flag and hides the banner; it stays hidden after resume and
		// restart, and interstitials stay at 1.
		AdsController.DisableAds();
		Assert.Equal((true, false), (DataHelper.GetAds(), P.BannerShown));
		Tap("btnResume");
		Tap("btnPause");
		Tap("btnRestart");
		Assert.Equal((false, 1), (P.BannerShown, P.Interstitials));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChineseTurnsTextsSpritesAndShares()
	{
		Start("Home");
		Assert.Equal("title", Sprite("Logo"));
		Start();
		TranslateHelper.language = SystemLanguage.Chinese;
		Load("Home");
		// In Chinese the logo, labels and share icon swap, and the three shares are typed 5, 5, 6.
		Assert.Equal("title_zh", Sprite("Logo"));
		Load("Setting");
		Assert.Equal("清除进度", Find<TextMesh>("Label").text);
		Load("Equation");
		Assert.Equal("icon_weichat", Sprite("btnGoPressed"));
		Tap("btnGameStart");
		Tap("OK");
		Load("Compare");
		Go();
		Engine.Run(62);
		Tap("btnShareF");
		Tap("btnShareT");
		Assert.Equal("您击败了0%的玩家", GameScore.Inst.BeatTxt.text);
		Assert.Equal(new[] { 5, 5, 6 }, P.Shares.Select(s => s.Type));
		Assert.StartsWith("我在玩《右脑训练课》", P.Shares[0].Text);
		Assert.Equal("我在右脑训练课----比大小获得了0分，打败了0%的对手。", P.Shares[2].Text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScreenFitterPinsToEachEdgePlusOffset()
	{
		Start("DinoRun");
		// PauseBtn at y 512 marks the top edge. Each fitter keeps its other coordinates and sets
		// edge + offset on one axis: top 512-10 = 502, right 384-10 = 374, bottom -512-10 = -522,
		// left -384-10 = -394.
		Assert.Equal(512, GameObject.Find("PauseBtn").transform.position.y);
		Transform[] f = new[] { Fitter.Top, Fitter.Right, Fitter.Bottom, Fitter.Left }.Select(side =>
		{
			var c = new GameObject("f").AddComponent<ScreenFitter>();
			c.transform.position = new Vector3(5, 7, 3);
			(c.FitterSide, c.Offset) = (side, -10);
			return c.transform;
		}).ToArray();
		Engine.Tick(Frame);
		Assert.Equal(new[] { new Vector3(5, 502, 3), new Vector3(374, 7, 3), new Vector3(5, -522, 3), new Vector3(-394, 7, 3) }, f.Select(t => t.position));
	}

	[Fact]
	public void IndicatorsShowGemsBestScoreAndCalcText()
	{
		Start();
		// Saved gems and game 7's best of 12 show on Home and MeatGrid.
		DataHelper.SetStone(70);
		DataHelper.SetScore(7, 12);
		Load("Home");
		Assert.Equal("70", Find<TextMesh>("Gems").text);
		Load("MeatGrid");
		Assert.Equal("12", Find<TextMesh>("HighScore").text);
		var e = new GameObject("e").AddComponent<CalcElement>();
		e.Text = new GameObject("t").AddComponent<TextMesh>();
		e.UnknownFactor = new GameObject("u").AddComponent<tk2dSprite>();
		(string, bool, bool) Shown(string text)
		{
			e.SetText(text);
			return (e.Text.text, e.Text.gameObject.activeSelf, e.UnknownFactor.gameObject.activeSelf);
		}
		Assert.Equal(("5", true, false), Shown("5"));
		Assert.Equal(("5", false, true), Shown(null));
	}

	[Fact]
	public void HelpersHashConvertAddDistinctAndTurn()
	{
		Start();
		// MD5 comes out as uppercase hex; Chr maps 200 to "?" and throws for 300.
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", "abc".getMD5());
		Assert.Equal((65, "A", "?"), (StringHelper.Asc('A'), StringHelper.Chr(65), StringHelper.Chr(200)));
		Assert.Throws<Exception>(() => StringHelper.Chr(300));
		var l = new List<int>();
		// Five distinct values from 3..7 can only be all of them, so the sorted list is known.
		MathHelper.AddRandom(l, 3, 8, 5);
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, l.OrderBy(x => x));
		Func<Direction, int, Direction> turn = DirectionHelper.GetRotatedDirection;
		// Up turned -90 is Left, Left turned 90 is Up, and Right turned 450 (360 + 90) is Down.
		Assert.Equal((Direction.Left, Direction.Up, Direction.Down), (turn(Direction.Up, -90), turn(Direction.Left, 90), turn(Direction.Right, 450)));
	}

	[Fact]
	public void TranslationKeepsUnknownKeysDropsSpaceInChinese()
	{
		Start();
		TranslateHelper.language = SystemLanguage.Chinese;
		string T(string key) => TranslateHelper.GetTranlatedString(key);
		// In Chinese an unknown key comes back as is, a space becomes "", and null stays null;
		// English keeps the space.
		Assert.Equal(("Version 1.0", "", "比大小", null), (T("Version 1.0"), T(" "), T("Compare"), T(null)));
		TranslateHelper.language = SystemLanguage.English;
		Assert.Equal((" ", "Compare"), (T(" "), T("Compare")));
	}
}
