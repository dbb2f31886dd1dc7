/*
 * Plays right, wrong or combo sounds through AudioHelper. For right and wrong it pops the icon in
 * at double scale, shrinks it back to normal and hides it once the delay has passed.
 */
using UnityEngine;
using System.Collections;

public class Prompter : MonoBehaviour {
	public tk2dSprite Icon;
	public AudioClip RightSound;
	public AudioClip WrongSound;
	public AudioClip ComboSound;
	
	public static Prompter Inst;
	
	void Awake(){
		Inst = this;
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ShowRight(){
		AudioHelper.Play (RightSound, false);
		Icon.SetSprite ("icon_right");
		
		StartCoroutine (Show (0.2f));
	}
	
	public void ShowWrong(){
		AudioHelper.Play (WrongSound, false);
		Icon.SetSprite ("icon_wrong");
		
		StartCoroutine (Show (0.2f));	
	}
	
	public void PlayCombo(){
		AudioHelper.Play (ComboSound, false);
	}
	
	private IEnumerator Show(float delay){
		Icon.gameObject.SetActive (true);
		
		Icon.transform.localScale = new Vector3 (2.0f, 2.0f, 1.0f);
		
		// The scale time is delay minus 0.1, so with 0.2 the shrink takes 0.1 s and the icon sits
		// at full size for the last 0.1 s before it is hidden.
		iTween.ScaleTo (Icon.gameObject, iTween.Hash (
			"x", 1,
			"y", 1,
			"time", delay-0.1,
			"easetype", "linear"
			));
		
		yield return new WaitForSeconds (delay);
		
		Icon.gameObject.SetActive (false);			
	}
}
