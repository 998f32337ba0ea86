// Stand-in for the Chartboost ad SDK: it prints the interstitial it would show.
using UnityEngine;

public static class Chartboost
{
	public static void showInterstitial(string location) { Engine.Print("Chartboost interstitial " + location); }
}
