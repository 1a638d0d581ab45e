using UnityEngine;

/// <summary>
/// A deer. Once sent running it follows its run points and gets away past the last one; a shot that
/// the level counts kills it and brings the level's kill target down.
/// </summary>
public class AnimalBehavior : MonoBehaviour {
	
	public Transform[] walkPoints;
	public Transform[] runningPoints;
	public Transform[] shotTextPoints;
	public GameObject canvas;
	
	public bool headShot = true;
	public bool bodyShot = true;
	
	public float runSpeed = 8f;
	
	private bool running;
	private bool dead;
	private int pointIndex;
	
	public void DirectRunState () {
		running = true;
		pointIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!running || dead)
			return;
		
		if (pointIndex >= runningPoints.Length) {
			// Past the last point the deer has got away.
			running = false;
			Destroy(gameObject);
			return;
		}
		
		Transform point = runningPoints[pointIndex];
		Vector3 toPoint = point.position - transform.position;
		float step = runSpeed * Time.deltaTime;
		if (toPoint.magnitude <= step) {
			transform.position = point.position;
			pointIndex++;
		}
		else {
			transform.LookAt(point);
			transform.position += toPoint.normalized * step;
		}
	}
	
	// A head shot counts only where the level allows head shots, a body shot only where it allows body shots.
	public void Shot (bool head) {
		if (dead || (head ? !headShot : !bodyShot))
			return;
		
		dead = true;
		Destroy(gameObject);
		GamePlayScript.targetNumber--;
		if (GamePlayScript.targetNumber <= 0)
			GamePlayScript.levelClear = true;
	}
}
