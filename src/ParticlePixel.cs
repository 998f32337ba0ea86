using UnityEngine;

public class ParticlePixel : MonoBehaviour {


	public Color color;
	SpriteRenderer sprite;

	float moveSpeed;
	float colorSpeed;

	float scale;

	public Transform target;

	//ParticlePixel is this movement of the sparks that appear when the plane explodes
	//it randomizes spin, speed, fading and scale

	public Vector2 speedAmounts;
	public Vector2 scaleAmounts;
	public Vector2 colorAmounts;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();

		color = sprite.color;

		//This code randomly rotates the pixel
		float randAngle = Random.Range(0,360);
		// Translate moves along local up, so this random spin also sets the direction each spark
		// flies.
		transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z + randAngle);

		moveSpeed = Random.Range(speedAmounts.x, speedAmounts.y);

		//Randomize the color speed
		colorSpeed = Random.Range(colorAmounts.x, colorAmounts.y);

		//Randomize the scale
		scale = Random.Range(scaleAmounts.x, scaleAmounts.y);
		Vector3 newScale = new Vector3(scale,scale,scale);
		transform.localScale = newScale;
	
	}
	
	// Update is called once per frame
	void Update () {
		//This is used to move the sparks
		transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);

		// Alpha falls by colorSpeed per second, so a fully opaque spark with colorSpeed 0.5 fades
		// out in two seconds.
		color.a -= (colorSpeed * Time.deltaTime);
		sprite.color = color;

		// If colorAmounts lets colorSpeed be zero or less, alpha never falls and the spark is
		// never destroyed.
		if(color.a <= 0)
		{
			Destroy(this.gameObject);
		}
	}
}
