/*
 * Runs a wall-dodging round. GameStart resets the player and the wall, picks a random background
 * tint, starts the music and closes the first wall. WallClosed adds points and raises the level.
 * After one second, StartWall moves and tilts a new wall on a tween named "wall". Crash marks game
 * over, stops that tween and calls GameOver one second later.
 */
using UnityEngine;
using System.Collections;

public class WallController : GameBase {
	public Wall wall;
	public tk2dSprite player;
	public tk2dTiledSprite Bg;
	public AudioClip bgMusic;
	
	/// <summary>
	/// Walls passed this round. Reset sets it to zero and WallClosed raises it; it sets both the
	/// points and the tilt time.
	/// </summary>
	[HideInInspector]
	public int level = 0;
	
	/// <summary>
	/// Restores the default background music when this object is destroyed, as GameOver also does.
	/// </summary>
	void OnDestroy(){
		AudioHelper.Reset();
	}
	
	/// <summary>
	/// Eleven tints; one is picked at random on GameStart and again for each new wall.
	/// </summary>
	Color[] wallColors ={
	    new Color(0.4862745f, 0.73333335f, 0.6509804f), 
		new Color(0.8980392f, 0.7411765f, 0.3372549f), 
		new Color(0.44313726f, 0.68235296f, 0.8117647f), 
		new Color(0.6039216f, 0.6509804f, 0.2627451f), 
		new Color(0.7882353f, 0.4745098f, 0.38431373f), 
		new Color(0.6156863f, 0.7764706f, 0.9019608f), 
		new Color(0.7058824f, 0.27058825f, 0.28235295f), 
		new Color(0.9607843f, 0.91764706f, 0.40784314f), 
		new Color(0.90588236f, 0.9647059f, 0.46666667f), 
		new Color(0.8862745f, 0.8901961f, 0.29803923f), 
		new Color(0.9372549f, 0.84705883f, 0.67058825f)
	};
	
	public override void GameStart() {
		Reset();
		// Integer Random.Range excludes the upper bound, so this picks any index of wallColors.
		Bg.color=wallColors[Random.Range(0,wallColors.Length)];
		ScoreBoard.Inst.CountDown = 1;
		cdt = CountDownType.Disable;
		base.GameStart();
		AudioHelper.Play(bgMusic,true);
		wall.Close();
	}
	
	public override void Pause() {
		// After a crash, pausing does nothing, so the pending GameOver is not disturbed.
		if (Status==GameStatus.GameOver)
			return;
		// The tween stops and the wall is reset, so Resume starts from a new wall.
		iTween.StopByName("wall");
		wall.Reset();
		base.Pause();
	}
	
	public override void Resume() {
		StartCoroutine(StartWall());
		base.Resume();
	}
	
	protected override void Init(){
		base.Init();
		
	}
	
	public override void GameOver() {
		AudioHelper.Reset();
		base.GameOver();
	}
	
	private void Reset() {
		iTween.StopByName("wall");
		level=0;
		player.transform.localPosition = new Vector3(0,0,player.transform.localPosition.z);
		wall.Reset();
		player.SetSprite("homeBulb");
	}
	
	public void Crash() {
		// Set first, so a pending StartWall skips its wall and Pause is ignored during the
		// one-second delay.
		Status = GameStatus.GameOver;
		Debug.Log("set gameover");
		Prompter.Inst.ShowWrong();
		iTween.StopByName("wall");
		StartCoroutine(Dead());
	}
	
	IEnumerator Dead() {
		yield return new WaitForSeconds(1.0f);
		GameOver();
	}
	
	public void WallClosed() {
		// Points grow with level: level 0 gives 100, and level 3 gives 100+90=190.
		ScoreBoard.Inst.SetScore(100+level*30,true);
		level++;
		StartCoroutine(StartWall());
	}
	
	IEnumerator StartWall() {
		yield return new WaitForSeconds(1f);
		// Seconds for the wall's tilt. FreeStyle drops 0.1 per level (level 5 gives 1.5); other modes
		// drop 0.025 (level 20 gives 1.5).
		double wallSpeed=2-level/10f;
		if (Mode!=GameMode.FreeStyle)
			wallSpeed=2-level/40f;
		// Checked after the wait, so a pause or crash during that second cancels this wall.
		if (Status!=GameStatus.Pause && Status!=GameStatus.GameOver) {
			Bg.color=wallColors[Random.Range(0,wallColors.Length)];
			// Integer ranges exclude the upper bound, so x falls in [-200,200) and y in
			// [-200,400).
			wall.transform.localPosition = new Vector3(Random.Range(-200,200),Random.Range(-200,400),wall.transform.localPosition.z);
			iTween.RotateAdd(wall.gameObject, iTween.Hash("name", "wall" ,"z",Random.Range(-20,20), "time",wallSpeed, "easetype", "linear"));
			wall.Reset();
			wall.Close();
		}
	}
}
