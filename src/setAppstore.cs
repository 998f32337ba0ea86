/*
 * Copies the store choice and the store links set on this component into PlayerPrefs in Awake,
 * each under a key with the same name as its field. Other scripts then read them by key instead of
 * finding this object.
 */
using UnityEngine;

public class setAppstore : MonoBehaviour {

	public string appstore;
	public string moreGamesPage_googlePlay;
	public string moreGamesPage_amazon;
	public string moreGamesPage_ios;
	public string rateGameLink_googlePlay;
	public string rateGameLink_amazon;
	public string rateGameLink_ios;
	public string amazon_amazonAdsID;

	// In Awake, so that the store settings are set before the Starts that read them.
	void Awake () {

		// A field left null is stored as null, and this host's GetString reads that back as the
		// empty string.
		PlayerPrefs.SetString("appstore", appstore);
		PlayerPrefs.SetString("moreGamesPage_googlePlay", moreGamesPage_googlePlay);
		PlayerPrefs.SetString("moreGamesPage_amazon", moreGamesPage_amazon);
		PlayerPrefs.SetString("moreGamesPage_ios", moreGamesPage_ios);
		PlayerPrefs.SetString("rateGameLink_googlePlay", rateGameLink_googlePlay);
		PlayerPrefs.SetString("rateGameLink_amazon", rateGameLink_amazon);
		PlayerPrefs.SetString("rateGameLink_ios", rateGameLink_ios);
		PlayerPrefs.SetString("amazon_amazonAdsID", amazon_amazonAdsID);
	}
}
