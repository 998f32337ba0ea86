using UnityEngine.Audio;
using UnityEngine;

//Emits the smoke prefab at regular intervals while the mouse button is held
public class SmokeEmitter : MonoBehaviour {
	public GameObject smokePref;
	public float timeBetween;
	float chrono;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			chrono += Time.deltaTime;
			// While held, one puff spawns each time more than timeBetween seconds pass; resetting
			// to zero drops any leftover time.
			if (chrono > timeBetween) {
				chrono = 0;
				Instantiate(smokePref, transform.position, Quaternion.identity);
			}
		}
		// Releasing resets the timer, so a new press waits a full interval before its first puff.
		if (Input.GetMouseButtonUp (0)) {
			chrono = 0;		
			
		}
	}
}
