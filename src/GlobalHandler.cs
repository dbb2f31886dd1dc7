/*
 * Keeps a single handler alive across scene loads. The first instance starts analytics and applies
 * the saved notification setting. Later copies destroy themselves in Awake. UserRated and
 * IAPBought add gems to the saved total and refresh the gem indicator.
 */
using UnityEngine;
using PlayMakerSocialFeatures;

public class GlobalHandler : MonoBehaviour {
	public static GlobalHandler Inst;
	
	void Awake() {
		if (Inst!=null)
		{
			Destroy(this.gameObject);
			return;
	  	}
		Inst = this; 
		DontDestroyOnLoad(gameObject);
		PluginsHelper.GetPlugin().StartAnalytics();
		NotificationHelper.SetNotification(DataHelper.GetNotification());
	}
	
	// Use this for initialization
	void Start () {

	    var objs = FindObjectsOfType(typeof (GlobalHandler)) as GlobalHandler[];
	    // Starts at 1, so the first object returned is kept and every other one is destroyed.
	    for (var i = 1; i < objs.Length; i++) {
	    	Destroy(objs[i].gameObject);
		}
	}
	
	void UserRated() {
		DataHelper.SetStone(DataHelper.GetStone()+20);
		GemIndicator.Inst.UpdateGem();
	}
	
	void IAPBought(string param) {
		// Stopped before matching, so the indicator also stops for an unrecognised product id.
		Handheld.StopActivityIndicator();
		if (param=="com.miribex.DVB.100Gems") {
			DataHelper.SetStone(DataHelper.GetStone()+100);
			GemIndicator.Inst.UpdateGem();
			AdsController.DisableAds();
		} else if(param=="com.miribex.DVB.300Gems") {
			DataHelper.SetStone(DataHelper.GetStone()+300);
			GemIndicator.Inst.UpdateGem();
			AdsController.DisableAds();
		} else if(param=="com.miribex.DVB.RemoveAds") {
			// This product only disables ads; both gem packs also disable ads.
			AdsController.DisableAds();
		} else {
			Debug.Log("IAP Error:"+param);
		}
	}
}
