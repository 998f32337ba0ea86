/*
 * Shows a docked banner from the Amazon ads plugin only when appstore is "amazon" and no purchase
 * has been recorded, and then keeps the object alive across scene loads.
 */
using UnityEngine;

public class AmazonAdsPersistentObject : MonoBehaviour {

	public AmazonBannerPlacement amazonBannerPlacement = AmazonBannerPlacement.DockedBottom;


	// Use this for initialization
	void Start () {


		// "noAds" and every value other than "amazon" return before any banner setup.
		if(PlayerPrefs.GetString("appstore") == "noAds")
		{
			return;
		}
		else
			if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			//NOP
		}
		else
		{
			return;
		}





		
		// The purchase handler in IAPPersistentObject sets this flag to 1, so buyers get no banner
		// on later starts.
		if(PlayerPrefs.GetInt("playerMadeAPurchase") == 1)
		{
			return;
		}





		
		DontDestroyOnLoad(gameObject);

		
		//setting up Amazon Ads
		Debug.Log("################# Amazon ads ID: " + PlayerPrefs.GetString("amazon_amazonAdsID"));
		EasyAmazonAdsManager.Init(PlayerPrefs.GetString("amazon_amazonAdsID"), AmazonBannerSize.Banner, amazonBannerPlacement, false, false);
		
		EasyAmazonAdsManager.isFixedSize = true;
		
		
		EasyAmazonAdsManager.ShowBanner();

		
	
	}
	


}
