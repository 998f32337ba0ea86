/*
 * Turns a ButtonOLD release into an action. Each frame it polls the button's isUp flag and calls
 * the UImanager method for each enabled flag. It can also toggle the recording object and its
 * sprite, or open a store link. It then clears isUp, so one release acts only once. Several flags
 * may be set, and each one runs in order.
 */
using UnityEngine;
using System.Collections.Generic;
public class BasicUIButton : MonoBehaviour {

	ButtonOLD button;
	public bool isPlay;
	public bool isTuto;
	public bool isExit;
	public bool isRate;
	public bool isMore;
	public bool isEveryPlay;
	public bool isPromote;
	public GameObject everyPlayObject;

	UImanager uiManager;

	public Sprite onRecord;
	public Sprite offRecord;
	public int StoreID;
	string storeURL;

	public List<string> storeList = new List<string>();


	void Start () {
		button = GetComponent<ButtonOLD>();
		uiManager = GameObject.FindWithTag("Manager").GetComponent<UImanager>();
		if(isPromote)
		{
			// When isPromote is set, StoreID must be a valid index into storeList. The URL is read
			// once, here.
			storeURL = storeList[StoreID];
		}
	}
	
	void Update () {

		if(button.isUp)
		{
			if(isPlay) uiManager.PlayButton();
			if(isTuto) uiManager.TutoButton();
			if(isExit) uiManager.ExitButton();
			if(isRate) uiManager.RateButton();
			if(isMore) uiManager.MoreButton();
			if(isEveryPlay)
			{
				if(everyPlayObject.activeSelf)
				{
					everyPlayObject.SetActive(false);
					GetComponent<SpriteRenderer>().sprite = onRecord;
				}
				else
				{
					everyPlayObject.SetActive(true);
					GetComponent<SpriteRenderer>().sprite = offRecord;
				}
			}

			if(isPromote)
			{
				Application.OpenURL(storeURL);
			}
			
			button.isUp = false;
		}
	}
}
