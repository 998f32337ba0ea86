using UnityEngine;

public class MainLevelManager : MonoBehaviour
{

		public int lastLevel;
		public GameObject gameLevelManager;
		
		// Use this for initialization
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update ()
		{
				
		}

		public void startLevel (int lvl){
				// StartLevel is sent by name. With DontRequireReceiver, a target without that
				// method is silently ignored.
				gameLevelManager.SendMessage ("StartLevel", lvl, SendMessageOptions.DontRequireReceiver);

		}
}
