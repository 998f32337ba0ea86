// Stand-in for the AdMob Android plug-in: it prints the banner it would destroy.
using UnityEngine;

public static class AdMobAndroid
{
	public static void destroyBanner() { Engine.Print("AdMob banner destroyed"); }
}
