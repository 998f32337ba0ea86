/*
 * Stores the inspector key in PlayerPrefs, hands it to AppLovin and initializes the SDK. The log
 * only reports whether a key is set.
 */
using UnityEngine;

public class setApplovin : MonoBehaviour {

	public string applovin_key;

	// Use this for initialization
	void Start () {


		//setting up AppLovin
		print("ze");
		PlayerPrefs.SetString("appLovinSDKkey", applovin_key);
		AppLovin.SetSdkKey(PlayerPrefs.GetString("appLovinSDKkey"));
		print("Apploving pref : " + (string.IsNullOrEmpty(PlayerPrefs.GetString("appLovinSDKkey")) ? "not set" : "set"));
		AppLovin.InitializeSdk();
	}
	
	
}
