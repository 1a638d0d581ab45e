using UnityEngine;

public class RotateCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed amount per frame, so speed depends on frame rate: at 60 fps about 6
		// degrees per second.
		transform.Rotate(0, 0.099999994f, 0);
	}
}
