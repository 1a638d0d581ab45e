using UnityEngine;

/// <summary>
/// The level's gun. It opens shooting when the level starts, and a touch on a deer shoots it: in the
/// head when the collider hit is tagged "Head", else in the body.
/// </summary>
public class Gun : MonoBehaviour {

	public static bool allowShoot;

	// Use this for initialization
	void Start () {
		allowShoot = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!allowShoot || GamePlayScript.pause || GamePlayScript.levelClear || GamePlayScript.gameOver)
			return;
		
		foreach (Touch touch in Input.touches) {
			RaycastHit hit;
			if (touch.phase != TouchPhase.Began || !Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit))
				continue;
			
			// The collider may be a child of the deer, such as its head.
			Transform t = hit.transform;
			while (t != null && t.GetComponent<AnimalBehavior>() == null)
				t = t.parent;
			if (t != null)
				t.GetComponent<AnimalBehavior>().Shot(hit.collider.tag == "Head");
		}
	}
}
