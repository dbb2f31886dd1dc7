/*
 * Handles the home-screen buttons. The main camera slides along x between three panels at -768, 0
 * and 768, with the store on the right and the profile on the left. Other buttons set
 * GameBase.Mode and load scenes. Purchases and restores go through the PluginsHelper plugin, with
 * "GlobalObjects" and "IAPBought" passed as the callback object and message. Every object in
 * AndroidDisableObjects is deactivated in Start whatever the platform.
 */
using UnityEngine;

public class HomeSwitcher : MonoBehaviour {
	public GameObject Logo;
	public GameObject[] AndroidDisableObjects;
	
	// Use this for initialization
	void Start () {
		foreach(GameObject g in AndroidDisableObjects){
			g.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void StoreClicked(){
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", 768));
	}
	
	private void HomeClicked(){
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", 0));
	}
	
	private void ProfileClicked(){
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x", -768));
	}
	
	private void StartClicked(tk2dUIItem sender){
		// Challenge is set before "Games" loads, so GamesList hides its mode toggle.
		GameBase.Mode = GameMode.Challenge;
		Application.LoadLevel("Games");	
	}
	
	private void SettingClicked(){
		Application.LoadLevel("Setting");
	}
	
	/// <summary>
	/// The action is chosen by the sender's object name, and unmatched names do nothing. The buy
	/// and restore branches also start the large activity indicator, but rate does not.
	/// </summary>
	private void StoreItemClicked(tk2dUIItem sender){
		if(sender.name == "StoreItem_Buy1"){
			PluginsHelper.GetPlugin().BuyItem("com.miribex.DVB.100Gems", "GlobalObjects", "IAPBought");
			
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
		}
		
		if(sender.name == "StoreItem_Buy2"){
			PluginsHelper.GetPlugin().BuyItem("com.miribex.DVB.300Gems", "GlobalObjects", "IAPBought");
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
		}
		
		if(sender.name == "btnRemoveAds"){
			PluginsHelper.GetPlugin().BuyItem("com.miribex.DVB.RemoveAds", "GlobalObjects", "IAPBought");
			
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
		}
		
		if(sender.name == "btnRestore"){
			PluginsHelper.GetPlugin().RestoreIAP("GlobalObjects", "IAPBought");
			
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
		}
		
		// rate
		if(sender.name == "StoreItem_Rate"){
			PluginsHelper.GetPlugin().Rate();
		}
	}
	
	
	private void RateClicked(){
		PluginsHelper.GetPlugin().Rate();
	}
	
	private void TrainClicked(){
		// Challenge becomes Easy, and any other mode is kept, so a free mode chosen earlier
		// survives.
		GameBase.Mode = GameBase.Mode==GameMode.Challenge?GameMode.Easy:GameBase.Mode;
		
		Application.LoadLevel("Games");	
	}
};
