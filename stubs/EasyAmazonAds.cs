// Stand-in for the Amazon Mobile Ads plug-in (EasyAmazonAdsManager): it prints the banner it would
// show or hide.
using UnityEngine;

public enum AmazonBannerSize { Banner }
public enum AmazonBannerPlacement { DockedBottom }

public static class EasyAmazonAdsManager
{
	static string appKey;
	public static bool isFixedSize;
	public static void Init(string key, AmazonBannerSize size, AmazonBannerPlacement placement, bool testing, bool logging) { appKey = key; }
	public static void ShowBanner() { Engine.Print("Amazon banner shown, app key " + appKey); }
	public static void HideBanner() { Engine.Print("Amazon banner hidden"); }
}
