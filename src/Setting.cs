/*
 * Loads the saved notification, sound-effect and music flags into their toggles, then attaches
 * handlers that save each change through DataHelper and apply it. OnDestroy detaches the same
 * three handlers. Clearing progress goes through a PopUpDialog whose OK sends "ClearProgress" back
 * to this object by name.
 */
using UnityEngine;

public class Setting : MonoBehaviour {
	public tk2dUIToggleButton Notification;
	public tk2dUIToggleButton SoundEffect;
	public tk2dUIToggleButton BGMusic;
	
	// Use this for initialization
	void Start () {
		Notification.IsOn = DataHelper.GetNotification();
		SoundEffect.IsOn = DataHelper.GetSoundEffect();
		BGMusic.IsOn = DataHelper.GetBgMusic();
		
		Notification.OnToggle += NotificationToggle;
		SoundEffect.OnToggle += SoundToggle;		
		BGMusic.OnToggle += BGMusicToggle;
		
		TranslateHelper.CheckTranslate();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnDestroy(){
		Notification.OnToggle -= NotificationToggle;
		SoundEffect.OnToggle -= SoundToggle;		
		BGMusic.OnToggle -= BGMusicToggle;		
	}
	
	private void ClearProgress(){
		DataHelper.ClearScore();	
	}
	
	private void ClearProgressClick(){
		// The message string has to match the method name ClearProgress, because PopUpDialog calls
		// it through SendMessage.
		PopUpDialog.ShowDialog(TranslateHelper.GetTranlatedString("Clear Progress"), TranslateHelper.GetTranlatedString("Press OK to Clear Progress"), string.Empty, string.Empty, TranslateHelper.GetTranlatedString("OK"), TranslateHelper.GetTranlatedString("Cancel"), this.gameObject, "ClearProgress");
	}
	
	
	private void NotificationToggle(tk2dUIToggleButton sender){
		DataHelper.SetNotification(sender.IsOn);
		
		NotificationHelper.SetNotification(sender.IsOn);
	}	
	
	private void SoundToggle(tk2dUIToggleButton sender){
		DataHelper.SetSoundEffect(sender.IsOn);
		
		// The second argument picks the channel: false is used for sound effects and true for
		// background music.
		AudioHelper.SetClip(sender.IsOn, false);	
	}
	
	private void BGMusicToggle(tk2dUIToggleButton sender){
		DataHelper.SetBgMusic(sender.IsOn);
		
		AudioHelper.SetClip(sender.IsOn, true);	
	}
	
	private void HomeClicked(){
		Application.LoadLevel("Home");
	}
	
	private void AboutClicked(){
		Application.LoadLevel("About");
	}
};
