/*
 * Plays Sound as a sound effect through AudioHelper whenever the attached tk2d animator fires an
 * animation frame event.
 */
using UnityEngine;

public class AnimationSound : MonoBehaviour {
	public AudioClip Sound;
	
	
	// Use this for initialization
	void Start () {
		GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered=HandleAnimationEvent;
	}
	
	 
	private void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		AudioHelper.Play(Sound,false);
	}
}
