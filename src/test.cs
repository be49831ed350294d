using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // One downward push of 100 at start.
        GetComponent<Rigidbody2D>().AddForce(Vector2.down * 100);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing the left button stops the body.
            GetComponent<Rigidbody2D>().Sleep();
        }
    }
}
