using UnityEngine;

public class RemoveAdsBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A true value from GetAds hides this button, because ads are already removed.
		if(DataHelper.GetAds()){
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void RemoveAdsClicked(){
		PluginsHelper.GetPlugin().BuyItem("com.miribex.DVB.RemoveAds", "GlobalObjects", "IAPBought");
			
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();	
	}
}
