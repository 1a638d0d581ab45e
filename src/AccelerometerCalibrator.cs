using UnityEngine;

/// <summary>
/// Device tilt measured from the way the device was held when the scene started.
/// </summary>
public class AccelerometerCalibrator : MonoBehaviour {
	
	public static Vector3 CalliberatedInput;
	
	private Vector3 rest;
	
	// Use this for initialization
	void Start () {
		rest = Input.acceleration;
		CalliberatedInput = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		CalliberatedInput = Input.acceleration - rest;
	}
}
