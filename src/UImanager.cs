/*
 * Button handlers for BasicUIButton. Play reloads the current scene, and exit loads TheMenu. The
 * tutorial handler switches GameManager flags. Rate and more use GameManager's AdsCaller.
 */
using UnityEngine;

public class UImanager : MonoBehaviour {
	
	GameManager manager;

	public bool isMenu;

	AdsCaller adsCaller;

	void Start () {

		manager = GetComponent<GameManager>();

	}
	

	public void PlayButton()
	{

		Application.LoadLevel(Application.loadedLevel);
		
	}

	public void TutoButton()
	{	
		manager.isTuto = false;
		manager.isGame = true;
		manager.tutoObj.SetActive(false);
	}

	public void ExitButton()
	{
		
		Application.LoadLevel("TheMenu");
		
	}

	public void RateButton()
	{
		manager.adsCaller.RateGame();

	}

	public void MoreButton()
	{
		manager.adsCaller.MoreGame();

	}


}
