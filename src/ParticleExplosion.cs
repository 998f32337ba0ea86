/*
 * On the first frame that canExplode is true, spawns partNum copies of pixPref here, each tinted
 * with one of two colours. It then clears the flag.
 */
using UnityEngine;

public class ParticleExplosion : MonoBehaviour {

	public GameObject pixPref;

	public GameObject parent;

	public float timer;
	public float exploTimer;
	float chrono;
	float exploChrono;
	public bool canExplode;

	public Color explosionColor1;
	public Color explosionColor2;

	public int partNum;


	void Start () {
		
	}
	
	void Update () {

		if(canExplode)
		{
			for(int i =0; i < partNum; i++)
			{
				GameObject newPix = Instantiate(pixPref, transform.position, transform.rotation) as GameObject;
				// With int arguments, Random.Range excludes the upper bound, so rand is 0 or 1
				// with even odds.
				int rand = Random.Range(0,2);
				
				if(rand == 0)
				{
					
					newPix.GetComponent<SpriteRenderer>().color = explosionColor1;
				}
				else
				{
					
					newPix.GetComponent<SpriteRenderer>().color = explosionColor2;
				}
			}
			
			canExplode = false;
		}
	}

}
