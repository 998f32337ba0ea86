/*
 * Routes UI requests to ads and store pages. Interstitials are requested by broadcasting to a
 * scene object named ChartboostPersistentObject, or by calling AppLovin directly. The more-games
 * and rate links open a URL stored under a per-store PlayerPrefs key, and the store is picked by
 * the "appstore" value. The exit path asks for an ad and then quits three seconds later.
 */
using UnityEngine;

public class AdsCaller : MonoBehaviour {

	public void ShowChartBoost()
	{

		// BroadcastMessage delivers the call to every component on that object and its children
		// that has a method of this name.
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd");

		
	}


	public void ShowChartBoostOnExit()
	{
		Debug.Log("exit game tapped");



		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		
		
		
		
		// The delay gives the exit ad time to appear before the quit. Invoke finds ExitGameNow by
		// its name, so renaming that method breaks this call silently.
		Invoke("ExitGameNow",3f);
		
	}
	
	
	void ExitGameNow()
	{
		
		Debug.Log("Exiting the game");
		
		Application.Quit();
	}




	public void ShowAppLovin()
	{
		Debug.Log("show appLovin");
		
		AppLovin.ShowInterstitial();
	}




	
	
	
	
	public void MoreGame () {
		


		

		// Any appstore value other than the three listed opens nothing and is only logged.
		if(PlayerPrefs.GetString("appstore") == "google")
		{
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));
			
		}
		else
			if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));
			
		}
		else
			if(PlayerPrefs.GetString("appstore") == "ios")
		{
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
			
		}
		else
		{
			
			Debug.Log(PlayerPrefs.GetString("appstore"));
			
		}

	}
	

	
	public void RateGame()
	{
		

		
		if(PlayerPrefs.GetString("appstore") == "google")
		{
			
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
			
		}
		else
			if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
			
		}
		else
			if(PlayerPrefs.GetString("appstore") == "ios")
		{
			
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
			
		}
		else
		{
			Debug.Log(PlayerPrefs.GetString("appstore"));
			
			
		}
		
		
	}
}
