/*
 * Positions a chase camera behind the object tagged Player, with three distance and height
 * presets. Tapping an on-screen button or pressing C cycles through them. Update picks the preset
 * and eases the current values toward it, then LateUpdate places the camera from those eased
 * values after the target has moved.
 */
using UnityEngine;

public class SmoothFollowBB : MonoBehaviour {

	private Transform target;

	public float distance = 15.0f;
	public float height = 1.0f;
	public Texture2D camButtonT;
	
	private Rect camRect;
	private Rect camRectP;
	private Rect camRectN;
	
	private float dist;
	private float ht;
	private float angle;
	
	private float lerpDist;
	private float lerpHeight;
	private float lerpAngle;
	
	private int camPos;
	
	// Use this for initialization
	void Awake()
	{
		// The lookup happens in Awake, so the Player object must already exist when this object
		// loads.
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Start () {
		camRectN = new Rect(Screen.width*0.8f,Screen.height*0.1f,Screen.width*0.1f,Screen.width*0.1f);
		// Pressed-state rect, drawn larger while a touch is over the button.
		camRectP = new Rect(Screen.width*0.7875f,Screen.height*0.0875f,Screen.width*0.125f,Screen.width*0.125f);
		camRect  = camRectN;
		
		dist = distance;
		ht = height;
		camPos = 0;
		// Every preset uses an angle of 0, so starting at 6 makes the view ease from a tilt to
		// level at start.
		angle= 6;
		lerpDist = dist;
		lerpHeight = ht;
		lerpAngle = angle;
	}
	

	void  LateUpdate (){
     // If the target is gone, the camera destroys its own object.
     if (!target){
         Destroy(gameObject);
         return;
     }
     
     transform.position = target.position;
     // The camera moves back along the target's forward by lerpDist and up by lerpHeight, then
     // aims at the target. The final line lowers the pitch by lerpAngle and copies the target's
     // yaw.
     transform.position -= target.forward * lerpDist;
     transform.position += Vector3.up * lerpHeight;
     transform.LookAt (target);    
     transform.localEulerAngles = new Vector3(transform.localEulerAngles.x - lerpAngle,target.localEulerAngles.y,transform.localEulerAngles.z);
     
 }
	
	// Update is called once per frame
	void Update () {
		
		foreach(Touch t in Input.touches)
		{ 
			// Touch y counts from the bottom of the screen and GUI y from the top, so y is flipped
			// before the hit test. With several touches, the last one decides the rect.
			Vector2 pos = new Vector2(t.position.x, Screen.height - t.position.y);

			if(camRect.Contains(pos))
			{
				camRect  = camRectP;
				if(t.phase == TouchPhase.Ended)
				{
					camPos ++;
				}
			}
			else
			{
				camRect  = camRectN;
			}
		}
		
		if(Input.touchCount == 0)
			camRect = camRectN;
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			camPos ++;
		}
		
		// Wraps the preset index through 0, 1 and 2.
		if(camPos >= 3)
			camPos = 0;
		
		switch(camPos)
		{
		case 0:
			ht = height;
			dist = distance;
			angle= 0;
			break;
			
		case 1:
			ht = 4;
			dist = 10;
			angle = 0;
			break;
			
		case 2:
			ht = 10;
			dist = .5f;
			angle = 0;
			break;
			
		}
		
		
		
		// Each frame closes deltaTime*2 of the remaining gap, about 3 percent at 60 fps, so a
		// preset change settles within about two seconds.
		lerpDist = Mathf.Lerp(lerpDist,dist,Time.deltaTime*2);
		lerpHeight = Mathf.Lerp(lerpHeight,ht,Time.deltaTime*2);
		lerpAngle = Mathf.Lerp(lerpAngle,angle,Time.deltaTime*2);
		
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(camRect,camButtonT);
		GUI.Label(new Rect(Screen.width*0.35f,Screen.height*0.5f,Screen.width*0.3f,Screen.width*0.3f),transform.forward+"");
	}
	
	
}
