using UnityEngine;

/// <summary>
/// Base of every game controller: mode, status, the clock and the result screen.
/// </summary>
public class GameBase : SingleInstanceBase {
	/// <summary>
	/// Set by Home and the games list before a game scene loads; kept across scenes.
	/// </summary>
	public static GameMode Mode;
	[HideInInspector]public GameStatus Status;
	/// <summary>
	/// How the score board counts; a game sets another before calling base.GameStart.
	/// </summary>
	[HideInInspector]public CountDownType cdt = CountDownType.ByTime;
	[HideInInspector]public DockSide adSide;
	[HideInInspector]public int combo;
	
	// No Awake here: SingleInstanceBase's Awake must set the instance.
	void Start () {
		Init ();
	}
	
	protected virtual void Init(){
	}
	
	/// <summary>
	/// Called by the countdown and by Restart: zeroes the board and starts the clock.
	/// </summary>
	public virtual void GameStart(){
		combo = 0;
		Status = GameStatus.Running;
		ScoreBoard.Inst.Reset (cdt);
		ScoreBoard.Inst.StartCountDown ();
		AdsController.ShowBanner (adSide);
	}
	
	public virtual void Pause(){
		Status = GameStatus.Pause;
		ScoreBoard.Inst.Pause ();
	}
	
	public virtual void Resume(){
		Status = GameStatus.Running;
		ScoreBoard.Inst.StartCountDown ();
	}
	
	public virtual void GameOver(){
		Status = GameStatus.GameOver;
		ScoreBoard.Inst.Pause ();
		GameScore.Inst.ShowScore (ScoreBoard.Inst.score);
	}
}
