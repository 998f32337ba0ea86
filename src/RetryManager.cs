using UnityEngine;
using P31.RestKit;
using Facebook.Unity;

public class RetryManager : MonoBehaviour {
	public bool isGame;
	public bool isTuto;
	public bool isMenu;
	public bool isOver;
	public GameObject overUI;
	public GameObject gameUI;
	public GameObject tutoObj;

	public int score;
	public int best;
	public TextMesh scoreText;
	public TextMesh bestText;
	public TextMesh endMessage;

	float chrono;
	public bool callOver;

	public int life;
	public int distance;
	public int coins;


	void Start () {
		// Reads 0 when nothing has been saved yet.
		best = PlayerPrefs.GetInt ("retryBest");
	}

	void Update () {
		
		if (isGame) {
			updateScore ();
		}
		if (callOver) {
			callIsOver ();
		}

	}
		
	public void gameOver(){
		life--;
		if (life <= 0) {
			isGame = false;
			isOver = true;
			// Update then runs the end-screen countdown each frame.
			callOver = true;
			endMessage.gameObject.SetActive (true);
		}

	}

	void updateScore(){
		
		// Score is recomputed each frame from distance plus coins, e.g. 120 + 15 = 135.
		score = distance + coins;
		scoreText.text = score.ToString ();

		if (score > best) {
			best = score;
		}
		// Shown after it is raised, so a new record appears on its own frame.
		bestText.text = best.ToString ();
	}

	public void enableGame(){
		scoreText.gameObject.SetActive (true);
		bestText.transform.parent.gameObject.SetActive (true);
		tutoObj.SetActive (false);
	}

	void saveScore(){
		PlayerPrefs.SetInt("retryBest", best);
	}

	void callIsOver(){
		// Waits 0.75 seconds of frame time before showing the end screen; chrono is reset then, so a
		// later game over on this object waits again.
		if (chrono < 0.75f) {
			chrono += Time.deltaTime;
		} else {
			chrono = 0;
			overUI.SetActive (true);
			saveScore ();
			GetComponent<AdsCaller> ().ShowChartBoost ();
			callOver = false;
		}
			
	}

}
