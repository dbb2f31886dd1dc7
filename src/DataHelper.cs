using UnityEngine;

/// <summary>
/// Saved settings and progress, kept in PlayerPrefs; flags are stored as 1 or 0.
/// </summary>
public static class DataHelper {
	private const string BgMusicKey = "BgMusic";
	private const string SoundEffectKey = "SoundEffect";
	private const string NotificationKey = "Notification";
	private const string StoneKey = "Stone";
	private const string ScoreKey = "Score_";
	private const string AdsKey = "AdsDisabled";
	private const string LockKey = "Lock_";
	
	// Games before this position start unlocked.
	private const int FreeGames = 4;
	
	/// <summary>
	/// The nine game names in scene order from GamesList.levelOffset, matching GameInfo's rules.
	/// </summary>
	public static string[] titles = {
		"Dino Run",
		"Hide and Seek",
		"Compare",
		"Bubble Order",
		"Equation",
		"Meat Grid",
		"Wall Escape",
		"Rock Paper Scissors",
		"Lightning"
	};
	
	public static bool GetBgMusic(){
		return PlayerPrefs.GetInt (BgMusicKey, 1) == 1;
	}
	
	public static void SetBgMusic(bool on){
		PlayerPrefs.SetInt (BgMusicKey, on ? 1 : 0);
	}
	
	public static bool GetSoundEffect(){
		return PlayerPrefs.GetInt (SoundEffectKey, 1) == 1;
	}
	
	public static void SetSoundEffect(bool on){
		PlayerPrefs.SetInt (SoundEffectKey, on ? 1 : 0);
	}
	
	public static bool GetNotification(){
		return PlayerPrefs.GetInt (NotificationKey, 1) == 1;
	}
	
	public static void SetNotification(bool on){
		PlayerPrefs.SetInt (NotificationKey, on ? 1 : 0);
	}
	
	/// <summary>
	/// Gems.
	/// </summary>
	public static int GetStone(){
		return PlayerPrefs.GetInt (StoneKey, 0);
	}
	
	public static void SetStone(int stone){
		PlayerPrefs.SetInt (StoneKey, stone);
	}
	
	/// <summary>
	/// Best score of the scene with this build index.
	/// </summary>
	public static int GetScore(int sceneIndex){
		return PlayerPrefs.GetInt (ScoreKey + sceneIndex, 0);
	}
	
	public static void SetScore(int sceneIndex, int score){
		PlayerPrefs.SetInt (ScoreKey + sceneIndex, score);
	}
	
	public static void ClearScore(){
		for (int i = 0; i < Application.levelCount; i++) {
			PlayerPrefs.DeleteKey (ScoreKey + i);
		}
	}
	
	/// <summary>
	/// True once ads are removed.
	/// </summary>
	public static bool GetAds(){
		return PlayerPrefs.GetInt (AdsKey, 0) == 1;
	}
	
	public static void SetAdsDisabled(){
		PlayerPrefs.SetInt (AdsKey, 1);
	}
	
	/// <summary>
	/// True while the game at this position (0-8) is locked.
	/// </summary>
	public static bool CheckLock(int i){
		return PlayerPrefs.GetInt (LockKey + i, i < FreeGames ? 0 : 1) == 1;
	}
	
	public static void UnLock(int i){
		PlayerPrefs.SetInt (LockKey + i, 0);
	}
}
