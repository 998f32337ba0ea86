/*
 * Public handlers for UI buttons: scene loading, quitting, opening links, and store-specific
 * promo, more-games and rating pages. The store is picked from the PlayerPrefs "appstore" string,
 * which must be exactly "google", "amazon" or "ios". Any other value, including an unset key, only
 * logs that value. RemoveAds only logs.
 */
using UnityEngine;

public class GenericButtons : MonoBehaviour {
	public string googlePromo;
	public string iosPromo;
	public string amazonPromo;
	public void LoadScene( string sceneName) {
		// Contains is a case-sensitive substring test, so any scene name holding "this" reloads
		// the current scene.
		if (sceneName.Contains ("this")) {
			// Reloads by the index of the scene that is loaded now.
			Application.LoadLevel(Application.loadedLevel);
		}
		else{
			Application.LoadLevel(sceneName); 
		}
	}
	public void ExitGame() {
		Debug.Log ("Exiting the game");
		Application.Quit();
	}
	public void OpenURL(string url) {
		Application.OpenURL(url);
	}
	public void openPromo() {
		if (PlayerPrefs.GetString ("appstore") == "google") {
			Application.OpenURL (googlePromo);
		} else if (PlayerPrefs.GetString ("appstore") == "amazon") {
			Application.OpenURL (amazonPromo);
		} else if (PlayerPrefs.GetString ("appstore") == "ios") {
			Application.OpenURL (iosPromo);
		} else {
			Debug.Log(PlayerPrefs.GetString("appstore"));
		}
	}
	public void MoreGame() {
		if (PlayerPrefs.GetString ("appstore") == "google") {
			// Here the URL itself is also read from PlayerPrefs, under a key for each store.
			Application.OpenURL (PlayerPrefs.GetString ("moreGamesPage_googlePlay"));
		} else if (PlayerPrefs.GetString ("appstore") == "amazon") {
			Application.OpenURL (PlayerPrefs.GetString ("moreGamesPage_amazon"));
		} else if (PlayerPrefs.GetString ("appstore") == "ios") {
			Application.OpenURL (PlayerPrefs.GetString ("moreGamesPage_ios"));
		} else {
			Debug.Log(PlayerPrefs.GetString("appstore"));
		}
	}
	public void RateGame() {
		if (PlayerPrefs.GetString ("appstore") == "google") {
			Application.OpenURL (PlayerPrefs.GetString ("rateGameLink_googlePlay"));
		} else if (PlayerPrefs.GetString ("appstore") == "amazon") {
			Application.OpenURL (PlayerPrefs.GetString ("rateGameLink_amazon"));
		} else if (PlayerPrefs.GetString ("appstore") == "ios") {
			Application.OpenURL (PlayerPrefs.GetString ("rateGameLink_ios"));
		} else {
			Debug.Log(PlayerPrefs.GetString("appstore"));
		}
	}
	public void ShowChartBoostOnExit() {
		Debug.Log("exit game tapped");

		// GameObject.Find needs an active object with exactly this name, or the chained call
		// throws.
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		// Invoke finds ExitGame by its string name, so renaming that method breaks this silently;
		// the quit runs two seconds after the broadcast.
		Invoke ("ExitGame", 2.0f);
	}
	public void RemoveAds() {
		Debug.Log("remove ads");

	}
	public void OpenGamePromotion(string name) {
		// Names are tested in this order and the first substring match wins; a matched name with
		// an unknown store opens nothing.
		if (name.Contains ("talrono")) {
			if (PlayerPrefs.GetString ("appstore") == "google") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME1_GOOGLE");
			} else if (PlayerPrefs.GetString ("appstore") == "amazon") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME1_AMAZON");
			} else if (PlayerPrefs.GetString ("appstore") == "ios") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME1_IOS");
			}
		} else if (name.Contains ("sniper")) {
			if (PlayerPrefs.GetString ("appstore") == "google") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME2_GOOGLE");
			} else if (PlayerPrefs.GetString ("appstore") == "amazon") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME2_AMAZON");
			} else if (PlayerPrefs.GetString ("appstore") == "ios") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME2_IOS");
			}
		} else if (name.Contains ("escape")) {
			if (PlayerPrefs.GetString ("appstore") == "google") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME3_GOOGLE");
			} else if (PlayerPrefs.GetString ("appstore") == "amazon") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME3_AMAZON");
			} else if (PlayerPrefs.GetString ("appstore") == "ios") {
				Application.OpenURL ("http://ad.apps.fm/PROMO_LINK_ID_GAME3_IOS");
			}
		} else {
			Debug.Log("name can't be found");
			// Any unmatched name falls back to the store rating page.
			RateGame();
		}
		

	}
}
