using UnityEngine;


public class CameaScale : MonoBehaviour
{
	/// <summary>
	/// Start is called on the frame when a script is enabled just before
	/// any of the Update methods is called the first time.
	/// </summary>
	void Start()
	{
		// Needs a Camera on this GameObject; without one, GetComponent returns null and this line
		// throws.
		gameObject.GetComponent<Camera>().orthographicSize = 12.12f;
	}

}
