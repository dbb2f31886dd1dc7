// Boots scene 0 as the player would, then replays a short tap script: Start, the Compare game in
// the games list, Go, a few sums answered by reading the two texts, the clock running out, the
// result panel, Menu. Every line printed is read off the objects the game's own code set.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Seconds handed to every engine tick in this script.
	/// </summary>
	const float Frame = 0.05f;

	public static int Main()
	{
		Scenes.Register();
		Application.LoadLevel("Home");
		Engine.Tick(Frame);
		// Ticks until the server score stored under key "4" stops reading -1, with the last
		// argument bounding the wait, so the Home line prints a fetched score.
		Engine.TickUntil(() => NetWorkHelper.GetScore("4") != -1, Frame, 6);
		Engine.Run(0.5f, Frame);
		Show("Home", "gems " + Text("Gems") + ", high score of Compare from the server: " + NetWorkHelper.GetScore("4"));

		Tap("btnStart");
		Engine.Run(0.5f, Frame);
		Show("Games", "mode " + GameBase.Mode);
		// Keeps the games list's tiles, whose names are all digits, plus the one tile that still
		// carries the row template's name UIItemR.
		foreach (tk2dUIItem tile in Object.FindObjectsOfType(typeof(tk2dUIItem)).Cast<tk2dUIItem>().Where(t => t.name.All(char.IsDigit) || t.name == "UIItemR"))
		{
			Transform thumb = tile.transform.Find("Thumb");
			Transform btn = thumb.Find("GameItem/Btn");
			// The path Thumb/GameItem/Btn is the one Scenes.Games builds; a tile whose Btn is
			// hidden is printed as the more-games tile.
			Console.WriteLine(btn.gameObject.activeSelf
				? $"  {tile.name,2} {thumb.GetComponent<tk2dSprite>().CurrentSprite.name}  {btn.Find("Txt").GetComponent<tk2dTextMesh>().text}{(btn.Find("lock").gameObject.activeSelf ? "  [locked]" : "")}"
				: $"  -- {thumb.GetComponent<tk2dSprite>().CurrentSprite.name}  (more games)");
		}

		// Tile "4" is Compare, the scene at build index 4 in Scenes.Names.
		Tap("4");
		Engine.Run(0.5f, Frame);
		GameInfo info = (GameInfo)Object.FindObjectsOfType(typeof(GameInfo))[0];
		Show("Game info", info.TitleText.text + ", " + info.Thumbnail.CurrentSprite.name + ", best " + info.HighScoreText.text);
		foreach (TextMesh line in info.InfoTexts) Console.WriteLine("  " + line.text);

		Tap("btnGameStart");
		CountDownIndicator count = CountDownIndicator.Inst;
		for (int i = 0; i < 3; i++)
		{
			// Read before each one-second run, so each line shows the digit and clip the countdown
			// has just set.
			Console.WriteLine($"  countdown {count.NumSprite.CurrentSprite.name}, played {AudioSource.Played.Last().name}");
			Engine.Run(1, Frame);
		}
		// One more tick past the three seconds, so the state read next comes after the countdown
		// has ended.
		Engine.Tick(Frame);
		MathController math = GameBase.GetInst<MathController>();
		Show("Compare", "status " + math.Status + ", clock " + ScoreBoard.Inst.CountDownTxt.text);

		for (int i = 0; i < 6; i++)
		{
			float left = Value(math.leftTxt.text), right = Value(math.rightTxt.text);
			// Answers by comparing the parsed sides, e.g. "3+9" against "12" gives 12 vs 12 and
			// taps btnEqual.
			string answer = left > right ? "Greater" : left < right ? "Smaller" : "Equal";
			string sum = $"  {math.leftTxt.text} vs {math.rightTxt.text}: {answer}";
			Tap("btn" + answer);
			Engine.Run(1, Frame);
			Console.WriteLine($"{sum} -> {Prompter.Inst.Icon.CurrentSprite.name}, score {ScoreBoard.Inst.ScoreTxt.text}, clock {ScoreBoard.Inst.CountDownTxt.text}");
		}

		while (math.Status != GameStatus.GameOver) Engine.Tick(Frame);
		Console.WriteLine($"  clock {ScoreBoard.Inst.CountDownTxt.text}: {math.Status}");
		// Gives the result panel time before its texts and position are read.
		Engine.Run(1.5f, Frame);
		GameScore result = GameScore.Inst;
		Show("Result", $"{result.TitleTxt.text}: score {result.ScoreTxt.text}, {result.BeatTxt.text}, new record {result.NewRecoredSprite.gameObject.activeSelf}, panel x {result.transform.position.x}");

		Tap("btnMenu");
		Engine.Run(0.5f, Frame);
		// After Menu the loaded scene's name is printed again, and the best score is read from
		// local storage by build index 4.
		Show(Scenes.Names[Application.loadedLevel], "best score saved for Compare: " + DataHelper.GetScore(4));
		return 0;
	}

	static void Show(string screen, string line) => Console.WriteLine($"[{Scenes.Names[Application.loadedLevel]}] {screen}: {line}");

	static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	/// <summary>Taps a button as the player would.</summary>
	static void Tap(string name) => GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();

	/// <summary>Reads a side of the sum: "12", "3+9", "20-8", "3x4" or "25/2" (12.5).</summary>
	public static float Value(string s)
	{
		// The first operator found splits the sum; "20-8" splits at index 2 into 20 and 8, giving
		// 12.
		int i = s.IndexOfAny(new[] { '+', '-', 'x', '/' });
		if (i < 0) return int.Parse(s);
		int a = int.Parse(s[..i]), b = int.Parse(s[(i + 1)..]);
		// Only division goes through float, so "25/2" gives 12.5 where the other operators stay
		// whole.
		return s[i] switch { '+' => a + b, '-' => a - b, 'x' => a * b, _ => (float)a / b };
	}
}
