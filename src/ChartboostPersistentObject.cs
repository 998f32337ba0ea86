using UnityEngine;

public class ChartboostPersistentObject : MonoBehaviour {


	void Start () {

		DontDestroyOnLoad(gameObject);
	}


	// No interstitial for the ad-free build or once the player has bought something.
	void ShowChartboostAd()
	{
		if(PlayerPrefs.GetString("appstore") == "noAds" || PlayerPrefs.GetInt("playerMadeAPurchase") == 1)
		{
			return;
		}

		Chartboost.showInterstitial("Default");
	}


	void ShowChartboostAd_invoked()
	{
		ShowChartboostAd();
	}

}
