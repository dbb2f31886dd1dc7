using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chinese text for the English keys the scripts and scenes use; other languages keep the key.
/// </summary>
public static class TranslateHelper {
	/// <summary>
	/// Read once from the device; may be set to force a language.
	/// </summary>
	public static SystemLanguage language = Application.systemLanguage;
	
	static Dictionary<string, string> zh = new Dictionary<string, string> () {
		// game titles, as in DataHelper.titles
		{"Dino Run", "恐龙赛跑"},
		{"Hide and Seek", "捉迷藏"},
		{"Compare", "比大小"},
		{"Bubble Order", "泡泡顺序"},
		{"Equation", "补全算式"},
		{"Meat Grid", "肉块方格"},
		{"Wall Escape", "石墙逃生"},
		{"Rock Paper Scissors", "石头剪刀布"},
		{"Lightning", "闪电"},
		// unlock dialog; in Chinese the share goes to WeChat
		{"Unlock", "解锁"},
		{"Share to facebook to unlock", "分享到微信即可解锁"},
		{"the game", "该游戏"},
		{"Share", "分享"},
		{"Cancel", "取消"},
		// share without an account
		{"Please add your account to the device's settings first!", "请先在设备设置中添加您的账户！"},
		{"Setting", "设置"},
		{"OK", "确定"},
		// result and profile; Chinese puts no space between the words
		{"You beat", "您击败了"},
		{" ", ""},
		{"players", "的玩家"},
		{"Best", "最佳"},
		{"Beat", "击败"},
		// settings
		{"Clear Progress", "清除进度"},
		{"Press OK to Clear Progress", "点击确定清除进度"},
		// the games list's last tile uses the sprite "thumb_" + this
		{"moreGames", "moreGames_zh"}
	};
	
	public static string GetTranlatedString(string key){
		string text;
		if (language == SystemLanguage.Chinese && key != null && zh.TryGetValue (key, out text)) {
			return text;
		}
		return key;
	}
	
	/// <summary>
	/// Translates the text of every TextMesh and tk2dTextMesh in the scene.
	/// </summary>
	public static void CheckTranslate(){
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh))) {
			t.text = GetTranlatedString (t.text);
		}
		foreach (tk2dTextMesh t in Object.FindObjectsOfType(typeof(tk2dTextMesh))) {
			t.text = GetTranlatedString (t.text);
		}
	}
}
