/*
 * Drives a helicopter from on-screen touch buttons and, on Android, a calibrated tilt input.
 * Update runs in a fixed order each frame: body pitch and the FlightOnHit flag follow
 * currentSpeed, then the start flag either spins the rotor animation up (setting fly once it
 * reaches full speed) or pins the body in place, then height is clamped between LowerY and UpperY.
 * After that, touches adjust vertical speed and the water emitter, a downward raycast sets move,
 * and tilt steers and sets forward speed. Collisions end a flight on a gentle terrain touch or
 * apply damage, and OnGUI draws the buttons using the Rects built in Start.
 */
using UnityEngine;

public class HeliController : MonoBehaviour {
	
	
	/// <summary>
	/// Euler angles written back to the transform at the end of every Update; after Start only y
	/// and z are changed, so x keeps its starting value.
	/// </summary>
	Vector3 rot;
	public float speedmax = 30f;
	public float heightSpeedMax = 20f;
	/// <summary>
	/// These two are negative targets: reverse and descent speeds are reached by lerping toward
	/// them.
	/// </summary>
	public float reverseSpeedMax = -5f;
	public float heightReverseSpdMax = -10f;
	public float blastSpeed = 20f;
	public Transform myBody;
	
	Vector3 input;
	/// <summary>
	/// Position the body is held at while start is false; taken in Start and again on a soft
	/// terrain landing.
	/// </summary>
	Vector3 fixedPosition;
	
	Rect RectForward;
	/// <summary>
	/// Each button has an N rect (idle) and a slightly larger P rect (pressed) shifted up and left
	/// so it grows over the same spot; the unsuffixed field holds the one shown and is also the
	/// touch hit area.
	/// </summary>
	Rect RectForwardN;
	Rect RectForwardP;
	Rect RectBack;
	Rect RectBackN;
	Rect RectBackP;
	Rect RectStart;
	Rect RectWater;
	Rect RectWaterP;
	Rect RectWaterN;
	
	public Texture Forward;
	public Texture Back;
	public Texture Blockage;
	public Texture startT;
	public Texture waterT;
	
	/// <summary>
	/// Finger id holding each button, or -1 when free; a touch only acts while its id matches, so a
	/// second finger cannot take over a held button.
	/// </summary>
	int forwardFID = -1;
	int backFID = -1;
	int waterFID = -1;
	
	public float UpperY;
	public float LowerY;
	
	public ParticleEmitter waterP;
	
	/// <summary>
	/// Set while touching a Barrier and cleared by any collision exit; OnGUI shows the Blockage
	/// texture while it is set.
	/// </summary>
	bool bound;
	bool start;
	/// <summary>
	/// fly turns true once the rotor animation reaches full speed and enables the height buttons;
	/// move enables water and tilt steering.
	/// </summary>
	bool fly;
	bool move;
	
	Vector2 hitPoint;
	FlightOnHit terrainDestroy;
	
	float currentSpeed;
	float currentHeightSpd;
	
	float bodyRotationX;
	
	
	// Use this for initialization
	
	void Start () {
		fixedPosition = transform.position;
		// The rotor animation starts frozen at speed 0 until the start button is pressed.
		animation[animation.clip.name].speed = 0f;
		
		start = false;
		fly = false;
		move = false;
		
		currentSpeed = 0;
		currentHeightSpd = 0;
		bodyRotationX = 0;
		rot = transform.localEulerAngles;
		
		// Both sides use Screen.height so the buttons stay square; they are computed once, so a
		// later resolution change is not picked up.
		RectForwardN = new Rect(Screen.width*0.025f,Screen.height*0.73f,
								   Screen.height*0.225f,Screen.height*0.225f);
		RectForwardP = new Rect(Screen.width*0.013f,Screen.height*0.718f,
								   Screen.height*0.25f,Screen.height*0.25f);
		
		RectForward = RectForwardN;
		
		RectBackN = new Rect(Screen.width*0.19f,Screen.height*0.75f,
								  Screen.height*0.2f,Screen.height*0.2f);
		RectBackP = new Rect(Screen.width*0.178f,Screen.height*0.738f,
								  Screen.height*0.225f,Screen.height*0.225f);
		
		RectBack = RectBackN;
		
		RectStart = new Rect(Screen.width*0.8f,Screen.height*0.75f,
								  Screen.height*0.2f,Screen.height*0.2f);
		
		RectWaterP = new Rect(Screen.width*0.8f,Screen.height*0.738f,
									Screen.height*0.225f,Screen.height*0.225f);
		RectWaterN = new Rect(Screen.width*0.812f,Screen.height*0.75f,
									Screen.height*0.2f,Screen.height*0.2f);
		
		RectWater = RectWaterN;
	}
	
	void Awake () {
		// Awake runs before Start, so terrainDestroy is ready for the first Update.
		terrainDestroy = gameObject.GetComponent<FlightOnHit> ();	
	
	}
	// Update is called once per frame
	void Update () {
		
		// Pitch eases toward a nose angle proportional to speed: at currentSpeed 30 with speedmax
		// 30 the target is -15 degrees, at -5 it is +2.5.
		bodyRotationX = Mathf.Lerp(bodyRotationX, -currentSpeed/speedmax*15f, Time.deltaTime * 2);
		myBody.localEulerAngles = new Vector3(bodyRotationX, myBody.localEulerAngles.y, myBody.localEulerAngles.z);
		
		// Terrain-hit destruction is armed only at 5 or more forward speed.
		if (currentSpeed >= 5) {
			if (!terrainDestroy.terrainHitDestroy) {
				terrainDestroy.terrainHitDestroy = true;
			}
		}
		else {
			if (terrainDestroy.terrainHitDestroy) {
				terrainDestroy.terrainHitDestroy = false;
			}
		}
				
		// While started, gravity is off, constraints are cleared and velocity is zeroed every
		// frame, so only the Translate calls move the body.
		if (start) {
			rigidbody.velocity = Vector3.zero;
			if (rigidbody.constraints != RigidbodyConstraints.None) {
				rigidbody.useGravity = false;
				rigidbody.constraints = RigidbodyConstraints.None;
			}
			// Lerping toward 1.2 rather than 1 lets the speed actually cross 1 in finite time,
			// where it is clamped and fly is set.
			if (animation[animation.clip.name].speed != 1) {
				animation[animation.clip.name].speed
					= Mathf.Lerp(animation[animation.clip.name].speed,
						1.2f, Time.deltaTime * 0.3f);
			}
			if (animation[animation.clip.name].speed >= 1f) {
				animation[animation.clip.name].speed = 1f;
				fly = true;
			}
		}
		else {
			// Grounded: the body is pinned to fixedPosition and frozen, and the rotor winds down.
			transform.position = fixedPosition;
			rigidbody.velocity = Vector3.zero;
			if (rigidbody.constraints == RigidbodyConstraints.None) {
				rigidbody.constraints = RigidbodyConstraints.FreezePositionX
					| RigidbodyConstraints.FreezePositionY
						| RigidbodyConstraints.FreezePositionZ;
			}
			// Lerping toward -0.2 lets the speed pass 0, where it is clamped.
			if (animation[animation.clip.name].speed != 0) {
				animation[animation.clip.name].speed
					= Mathf.Lerp(animation[animation.clip.name].speed,
						-0.2f, Time.deltaTime * 0.5f);
			}
			if (animation[animation.clip.name].speed <= 0f) {
				animation[animation.clip.name].speed = 0f;
			}
		}
	
				
		// The 0.1 margin puts the body just inside the range, so the clamp does not fire again on
		// the next frame.
		if (transform.position.y <= LowerY) {
			transform.position = new Vector3(transform.position.x, 
				LowerY + 0.1f, transform.position.z);
		}
		else if (transform.position.y >= UpperY) {
			transform.position = new Vector3(transform.position.x,
				UpperY - 0.1f, transform.position.z);
		}
		
	
				
		foreach (Touch touch in Input.touches)
		{
			
			// Touch y counts from the bottom of the screen while GUI Rects count from the top, so
			// y is flipped before hit tests.
			Vector2 tPos = new Vector2(touch.position.x,
				Screen.height-touch.position.y);
			
			if (touch.phase == TouchPhase.Began && !Pause.paused) {
				
				// Grabbing forward releases back and vice versa, so at most one height button is
				// held.
				if (RectForward.Contains(tPos) && forwardFID == -1 && fly) {
					forwardFID = touch.fingerId;
					RectForward = RectForwardP;
					
					backFID = -1;
					RectBack = RectBackN;
				}
				else if (RectBack.Contains(tPos) && backFID == -1 && fly) {
					backFID = touch.fingerId;
					RectBack = RectBackP;
					
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				
				if (RectStart.Contains(tPos) && !start) {
					start = true;
					animation.Play();
				}
				
				// Water can only start while move is true, that is, when not resting near layer
				// 12.
				if (RectWater.Contains(tPos) && waterFID == -1 && move) {
					waterFID = touch.fingerId;
					RectWater = RectWaterP;
					if (!waterP.emit) {
						waterP.emit = true;
					}
				}
			}
			
			// Stationary and Moved are handled the same way: climb eases toward heightSpeedMax at
			// rate 3, descent toward heightReverseSpdMax at rate 1, so descending ramps up more
			// slowly.
			if (touch.phase == TouchPhase.Stationary && !Pause.paused) {
				
				if (RectForward.Contains(tPos) && forwardFID == touch.fingerId) {
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax,
						Time.deltaTime * 3f);
					
					transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (forwardFID == touch.fingerId) {
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				
				if (RectBack.Contains(tPos) && backFID == touch.fingerId) {
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax,
						Time.deltaTime);
					
					transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (backFID == touch.fingerId) {
					backFID = -1;
					RectBack = RectBackN;
				}
				
				if (RectWater.Contains(tPos) && waterFID == touch.fingerId) {
					if (!waterP.emit) {
						waterP.emit = true;
					}
				}
				else if (waterFID == touch.fingerId) {
					waterFID = -1;
					RectWater = RectWaterN;
					if (waterP.emit) {
						waterP.emit = false;
					}
				}
			}
			
			if (touch.phase == TouchPhase.Moved && !Pause.paused) {
				
				if (RectForward.Contains(tPos) && forwardFID == touch.fingerId) {
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightSpeedMax, 
						Time.deltaTime * 3f);
					
					transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (forwardFID == touch.fingerId) {
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				
				if (RectBack.Contains(tPos) && backFID == touch.fingerId) {
					currentHeightSpd = Mathf.Lerp(currentHeightSpd, heightReverseSpdMax,
						Time.deltaTime);
					
					transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
				}
				else if (backFID == touch.fingerId) {
					backFID = -1;
					RectBack = RectBackN;
				}
				
				if (RectWater.Contains(tPos) && waterFID == touch.fingerId) {
					if (!waterP.emit) {
						waterP.emit = true;
					}
				}
				else if (waterFID == touch.fingerId) {
					waterFID = -1;
					RectWater = RectWaterN;
					if (waterP.emit) {
						waterP.emit = false;
					}
				}
			}
				
			// On lift or cancel, a button is released only if the finger is still inside its rect.
			if (touch.phase == TouchPhase.Ended && !Pause.paused) {
				
				if (RectForward.Contains(tPos) && forwardFID == touch.fingerId) {
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				
				if (RectBack.Contains(tPos) && backFID == touch.fingerId) {
					backFID = -1;
					RectBack = RectBackN;
				}
				
				if (RectWater.Contains(tPos) && waterFID == touch.fingerId) {
					waterFID = -1;
					RectWater = RectWaterN;
					if (waterP.emit) {
						waterP.emit = false;
					}
				}
			}
				
			if (touch.phase == TouchPhase.Canceled && !Pause.paused) {
				
				if (RectForward.Contains(tPos) && forwardFID == touch.fingerId) {
					forwardFID = -1;
					RectForward = RectForwardN;
				}
				
				if (RectBack.Contains(tPos) && backFID == touch.fingerId) {
					backFID = -1;
					RectBack = RectBackN;
				}
				
				if (RectWater.Contains(tPos) && waterFID == touch.fingerId) {
					waterFID = -1;
					RectWater = RectWaterN;
					if (waterP.emit) {
						waterP.emit = false;
					}
				}
			}
		}
		// With neither button held, vertical speed decays toward zero and snaps to 0 once it is
		// within ±0.1.
		if (forwardFID == -1 && backFID == -1) {
			if (currentHeightSpd >= -0.1f && currentHeightSpd <=0.1f) {
				currentHeightSpd = 0f;
			}
			else {
				currentHeightSpd = Mathf.Lerp(currentHeightSpd, 0f,
					Time.deltaTime);
			}
			
			transform.Translate(Vector3.up * Time.deltaTime * currentHeightSpd);
		}
		
		
		// Only layer 12 is tested.
		int layerMask = 1 << 12;
		
		move = true;
		// move becomes false, and speed is zeroed, only when something on layer 12 is within 5
		// units below and speed is between -1 and 1.
		if (Physics.Raycast(transform.position, Vector3.down, 5,
				layerMask) && currentSpeed < 1 && currentSpeed > -1) {
			move = false;
			currentSpeed = 0;
		}
		
		
		// Android reads the calibrated accelerometer, and other platforms read the Horizontal and
		// Vertical axes.
		input = Application.platform == RuntimePlatform.Android ? 
				AccelerometerCalibrator.CalliberatedInput : new Vector3(Input.GetAxis("Horizontal"),
		                                                   Input.GetAxis("Vertical"), 0);
		
		// Tilt steering and forward motion run only on Android, in flight and while move is true.
		if (Application.platform == RuntimePlatform.Android && fly && move) {
		
		
			rot.z = Mathf.LerpAngle(rot.z, input.x * -35f, Time.deltaTime * 2);
			
			// Uses |y|: 0 targets full speedmax (30), 0.375 targets 15, 0.75 targets 0, and from
			// 0.75 to 1 the target goes from 0 to reverseSpeedMax (-5 at 1).
			float ypart = Mathf.Abs(input.y);
			if (ypart >= 0.75f) {
				currentSpeed = Mathf.Lerp(currentSpeed, reverseSpeedMax * 
					((ypart - 0.75f)/0.25f), Time.deltaTime);
				transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
			}
			else if (ypart < 0.75f) {
				currentSpeed = Mathf.Lerp (currentSpeed, speedmax * 
					((0.75f - ypart)/0.75f), Time.deltaTime);
				transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);
			}
			if (input.x != 0) {
				// The target is rot.y plus an offset, so yaw keeps turning while tilted: input.x
				// 0.5 at deltaTime 0.02 gives about 0.8 degrees per frame.
				rot.y = Mathf.LerpAngle(rot.y, input.x * 40 + rot.y, Time.deltaTime * 2);
			}
		}
		// This overwrites any rotation set elsewhere with rot each frame.
		transform.localEulerAngles = rot;
	}
	
	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "Barrier") {
			bound = true;
			
			foreach (ContactPoint contact in col.contacts) {
				// Only the last contact's screen point remains in hitPoint.
				hitPoint = Camera.main.WorldToScreenPoint(contact.point);
			}

		}
		
		// A terrain touch that is slow and not falling faster than 3 lands the helicopter; one
		// above 5 speed or falling faster than 3 costs 300 damage; anything in between has no
		// effect.
		if (col.collider.tag == "Terrain") {
			if (currentHeightSpd >= -3 && 
				currentSpeed < 1 && currentSpeed > -1) {
				start = false;
				fly = false;
				fixedPosition = transform.position;
			}
			
			else if (currentSpeed > 5 || currentSpeed < -5
				|| currentHeightSpd < -3) {
				gameObject.GetComponent<DamageManager> ().ApplyDamage (300, col.gameObject);
			}
			}
		
		else if (col.gameObject.tag != "Barrier") {
				if (currentSpeed < blastSpeed) {
				gameObject.GetComponent<DamageManager> ().ApplyDamage (200, col.gameObject);
				}
				else {
					gameObject.GetComponent<DamageManager> ().ApplyDamage (1000, col.gameObject);
				}
			}
	}
	void OnCollisionExit (Collision other) {
		bound = false;
	}
	void OnGUI () {
		
		if (!start) {
			GUI.DrawTexture(RectStart, startT);
		}
		else {
			GUI.DrawTexture(RectWater, waterT);
		}
		
		// Current speed is shown even while paused, but the control buttons are hidden then.
		GUI.Label (new Rect (Screen.width*0.35f, Screen.height*0.375f, Screen.width*0.3f, Screen.width*0.3f), currentSpeed + string.Empty);
		if (!Pause.paused) {
			GUI.DrawTexture(RectForward, Forward);
			GUI.DrawTexture(RectBack, Back);
	
			if (bound) {
				GUI.DrawTexture(new Rect (Screen.width*0.35f, Screen.height*0.375f, Screen.width*0.3f, Screen.width*0.3f), Blockage);
			}
		}
	
	}
}
