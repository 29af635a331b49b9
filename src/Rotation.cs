using UnityEngine;

public class Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Frame-based turn, 5 degrees per frame, so the spin speed follows the frame rate.
		transform.Rotate(0f,0f,-5f);

	}
}
