using UnityEngine;

public class CoinManager : MonoBehaviour {


	void Start () {

		Refresh();
	}


	// Shows the coins that purchases credit.
	public void Refresh()
	{
		GetComponent<TextMesh>().text = PlayerPrefs.GetInt("totalCoins").ToString();
	}

}
