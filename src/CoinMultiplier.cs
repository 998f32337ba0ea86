/*
 * Keeps one copy across scene loads: each new copy is destroyed in Start unless Find returns that
 * copy for the name CoinMultiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinMultiplier : MonoBehaviour {



	public List<float> gameScores = new List<float>();


	// Use this for initialization
	void Awake () {
	


		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
	
		if(GameObject.Find("CoinMultiplier") != gameObject)
		{
			Destroy(gameObject);
		}

	}

	void Update () {
	
	}



	public void updateText()
	{


		GameObject.Find("CoinManager").SendMessage("Refresh");
		
		


	}

}
