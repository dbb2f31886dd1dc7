/*
 * Pauses and resumes the GameBase game by sliding this panel to x 0 to show it and to x -1000 to
 * hide it. It shows an interstitial ad on pause, and the menu loads the "Games" scene.
 */
using UnityEngine;

public class Pauser : MonoBehaviour {
	public static Pauser Inst;
	
	void Awake(){
		Inst = this;
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	private void Pause(){
		// Pausing is ignored after game over, so the panel never slides in over the end state.
		if (GameBase.GetInst<GameBase> ().Status == GameStatus.GameOver) {
			return;
		}
			
		GameBase.GetInst<GameBase> ().Pause ();
		iTween.MoveTo (gameObject, iTween.Hash("x", 0));
		
		// show ads
		AdsController.ShowInterstitial();
	}
	
	private void Resume(){
		GameBase.GetInst<GameBase> ().Resume ();
		
		iTween.MoveTo (gameObject, iTween.Hash("x", -1000));
	}
	
	private void Menu(){
		Application.LoadLevel ("Games");		
	}
}
