using UnityEngine;

//Put on the camera: sends the touch messages to the object whose collider is under the pointer
public class TouchInput : MonoBehaviour {

	GameObject touched;

	void Update () {

		if (!Input.GetMouseButton (0) && !Input.GetMouseButtonUp (0)) {
			return;
		}

		Collider2D hit = Physics2D.OverlapPoint (camera.ScreenToWorldPoint (Input.mousePosition));
		GameObject obj = hit ? hit.gameObject : null;

		// The object held before loses the touch when the pointer leaves it.
		if (touched && touched != obj) {
			touched.SendMessage ("OnTouchExit", SendMessageOptions.DontRequireReceiver);
		}
		touched = Input.GetMouseButton (0) ? obj : null;

		if (obj) {
			if (Input.GetMouseButtonDown (0)) {
				obj.SendMessage ("OnTouchDown", SendMessageOptions.DontRequireReceiver);
			} else if (Input.GetMouseButtonUp (0)) {
				obj.SendMessage ("OnTouchUp", SendMessageOptions.DontRequireReceiver);
			} else {
				obj.SendMessage ("OnTouchStay", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
