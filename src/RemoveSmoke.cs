using UnityEngine;

public class RemoveSmoke : MonoBehaviour {

	/// <summary>
	/// Destroys the whole smoke object, not only this component.
	/// </summary>
	public void RemoveAtEnd()
	{

		Destroy (this.gameObject);
		//Can be used to remove the smoke at specific times	
	}
}
