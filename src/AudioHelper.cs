/*
 * Shares one AudioSource and two enable flags through static fields. Awake records the instance
 * and reads both flags from DataHelper, and Start takes the AudioSource and starts background
 * music if enabled. Background clips replace the source's clip and loop through it. Effects are
 * played as one-shots at the source's position. SetClip turns either kind on or off at runtime.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioHelper : MonoBehaviour {
	private static AudioSource audio = null;
	private static bool BgMusicEnable = true;
	private static bool SoundEffectEnable = true;
	
	public AudioClip defaultClip;
	public static AudioHelper Inst;
	
	void Start () {
		audio = GetComponent<AudioSource>();
		if (DataHelper.GetBgMusic()) audio.Play();
	}
	
	void Awake(){
		Inst=this;
		BgMusicEnable=DataHelper.GetBgMusic();
		SoundEffectEnable=DataHelper.GetSoundEffect();
	}
	
	public static void Play(AudioClip clip, bool isBg = false) {
		// Before Start has run, the GlobalObjects prefab is spawned instead and this clip is
		// dropped, not queued.
		if (   audio ==null) {
			// if AudioHelper not exist, load global objects .
			GameObject.Instantiate(Resources.Load("GlobalObjects"));
			return;
		}
		
		if (isBg) {
			if (BgMusicEnable) {
				audio.clip = clip;
				audio.Play();
			}
		} else {
			if (SoundEffectEnable)
				AudioSource.PlayClipAtPoint(clip,audio.transform.position);
		}
	}
	
	public static void Reset() {
		if (BgMusicEnable){
			audio.clip=Inst.defaultClip;
			audio.Play();
		}
	}
	
	public static void Stop() {
		audio.Stop();
	}
	
	public static void Play() {
		audio.Play();
	}
	
	/// <summary>
	/// Turning background music off stops the current track, and turning it on replays the clip
	/// already set.
	/// </summary>
	public static void SetClip(bool enable, bool isBg) {
		if (isBg) {
			BgMusicEnable = enable;
			if (enable) {
				audio.Play();
			} else {
				if (audio.isPlaying)
					audio.Stop();
			}
		} else {
			SoundEffectEnable = enable;
		}
	}
}
