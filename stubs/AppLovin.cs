// Stand-in for the AppLovin ad SDK: an interstitial shows (is printed) only once the SDK has been
// initialised with a key.
using UnityEngine;

public static class AppLovin
{
	static string key;
	static bool ready;
	public static void SetSdkKey(string sdkKey) { key = sdkKey; }
	public static void InitializeSdk() { ready = !string.IsNullOrEmpty(key); }
	public static void ShowInterstitial() { Engine.Print(ready ? "AppLovin interstitial" : "AppLovin: not initialised, no interstitial"); }
	internal static void Reset() { key = null; ready = false; }
}
