using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The four playable games from the info panel's Go to game over, and the rules they rest on.</summary>
public class GameplayTests
{
	static void Go(string scene, GameMode mode = GameMode.Normal, int seed = 1)
	{
		Fresh.Start();
		GameBase.Mode = mode;
		UnityEngine.Random.seed = seed;
		Fresh.Load(scene);
		if (DataHelper.CheckLock(Application.loadedLevel - 2)) { DataHelper.SetStone(50); Fresh.Tap("btnUnlock"); }
		Fresh.Tap("btnGameStart");
		Engine.Run(3.1f, Fresh.Frame);
	}

	static int Score => ScoreBoard.Inst.score;
	static string Icon => Prompter.Inst.Icon.CurrentSprite.name;
	static int Played(string clip) => AudioSource.Played.Count(c => c.name == clip);

	static float Value(TextMesh t) => Program.Value(t.text);

	static string Answer(MathController m) =>
		Value(m.leftTxt) > Value(m.rightTxt) ? "btnGreater" : Value(m.leftTxt) < Value(m.rightTxt) ? "btnSmaller" : "btnEqual";

	// Go, a right, a wrong and a right answer read off the texts, then the 60 s clock ends it with the score.
	[Fact]
	public void CompareScoresRightAnswersUntilTheClockEnds()
	{
		Go("Compare");
		MathController m = GameBase.GetInst<MathController>();
		Assert.Equal(GameStatus.Running, m.Status);
		Fresh.Tap(Answer(m));
		Assert.Equal("icon_right", Icon);
		Fresh.Tap(Answer(m) == "btnEqual" ? "btnSmaller" : "btnEqual");
		Assert.Equal("icon_wrong", Icon);
		Fresh.Tap(Answer(m));
		Assert.Equal(60, Score);
		Engine.Run(60, Fresh.Frame);
		Assert.Equal(GameStatus.GameOver, m.Status);
		Assert.Equal("60", GameScore.Inst.ScoreTxt.text);
		Assert.Empty(Engine.Errors);
	}

	// Each button is judged by the values shown (a division that is not whole among them); the sixth right answer in a row raises the base by 25 up to 100; a wrong one resets the combo.
	[Fact]
	public void CompareJudgesByValueAndEverySixthRightAnswerRaisesTheBaseUpTo100()
	{
		Go("Compare", seed: 5);
		MathController m = GameBase.GetInst<MathController>();
		var judged = new HashSet<string>();
		for (int i = 0; i < 25; i++)
		{
			judged.Add(Answer(m));
			Fresh.Tap(Answer(m));
			Assert.Equal("icon_right", Icon);
		}
		Assert.Equal(3, judged.Count);
		Assert.Equal(250 + 400 + 550 + 675 + 105, Score);
		Assert.Equal(4, Played("combo"));
		foreach (string wrong in new[] { "btnGreater", "btnSmaller", "btnEqual" })
		{
			while (Answer(m) == wrong) Fresh.Tap(wrong);
			int before = Score;
			Fresh.Tap(wrong);
			Assert.Equal("icon_wrong", Icon);
			Fresh.Tap(Answer(m));
			Assert.Equal(before + 105, Score);
		}
		Assert.Empty(Engine.Errors);
	}

	static List<HideTile> Cells(MatrixController m) =>
		Enumerable.Range(0, m.ResultContainer.transform.childCount).Select(i => m.ResultContainer.transform.GetChild(i).GetComponent<HideTile>()).ToList();

	static float Alpha(Component c) => c.GetComponent<tk2dSprite>().color.a;

	// The last meat cell found scores and builds the next level; a wrong cell reveals the answer and rebuilds 1 s later; the clock ends it.
	[Fact]
	public void MeatGridScoresTheFoundMeatAndRevealsItOnAMiss()
	{
		Go("MeatGrid");
		MatrixController m = GameBase.GetInst<MatrixController>();
		Assert.False(m.ResultContainer.activeSelf);
		Fresh.Tap("btnDone");
		Assert.True(m.ResultContainer.activeSelf);
		Assert.False(m.EquationContainer.activeSelf);
		List<HideTile> meat = Cells(m).Where(c => c.IsCorrect).ToList();
		foreach (HideTile c in meat) c.SendMessage("OnMouseDown");
		Assert.All(meat, c => Assert.Equal(1, Alpha(c)));
		Assert.Equal(200, Score);
		Engine.Tick(Fresh.Frame);
		Assert.True(m.EquationContainer.activeSelf);
		Fresh.Tap("btnDone");
		Cells(m).First(c => !c.IsCorrect).SendMessage("OnMouseDown");
		Assert.Equal("icon_wrong", Icon);
		Assert.All(Cells(m), c => Assert.Equal(c.IsCorrect ? 1 : 0, Alpha(c)));
		Engine.Run(1, Fresh.Frame);
		Assert.True(m.EquationContainer.activeSelf);
		Assert.All(Cells(m), c => Assert.Equal(0, Alpha(c)));
		Engine.Run(60, Fresh.Frame);
		Assert.Equal("200", GameScore.Inst.ScoreTxt.text);
		Assert.Empty(Engine.Errors);
	}

	static bool[] Grid(GameObject parent, float step, bool answerOnly) =>
		Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild)
			.Where(t => !answerOnly || t.GetComponent<HideTile>().IsCorrect)
			.Aggregate(new bool[9], (g, t) => { g[(int)Math.Round(t.localPosition.x / step + 1) * 3 + (int)Math.Round(t.localPosition.y / step + 1)] = true; return g; });

	// The operands and signs shown add up to the hidden grid (+ joins disjoint cells, - removes), with 2 matrices, then 3 from level 2, or 3 / 4 kept in the free modes.
	[Theory]
	[InlineData(GameMode.Normal, "2233", 1600)]
	[InlineData(GameMode.FreeLow, "3333", 1800)]
	[InlineData(GameMode.FreeHigh, "4444", 2200)]
	public void MeatGridEquationAddsUpToTheHiddenResult(GameMode mode, string matrices, int score)
	{
		Go("MeatGrid", mode);
		MatrixController m = GameBase.GetInst<MatrixController>();
		foreach (char count in matrices)
		{
			Assert.Equal(count - '0', m.Matrixs4.Count(x => x.activeSelf));
			bool[] sum = Grid(m.Matrixs4[0], 100, false);
			for (int i = 1; i < count - '0'; i++)
			{
				bool plus = m.IsPlus3[i - 1].transform.Find("Add").gameObject.activeSelf;
				Assert.NotEqual(plus, m.IsPlus3[i - 1].transform.Find("Minus").gameObject.activeSelf);
				bool[] next = Grid(m.Matrixs4[i], 100, false);
				Assert.DoesNotContain(true, sum.Zip(next, (a, b) => plus ? a && b : b && !a));
				sum = sum.Zip(next, (a, b) => plus ? a || b : a && !b).ToArray();
			}
			Assert.Equal(Grid(m.ResultContainer, 140, true), sum);
			Fresh.Tap("btnDone");
			foreach (HideTile c in Cells(m).Where(c => c.IsCorrect)) c.SendMessage("OnMouseDown");
			Engine.Tick(Fresh.Frame);
		}
		Assert.Equal(score, Score);
		Assert.Empty(Engine.Errors);
	}

	static void Drag(WallController c, Vector2 to)
	{
		Vector2 grip = new Vector2(20, 20), from = (Vector2)c.player.transform.position + grip;
		c.player.SendMessage("OnDrag", new DragGesture { Phase = ContinuousGesturePhase.Started, StartPosition = from, Position = from });
		c.player.SendMessage("OnDrag", new DragGesture { Phase = ContinuousGesturePhase.Updated, StartPosition = from, Position = to + grip });
	}

	// A player dragged off the (turned) path scores when the walls meet; caught by the next turned wall it crashes and the result shows 1 s later.
	[Fact]
	public void WallEscapeScoresAnEscapeAndEndsOnACrash()
	{
		Go("WallEscape");
		WallController c = GameBase.GetInst<WallController>();
		c.wall.transform.eulerAngles = new Vector3(0, 0, 90);
		Drag(c, new Vector2(300, 300));
		Assert.Equal(new Vector3(300, 300, 0), c.player.transform.position);
		Engine.Run(2, Fresh.Frame);
		Assert.Equal(100, Score);
		Assert.Equal(0, c.wall.RightWall.transform.localPosition.x);
		Engine.Run(1, Fresh.Frame);
		Vector3 wall = c.wall.transform.position;
		Assert.NotEqual(new Vector3(0, 0, 0), wall);
		Drag(c, new Vector2(wall.x, wall.y + 30));
		Assert.True(Engine.TickUntil(() => c.Status == GameStatus.GameOver, Fresh.Frame, 5));
		Assert.Equal("caveman_afraid", c.player.CurrentSprite.name);
		Assert.Equal(1, Played("wrong"));
		Assert.NotEqual(0, c.wall.transform.eulerAngles.z);
		Engine.Run(1, Fresh.Frame);
		Assert.Equal("100", GameScore.Inst.ScoreTxt.text);
		Assert.Equal(1, Played("result"));
		Assert.Empty(Engine.Errors);
	}

	// Escapes score 100 + 30 per level with faster walls; Pause puts the walls back and Resume starts a new wall.
	[Fact]
	public void WallEscapesScoreMoreEachLevelAndPausePutsTheWallsBack()
	{
		Go("WallEscape");
		WallController c = GameBase.GetInst<WallController>();
		Drag(c, new Vector2(0, 1500));
		Engine.Run(7.75f, Fresh.Frame);
		Assert.Equal(100 + 130, Score);
		Engine.Run(0.25f, Fresh.Frame);
		Assert.Equal(100 + 130 + 160, Score);
		Engine.Run(1.5f, Fresh.Frame);
		Fresh.Tap("btnPause");
		Assert.Equal(GameStatus.Pause, c.Status);
		Assert.Equal(-700, c.wall.LeftWall.transform.localPosition.x);
		Engine.Run(3, Fresh.Frame);
		Assert.Equal(700, c.wall.RightWall.transform.localPosition.x);
		Assert.Equal(390, Score);
		Fresh.Tap("btnResume");
		Engine.Run(3.5f, Fresh.Frame);
		Assert.Equal(390 + 190, Score);
		Assert.Empty(Engine.Errors);
	}

	static T[] Clones<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().Where(o => ((Component)(object)o).name.EndsWith("(Clone)")).ToArray();
	static string Clip(GThorPlayer p) => p.transform.Find("Sprite").GetComponent<tk2dSpriteAnimator>().CurrentClip?.name;
	static bool IsTarget(GThorPlayer p) => p.transform.Find("Sprite").GetComponent<tk2dSprite>().CurrentSprite.name == "Comp 3_00001";
	static bool At(Component c, Vector3 at) => Math.Abs(c.transform.localPosition.x - at.x) < 1 && Math.Abs(c.transform.localPosition.y - at.y) < 1;

	static (GThorPlayer end, List<int> turns) Trace(GThorPlayer from, GMirror[] mirrors, GThorPlayer[] players)
	{
		Vector3 at = from.transform.localPosition;
		int d = (int)from.LightDir;
		var turns = new List<int>();
		for (int step = 0; step < 30; step++)
		{
			at += new Vector3(d == 1 ? 100 : d == 3 ? -100 : 0, d == 0 ? 100 : d == 2 ? -100 : 0, 0);
			GThorPlayer end = players.FirstOrDefault(p => At(p, at));
			if (end != null) return (end, turns);
			GMirror m = mirrors.FirstOrDefault(r => At(r, at));
			if (m == null) continue;
			bool slash = Math.Round(m.transform.localEulerAngles.z) == 45;
			turns.Add(d * 2 + (slash ? 1 : 0));
			d = (slash ? new[] { 1, 0, 3, 2 } : new[] { 3, 2, 1, 0 })[d];
		}
		return (null, turns);
	}

	// Mirrors shown then hidden, a bolt to the target scores and builds the next board, the clock ends it.
	[Fact]
	public void LightningHitsTheTargetAndEndsOnTheClock()
	{
		Go("Lightning");
		GMirror[] mirrors = Clones<GMirror>();
		Assert.Equal(3, mirrors.Length);
		Engine.Run(1, Fresh.Frame);
		Assert.Empty(Clones<GMirror>());
		GThorPlayer[] players = Clones<GThorPlayer>();
		Assert.Equal(12, players.Length);
		GThorPlayer target = Assert.Single(players, IsTarget);
		players.First(p => p != target && Trace(p, mirrors, players).end == target).SendMessage("CavemanAttack");
		Assert.True(Engine.TickUntil(() => Clip(target) != null, 1 / 60f, 5));
		Assert.Equal("dino_hurt", Clip(target));
		Assert.Equal("icon_right", Icon);
		Assert.Equal(10, Score);
		Engine.Run(0.6f, Fresh.Frame);
		Assert.Equal(3, Clones<GMirror>().Length);
		Assert.Empty(Clones<GThorPlayer>());
		Engine.Run(60, Fresh.Frame);
		Assert.Equal("10", GameScore.Inst.ScoreTxt.text);
		Assert.Empty(Engine.Errors);
	}

	// Bolts (played at 60 fps) turn at every mirror as GMirror says, once per board, and end at the player on that line: the target scores, others rebuild.
	// Mirror angles read back a hair under 45 or 135, as Unity's can.
	[Fact]
	public void LightningBoltsTurnAtMirrorsAndEndAtThePlayerOnTheirLine()
	{
		Go("Lightning", GameMode.FreeLow);
		var turned = new HashSet<int>();
		int hits = 0, board = 0;
		for (; turned.Count < 8 && board < 20; board++)
		{
			GMirror[] mirrors = Clones<GMirror>();
			foreach (GMirror r in mirrors) r.transform.localEulerAngles -= new Vector3(0, 0, 0.001f);
			Engine.Run(board == 0 ? 1 : 2, Fresh.Frame);
			GThorPlayer[] players = Clones<GThorPlayer>();
			Assert.Equal(16, players.Length);
			GThorPlayer target = Assert.Single(players, IsTarget);
			GThorPlayer shot = players.Where(p => p != target).OrderByDescending(p => Trace(p, mirrors, players) switch { var (e, t) => t.Except(turned).Count() * 2 + (e == target && t.Count > 0 ? 1 : 0) }).First();
			(GThorPlayer end, List<int> turns) = Trace(shot, mirrors, players);
			turned.UnionWith(turns);
			shot.SendMessage("CavemanAttack");
			players.First(p => p != target && p != shot && p != end).SendMessage("CavemanAttack");
			Assert.True(Engine.TickUntil(() => Clip(end) != null, 1 / 60f, 5));
			Assert.Equal(end == target ? "dino_hurt" : "caveman_hurt", Clip(end));
			Assert.Equal(end == target ? "icon_right" : "icon_wrong", Icon);
			Assert.Equal(turns.Count + 1, Object.FindObjectsOfType(typeof(GLightning)).Length);
			hits += end == target ? 1 : 0;
			Engine.Run(0.6f, Fresh.Frame);
		}
		Assert.Equal(8, turned.Count);
		Assert.InRange(hits, 1, board - 1);
		Assert.Equal(hits * 10, Score);
		Assert.Empty(Engine.Errors);
	}
}
