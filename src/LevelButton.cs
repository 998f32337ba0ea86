/*
 * Stores a level number and sends it to lvlMgr.startLevel on setLevel.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
	public int levelNum;
	
	public MainLevelManager lvlMgr;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void setLevel()
	{
		lvlMgr.startLevel(levelNum);
	}
}
