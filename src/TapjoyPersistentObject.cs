/*
 * Holds only ray, hit and text fields, and defines no methods.
 */
using UnityEngine;

public class TapjoyPersistentObject : MonoBehaviour {







	Ray ray;
	RaycastHit rayCastHit;






	public TextMesh getTapPointsText;




}
