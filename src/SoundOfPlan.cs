using UnityEngine;

//The script that is attached to the Plane to play all of the plane audio clips
public class SoundOfPlan : MonoBehaviour {
	public AudioClip launch;
	public AudioClip fly;
	public AudioClip smash;
	public AudioClip coin;
	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
		}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0))
		{
			// Each press plays the launch clip once at the listener, apart from this source,
			// and restarts the looping fly clip from silence, to be faded in while held.
			AudioSource.PlayClipAtPoint(launch, Camera.main.transform.position, 1.0f);
			audio.volume = 0;
			audio.loop = true;
			audio.clip = fly;
			audio.Play ();
		}
		if (Input.GetMouseButton (0))
		{
			flyAudioUp();
		}
		else{
			flyAudioDown();
		}
		
	}

	void flyAudioUp()
	{
			// Pitch follows the parent's rigidbody speed: 10 units per second gives pitch 1.
			audio.pitch = transform.parent.rigidbody2D.velocity.magnitude * 0.1f;

			// Fades in at one unit per second, reaching full volume after a second of holding.
			if(audio.volume < 1)
			audio.volume += 1.0f * Time.deltaTime;
			else
				audio.volume = 1;

	}

	void flyAudioDown()
	{
		audio.clip = fly;
		
		//plays audio if isn't playing
		if(!audio.isPlaying && audio.volume > 0)
		{
			audio.Play ();
		}
		
		// Fades out twice as fast as it fades in, then stops at zero.
		if(audio.volume > 0)
			audio.volume -= 2.0f * Time.deltaTime;
		else
		{
			audio.volume = 0;
			audio.Stop ();
		}
	}
}
