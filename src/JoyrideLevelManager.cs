/*
 * Spawns level prefabs from levelList, using 1-based level numbers, and hands the level to
 * JoyrideManager, which sets up the UI and background. Play begins 0.2 seconds later through
 * startGame. Awake raises lastLevel to the saved "retryLastLevel" and copies it to
 * MainLevelManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class JoyrideLevelManager : MonoBehaviour {

	public int lastLevel;
	public JoyrideManager manager;

	[HideInInspector]
	public GameObject currentLevel;

	public List<GameObject> objToDelete = new List<GameObject>();
	public List<GameObject> objToShow = new List<GameObject>();

	public List<GameObject> levelList = new List<GameObject>();

	void Awake () 
	{
		
		if(PlayerPrefs.GetInt("retryLastLevel") > lastLevel)
		{
			lastLevel = PlayerPrefs.GetInt("retryLastLevel");
		}

		GetComponent<MainLevelManager>().lastLevel = lastLevel;
	}

	void Start () {

		manager = GetComponent<JoyrideManager>();
		
	}
	
	void Update () {
	
	}

	public void startGame()
	{
		manager.isGame = true;
		
	}

	public void StartLevel (int lvl){

		if(currentLevel)
		{
			Destroy(currentLevel);
		}

		// A positive lvl spawns that level, so lvl 3 uses levelList[2]. Zero or less replays
		// manager.level, and once manager.level runs past the list, the scene reloads instead.
		if(lvl>0)
		{
			currentLevel = Instantiate(levelList[lvl-1]) as GameObject;
			manager.level = lvl;
			manager.startLevel();
			Invoke("startGame",0.2f);

		}
		else
		{
			if((manager.level-1) < levelList.Count)
			{
			currentLevel = Instantiate(levelList[manager.level-1]) as GameObject;
			manager.startLevel();
			Invoke("startGame",0.2f);
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}

		// These objects are hidden and shown after every call, whichever branch ran.
		for(int i =0; i < objToDelete.Count; i++)
		{
			objToDelete[i].SetActive(false);
		}

		for(int j=0; j < objToShow.Count; j++)
		{
			objToShow[j].SetActive(true);
		}
		

	}
}
