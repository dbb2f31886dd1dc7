/*
 * When the language is Chinese, swaps the sprite at Start to spriteName, or to the current
 * sprite's name plus "_zh" if none is set.
 */
using UnityEngine;

public class SpriteSwitcher : MonoBehaviour {


	public string spriteName;
	// Use this for initialization
	void Start () {
		if (TranslateHelper.language == SystemLanguage.Chinese) {
			if (string.IsNullOrEmpty(spriteName))
				this.GetComponent<tk2dSprite>().SetSprite(this.GetComponent<tk2dSprite>().CurrentSprite.name+"_zh");
			else
				this.GetComponent<tk2dSprite>().SetSprite(spriteName);
		}
	}
}
