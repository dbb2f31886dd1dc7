/*
 * Keeps the score and a countdown that runs either in seconds (ByTime, lowered each frame while
 * started) or in remaining trials (ByTrial, lowered by ReduceTrail). When the countdown reaches
 * zero it pauses and calls GameBase.GameOver. Callers set CountDown, call Reset with the type and
 * then StartCountDown. Disable lowers nothing.
 */
using UnityEngine;
using System.Collections;

public enum CountDownType{
	ByTime,
	ByTrial,
	// No clock: the wall game ends only on a crash.
	Disable
}

public class ScoreBoard : MonoBehaviour {
	[HideInInspector]public CountDownType cdt;
	[HideInInspector]public float CountDown;
	public TextMesh CountDownTxt;
	public TextMesh ScoreTxt;	
	[HideInInspector]public int score;	
	public AudioClip TimeRunOut;
	public tk2dSprite NewStar;
	
	private bool started;
	private bool warned;
	
	public static ScoreBoard Inst;
	
	void Awake(){
		Inst = this;
	}
	
	void Start () {
		
	}
	
	void Update () {
		if (started && cdt == CountDownType.ByTime) {
			CountDown -= Time.deltaTime;
			
			// The cast truncates, so 9.7 seconds shows as "9".
			CountDownTxt.text = ((int)CountDown).ToString ();
		
			// time running out
			if (CountDown <= 9.0f && !warned) {
				// The warning fires once per Reset. It turns the timer red and starts a looping
				// pulse named "SB_timer", which Reset stops by that name.
				warned = true;
				CountDownTxt.color = Color.red;
				iTween.ScaleFrom (CountDownTxt.gameObject, iTween.Hash (
					"name", "SB_timer",
					"x", 2, 
					"y", 2,
					"easetype", "linear",
					"looptype", "loop",
					"time", 1
				));
				
				AudioHelper.Play (TimeRunOut, false);
			}
			
			// gameover
			if (CountDown <= 0.0f) {
				// Pause clears started, so GameOver is called only once.
				Pause ();
				GameBase.GetInst<GameBase> ().GameOver ();
			}
		}
	}
	
	public void Reset(CountDownType byWhich=CountDownType.ByTime){
		iTween.StopByName ("SB_timer");
		CountDownTxt.transform.localScale = new Vector3 (1, 1, 1);
		warned = false;
		cdt = byWhich;
		// CountDown is shown unformatted, so it must be set before Reset is called.
		CountDownTxt.text = CountDown.ToString ();
		CountDownTxt.color = Color.white;
		
		// Subtracting the current score brings it to 0, and since the delta is not positive no
		// star animation runs.
		SetScore (-score, true);
	}
	
	public void SetScore(int delta, bool animated=true){
		score += delta;
		ScoreTxt.text = score.ToString ();
		
		if (delta <= 0) {
			return;	
		}
		
		if (animated) {
			StartCoroutine(ShowStarAnimation(0.3f));
		}
	}
	
	/// <summary>
	/// After waiting, NewStar moves from the world origin to the "Sprite2" child of ScoreTxt while
	/// shrinking to 0.1 scale; with a length of 0.3 the move takes 0.15 s and the scale 0.2 s, and
	/// the star is hidden after a second wait.
	/// </summary>
	private IEnumerator ShowStarAnimation(float length){
		yield return new WaitForSeconds(length);
		
		GameObject star = ScoreTxt.transform.FindChild("Sprite2").gameObject;
		
		NewStar.transform.parent = this.transform;
		NewStar.transform.position = new Vector3 (0, 0, NewStar.transform.position.z);
		NewStar.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		NewStar.gameObject.SetActive (true);
		
		iTween.MoveTo (NewStar.gameObject, iTween.Hash (
			"x", star.transform.position.x,
			"y", star.transform.position.y,
			"time", length - 0.15f,
			"easetype", "linear"
			));
		iTween.ScaleTo (NewStar.gameObject, iTween.Hash (
			"x", 0.1f,
			"y", 0.1f,
			"time", length - 0.1f,
			"easetype", "linear"
			));

		yield return new WaitForSeconds (length);
		
		NewStar.gameObject.SetActive (false);
	}
	
	public void StartCountDown(){
		started = true;
	}
	
	public void Pause(){
		started = false;
	}
	
	public void ReduceTrail(){
		if (cdt == CountDownType.ByTrial) {
			// A ByTrial countdown of 3 ends the game on the third call.
			CountDown -= 1;
			
			if(CountDown <= 0.0f){
				Pause();
				GameBase.GetInst<GameBase>().GameOver();
			}else{
				CountDownTxt.text = ((int)CountDown).ToString();
			}
		}
	}
}
