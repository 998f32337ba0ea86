/*
 * Each frame, eases the camera toward the position that would centre target in its viewport, using
 * SmoothDamp with dampTime; with no target the camera stays where it is.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour {
	
	public Transform target;
	public float dampTime = 0.15f;
	public Color col1;
	public Color col2;
	/// <summary>
	/// SmoothDamp updates this by reference, so it must persist between frames.
	/// </summary>
	private Vector3 velocity = Vector3.zero;

	float startPos = -2;
	float targetPos = 2;
	public float x = -2;

	public TextMesh text;
	public float finishLine;
	public float percentage;
	public Transform indicator;

	Vector3 pos;

	void Start () {
		pos = indicator.localPosition; }
	
	void Update ()
	{
		if (target)
		{

			Vector3 point = camera.WorldToViewportPoint(target.position);

			// Uses the viewport centre at the target's own depth, so delta does not change the
			// camera's depth from it.
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f , 0.5f, point.z));
			
			Vector3 destination = transform.position + delta;
	
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}

}
