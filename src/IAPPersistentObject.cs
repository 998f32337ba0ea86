/*
 * Handles in-app purchases for the store named by the "appstore" PlayerPrefs value. Start keeps
 * the object alive across scenes. It then either initializes Google billing, or asks the Amazon
 * server for item data five seconds later. OnEnable and OnDisable attach and detach handlers for
 * both stores' events, whichever store is active. Successful purchase or consume events end in
 * DoPurchaseSuccessfulImplementation, which records the purchase, hides banners and credits coins
 * by product ID. Failures are logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPPersistentObject : MonoBehaviour {


	/// <summary>
	/// These IDs are passed to queryInventory once Google reports that billing is supported.
	/// </summary>
	public string[] googleIABProductIDs;
	public string[] iTunesProductIDs;
	/// <summary>
	/// These IDs are sent in the Amazon item data request that Start schedules.
	/// </summary>
	public string[] amazonProductIDs;

    public string googleBase64Key = string.Empty;

    /// <summary>
    /// Set to true or false by the two Google billing support callbacks.
    /// </summary>
    bool billingIsSupported;




	// Use this for initialization
	void Start () {
	




		// Keeps the object alive so that store callbacks arriving after a scene change still reach
		// these handlers.
		DontDestroyOnLoad(gameObject);


		if(PlayerPrefs.GetString("appstore") == "google")
		{

			// Google answers asynchronously through billingSupportedEvent or
			// billingNotSupportedEvent. The supported case goes on to query the inventory.
			GoogleIAB.init(googleBase64Key);

		}
		else
			if(PlayerPrefs.GetString("appstore") == "amazon")
		{
			// Invoke calls the method by name after five seconds. Results come back through
			// itemDataRequestFinishedEvent or itemDataRequestFailedEvent.
			Invoke("GetListOfSKUsFromAmazonServer", 5f);

		}
		else
		{
			// Any other appstore value sets up no billing, but the object stays persistent and
			// subscribed.
			return;
		}


	
	}


	/// <summary>
	/// Subscribes to both stores' events regardless of which store is active. Every += here needs
	/// its matching -= in OnDisable, because the static events otherwise keep holding a delegate to
	/// this instance after it is destroyed.
	/// </summary>
	void OnEnable()
	{
				// Google IAB Manager Event Listener - Sign Up
                GoogleIABManager.billingSupportedEvent += billingSupportedEvent; 
                GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent; 
                GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
                GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
                GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
                GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
                GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
                GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
                GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
				
				AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
				AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
				AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent_amazon;
				AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
				AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
				AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
				AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
				AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
	}


	
	void OnDisable()
	{
				// Google IAB Manager Event Listener - Unsubscribe
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent; 
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent; 
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		
		
		AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent_amazon;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
	}



	/// <summary>
	/// Starts a purchase on the store named by appstore. For Google, consumeProduct is requested
	/// right after purchaseProduct. Other appstore values do nothing.
	/// </summary>
	void TryToConsumeProduct(string productIDIN)
	{


		Debug.Log ("############" + productIDIN);


		if(PlayerPrefs.GetString("appstore") == "amazon")
		{

			Debug.Log ("Amazon purchase");

			
			AmazonIAP.initiatePurchaseRequest(productIDIN);

		}
		else
			if(PlayerPrefs.GetString("appstore") == "google")
		{

			Debug.Log ("Google purchase");

			GoogleIAB.purchaseProduct(productIDIN);
			GoogleIAB.consumeProduct(productIDIN);
		}

	}

	void TryToRestorePurchases()
	{

		Debug.Log ("TryToRestorePurchases() called");
	}





    /// <summary>
    /// Records that billing is supported and queries googleIABProductIDs. The answer arrives in
    /// queryInventorySucceededEvent or queryInventoryFailedEvent.
    /// </summary>
    void billingSupportedEvent() 
    { 

	Debug.Log("######################### billingSupportedEvent");
	billingIsSupported = true;
	GoogleIAB.queryInventory( googleIABProductIDs ); 
        
    } 
   
	  
	  
	  void billingNotSupportedEvent( string error ) 
	  {

		Debug.Log("######################## billingNotSupportedEvent: " + error);
		billingIsSupported = false;
	  } 
	  
	  
	  /// <summary>
	  /// Only logs the counts and dumps both lists with the Prime31 helper. Purchases the user
	  /// already owns are not credited here.
	  /// </summary>
	  void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) 
                        { 
	

		Debug.Log(string.Format( "################# queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject(purchases);Prime31.Utils.logObject(skus);
	

        } 

	  
	  
	  void queryInventoryFailedEvent(string error)
	  {
		Debug.Log("queryInventoryFailedEvent: " + error);

		
	  }
	  
	  
	  void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	  {
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);

		
	  } 
	  
	  
	  /// <summary>
	  /// Credits coins by purchase.productId. The same helper is also reached from
	  /// consumePurchaseSucceededEvent and from the Amazon purchaseSuccessfulEvent.
	  /// </summary>
	  void purchaseSucceededEvent(GooglePurchase purchase) 
	  {

		Debug.Log("########################## purchaseSucceededEvent: " + purchase);

		DoPurchaseSuccessfulImplementation(purchase.productId);




		
	  }
	  
	  
	  /// <summary>
	  /// Google purchase failures are only logged. The Amazon failure handler also calls
	  /// DoThingsWhenIAPUnsuccessfulOrCancelled.
	  /// </summary>
	  void purchaseFailedEvent(string error, int response)
	  {
		Debug.Log("purchaseFailedEvent: " + error + response);
		
		
	  } 


		
	  void consumePurchaseSucceededEvent(GooglePurchase purchase)
	  {

		Debug.Log("consumePurchaseSucceededEvent: " + purchase);

		DoPurchaseSuccessfulImplementation(purchase.productId);

		
	  }


	  void consumePurchaseFailedEvent(string error)
	  {
		Debug.Log("consumePurchaseFailedEvent: " + error);
		
		
	  }


	
	/// <summary>
	/// Invoked by name from Start, and only for the Amazon store.
	/// </summary>
	void GetListOfSKUsFromAmazonServer()
	{
			AmazonIAP.initiateItemDataRequest(amazonProductIDs);
	}




		
      void itemDataRequestFailedEvent()
     {		

		Debug.Log("############# itemDataRequestFailedEvent() called");
		AmazonIAP.Log("itemDataRequestFailedEvent");
     }			
					
    /// <summary>
    /// Only logs how many SKUs were unavailable and how many items came back.
    /// </summary>
    void itemDataRequestFinishedEvent( List<string> unavailableSkus, List<AmazonItem>  availableItems )
    {		
	 

		
		Debug.Log("############# itemDataRequestFinishedEvent() called");
		AmazonIAP.Log("itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count );	 
		
	
     }
 
    /// <summary>
    /// Separate from the Google purchaseFailedEvent handler, which takes an error and a response
    /// code. This one receives only a reason string.
    /// </summary>
    void purchaseFailedEvent_amazon( string reason )
    {		
		AmazonIAP.Log("purchaseFailedEvent: " + reason);





		DoThingsWhenIAPUnsuccessfulOrCancelled();
    }			
					
    /// <summary>
    /// Credits coins by receipt.sku through the same helper that the Google path uses.
    /// </summary>
    void purchaseSuccessfulEvent(AmazonReceipt receipt)					
    {	
		AmazonIAP.Log("purchaseSuccessfulEvent: " + receipt );	


		DoPurchaseSuccessfulImplementation(receipt.sku);

		
             
    }

    void purchaseUpdatesRequestFailedEvent()
    {		
		AmazonIAP.Log("purchaseUpdatesRequestFailedEvent");
    }			
					
    /// <summary>
    /// Logs the number of revoked SKUs and each receipt. Revoked SKUs are not taken away here.
    /// </summary>
    void purchaseUpdatesRequestSuccessfulEvent(List<string>  revokedSkus, List<AmazonReceipt> receipts)					
    {
		AmazonIAP.Log("purchaseUpdatesRequestSuccessfulEvent. revoked skus: " + revokedSkus.Count);
		
		for( int i = 0; i < receipts.Count; i++ )
			AmazonIAP.Log( receipts[i].ToString() );
	 
    }

    void onSdkAvailableEvent(bool isTestMode)
    {
		AmazonIAP.Log("################### onSdkAvailableEvent. isTestMode: " + isTestMode );
	
    }
  
	
	void onGetUserIdResponseEvent(string userId)
    {
		AmazonIAP.Log("onGetUserIdResponseEvent: " + userId);
    }



	//DoPurchaseSuccessfulImplementation-------------------------------------------------------------
	void DoPurchaseSuccessfulImplementation(string productIDIN)
	{


		// AmazonAdsPersistentObject.Start reads this flag and skips the banner on later starts
		// once it is 1. It is set before the product ID is checked, so any successful product
		// turns ads off.
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);

		// Hides both banners for the current session, whichever store made the sale.
		EasyAmazonAdsManager.HideBanner();
		AdMobAndroid.destroyBanner();

		// The coin amount depends on an exact product ID match. For example, "300cadecoins" with
		// 50 saved coins leaves totalCoins at 350, since a missing key reads as 0. An unmatched ID
		// adds no coins.
		if(productIDIN == "100cadecoins")
		{
			

						PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 100);

		}
		else if(productIDIN == "300cadecoins")
		{
			

			
			PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 300);
			
		}
		else if(productIDIN == "1000cadecoins")
		{
			

			
			PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 1000);
			
		}
		else if(productIDIN == "3000cadecoins")
		{
			

			
			PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 3000);
			
		}
		else if(productIDIN == "10000cadecoins")
		{
			

			
			PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 10000);
			
		}


	}



	/// <summary>
	/// Called only from the Amazon failure handler, and it does nothing.
	/// </summary>
	void DoThingsWhenIAPUnsuccessfulOrCancelled()
	{
		//NOP

	}

}
