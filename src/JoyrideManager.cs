/*
 * Runs the level flow. startLevel picks a background, shows the in-game UI and sets isGame. doWin
 * advances and saves the level, resets attempts and life icons, and shows the next-level UI with
 * an ad. gameOver spends an attempt and dims its icon, and on the last attempt shows game-over and
 * an ad. Escape reloads the scene during play, and otherwise starts the exit ad and quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class JoyrideManager : MonoBehaviour {

	public bool isGame;
	public bool callOver;
	public bool isWin;

	public GameObject tuto;

	public GameObject startUI;
	public GameObject overUI;
	public GameObject inGameUI;
	public GameObject nextLvlUI;
	 
	public int level;
	JoyrideLevelManager lvlManager;

	public int attempts;
	public int distance;

	public Text levelText;

	public Sprite bg1;
	public Sprite bg2;
	public Sprite bg3;
	public SpriteRenderer background;

	public List<AudioClip> hitList = new List<AudioClip>();

	public List<Image> lifeImageList = new List<Image>();

	void Start () {
		lvlManager = GetComponent<JoyrideLevelManager>();
	}
	
	void Update () {

		if(isGame)
		{

			if(tuto)
			if(tuto.activeSelf && Input.GetMouseButtonDown(0))
			{
				tuto.SetActive(false);
			}

			if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel(Application.loadedLevel);
		}
		else
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				
				GetComponent<AdsCaller>().ShowChartBoostOnExit();
				
			}
		}
	}

	public void externalInvoke(string methodName, float time)
	{
		Invoke(methodName, time);
	}
	
	public void startLevel()
	{
		
		// Levels up to 8 use bg1, 9 to 16 use bg2, and 17 and up use bg3. For example, level 12
		// gets bg2.
		if(level <9)
		{
			background.sprite = bg1;
		}
		else if(level>8 && level <17)
		{
			background.sprite = bg2;
		}
		else if(level>16)
		{
			background.sprite = bg3;
		}
		
		startUI.SetActive(false);
		overUI.SetActive(false);
		nextLvlUI.SetActive(false);
		inGameUI.SetActive(true);
		
		isWin = false;
		isGame = true;
		levelText.text = "LEVEL: "+level;


	}


	void saveLevel()
	{

		// retryLastLevel only grows, so replaying an earlier level keeps the saved progress.
		if(PlayerPrefs.GetInt("retryLastLevel") < level)
		{
			PlayerPrefs.SetInt("retryLastLevel",level);
		}
	}

	public IEnumerator doWin()
	{
		

		inGameUI.SetActive(false);
		// Half a second passes between hiding the in-game UI and showing the next level. doWin
		// must be started with StartCoroutine for this wait to run.
		yield return new WaitForSeconds(0.5f);
		nextLvlUI.SetActive(true);

		level++;
		saveLevel();
		
		attempts=5;
		
		for (int i = 0; i<lifeImageList.Count; i++) 
		{
			
			lifeImageList[i].color = new Color(1,1,1,1);
			
		}

		nextLvlUI.SetActive(true);

		GetComponent<AdsCaller>().ShowChartBoost();

	}


	public void gameOver()
	{
		if(attempts>1)
		{
			attempts--;
			
			// attempts serves as both the counter and the icon index. With 5 attempts, the first
			// loss dims lifeImageList[4].
			lifeImageList[attempts].color = new Color(1,1,1,0.1f);
			
		}
		else
		{
			
			attempts--;
			lifeImageList[attempts].color = new Color(1,1,1,0.1f);
			
			overUI.SetActive(true);
			
			GetComponent<AdsCaller>().ShowChartBoost();
		}
	}


}
