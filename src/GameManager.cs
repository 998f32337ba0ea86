/*
 * Holds scene mode flags and UI references. In a menu scene, Start requests an AppLovin
 * interstitial through the AdsCaller fetched in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public bool isGame;
	public bool isTuto;
	public bool isMenu;

	public bool isOver;

	public GameObject overUI;

	public GameObject gameUI;
	public GameObject tutoObj;

	public AdsCaller adsCaller;

	void Awake()
	{
		adsCaller = GetComponent<AdsCaller>();
	}


	void Start () {
	

		if(isMenu)
		{
			adsCaller.ShowAppLovin();
		}

	}

	void Update () {
	
	}
}
