using UnityEngine;

public class teShuMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // One upward push of 800 at start; needs a Rigidbody2D.
        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 800);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
