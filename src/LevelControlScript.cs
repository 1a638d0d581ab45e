/*
 * Spawns deer prefabs at a fixed interval while Gun.allowShoot is set, hands each one its walk,
 * run and text points, and counts the level timer down to game over. The countdown only runs
 * during active play.
 */
using UnityEngine;

public class LevelControlScript : MonoBehaviour {
	
	public GameObject[] deer;
	
	public Transform[] deerSpawnPoint;
	public Transform[] walkPoints;
	public Transform[] runPointsLeft, runPointsRight;
	public Transform[] shotTextPoints;
	
	public GameObject canvas;
	
	public GUIStyle timerStyle;
	
	public float levelTime;
	private float timer;
	
	public float instantiationGapTime = 4;
	
	public bool headShots = true;
	public bool bodyShots = true;
	
	
	// Use this for initialization
	void Start () {
		// Scales the font with screen width: at 1920 pixels, 57600 / 1000 gives size 57 (integer
		// division).
		timerStyle.fontSize = (Screen.width * 30) / 1000;
		// Starting the timer at the full gap makes the first deer appear on the first frame that
		// shooting is allowed.
		timer = instantiationGapTime;
	}
	
	void SpawnDeer() {
		
		
		// The upper bound is exclusive, so only spawn points 0 and 1 are used; 0 pairs with right
		// run paths and 1 with left ones.
		int rand = Random.Range(0, 2);
		
		Transform point = deerSpawnPoint[rand];
		
		GameObject deerClone = (GameObject)Instantiate(deer[Random.Range(0, deer.Length)], point.position, point.rotation);
		deerClone.GetComponent<AnimalBehavior>().walkPoints = walkPoints;
		if (rand == 0) {
			// GetComponentsInChildren includes the path root's own Transform as the first point.
			deerClone.GetComponent<AnimalBehavior>().runningPoints = runPointsRight[Random.Range(0, runPointsRight.Length)].GetComponentsInChildren<Transform>();
		}
		else {
			deerClone.GetComponent<AnimalBehavior>().runningPoints = runPointsLeft[Random.Range(0, runPointsLeft.Length)].GetComponentsInChildren<Transform>();
		}
		deerClone.GetComponent<AnimalBehavior>().headShot = headShots;
		deerClone.GetComponent<AnimalBehavior>().bodyShot = bodyShots;
		deerClone.GetComponent<AnimalBehavior>().shotTextPoints = shotTextPoints;
		deerClone.GetComponent<AnimalBehavior>().canvas = canvas;
		deerClone.GetComponent<AnimalBehavior>().DirectRunState();
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Spawning depends only on Gun.allowShoot, not on the pause or end flags checked for the
		// countdown.
		if (Gun.allowShoot) {
			timer += Time.deltaTime;
			if (timer >= instantiationGapTime) {
				timer = 0;
				SpawnDeer();
			}
		}
		
		if (Gun.allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver) {
			levelTime -= Time.deltaTime;
		}
		
		// The time is clamped at 0 and gameOver is set.
		if (levelTime <= 0) {
			levelTime = 0;
			if (!GamePlayScript.gameOver) {
				GamePlayScript.gameOver = true;
			}
		}
		
	}
	
	void OnGUI() {
		
		if (Gun.allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver) {
			GUI.Label(new Rect(Screen.width*0.49f, Screen.height*0.09f, Screen.width*0.3f, Screen.height*0.1f), string.Empty + Mathf.FloorToInt(levelTime),
						timerStyle);
		}
		
	}
	
}
