/*
 * Runs one level's end-of-match and pause flow. Start resets the shared static flags and applies
 * the sound preference. Update watches for levelClear or gameOver being set, then counts ad calls,
 * unlocks the next level and plays an end sound, and it shows or hides the pause button. OnGUI
 * draws the pause, failure and success screens. The once-only guards are reset in Start, so each
 * end effect fires once per scene load. Each screen button sets timeScale back to 1 and restores
 * fixedDeltaTime and maximumDeltaTime.
 */
using UnityEngine;

public class GamePlayScript : MonoBehaviour {

	/// <summary>
	/// Static, so this and the flags below keep their values across scene loads until Start resets
	/// them.
	/// </summary>
	public static int targetNumber;
	public static bool levelClear;
	public static bool gameOver;
	public static bool pause;
	public GUIStyle button;
	public GUIStyle textStyle;
	public GUIStyle TitleBtn;
	public GUITexture pauseButtonT;
	public Texture2D blackBG;
	public int animalsToKill;
	public AudioClip runActiveFX;
	public AudioClip levelClearFX;
	public AudioClip gameOverFX;
	/// <summary>
	/// Cached in Start so that leaving a frozen screen can restore the engine's own limit instead
	/// of a fixed number.
	/// </summary>
	private float initialMaxDeltaTime;
	private bool endMusic;
	private bool runActivated;
	private bool unlocked;
	/// <summary>
	/// Once-only guards, so the ad counters below advance a single time per level end rather than
	/// on every frame.
	/// </summary>
	private bool levelClearAD,gameOverAD;

	// Use this for initialization
	void  Start (){
		//Initial maximum delta time of engine 
		initialMaxDeltaTime = Time.maximumDeltaTime;

		//Initial variable values
		unlocked = false;
		// Seeds the shared target count from the value set on this component.
		targetNumber=animalsToKill;
		levelClear=false;
		gameOver=false;
		pause=false;
		endMusic=false;
		runActivated=false;
		gameOverAD = false;
		levelClearAD = false;

		// Only the exact string "FALSE" mutes; a missing key reads as empty, so sound plays.
		if(PlayerPrefs.GetString("Sound")=="FALSE")
		{
			AudioListener.volume=0;
		}
		else
		{
			AudioListener.volume=1;
		}
	}
	
	//This function is triggered when player touches run button(from on-screen controls) To let animals know when to run
	public void ActivateRun(){
		// Only the first call switches the clip; later calls do nothing until Start clears
		// runActivated.
		if(!runActivated){
			runActivated = true;
			audio.Stop();
			audio.clip=runActiveFX;
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void  Update (){

		
		// Rewritten on every frame while this component is active.
		PlayerPrefs.SetInt("menuAds", 0);
		PlayerPrefs.SetInt ("gunSelection", 0);
		//Stat level completed
		if (levelClear && !levelClearAD)
		{
			// The count runs in a cycle of two. From 0, the first clear stores 1 and calls
			// ShowAd(1); the second stores 2, which resets it to 0 and calls ShowAd(2).
			PlayerPrefs.SetInt("AdsShow",PlayerPrefs.GetInt("AdsShow")+1);
			
			if (PlayerPrefs.GetInt("AdsShow") == 2)
            {
				PlayerPrefs.SetInt("AdsShow",0);
				print("clear");
				GPA.Instance.ShowAd(2);
			}
			else GPA.Instance.ShowAd(1);
			levelClearAD = true;
        }

		
		// Same two-step cycle with its own key: odd losses call ShowAd(0) and even losses call
		// ShowAd(1).
		if (gameOver && !gameOverAD)
		{
			PlayerPrefs.SetInt("AdsShow1",PlayerPrefs.GetInt("AdsShow1")+1);
			if (PlayerPrefs.GetInt("AdsShow1") == 2)
            {
				print("game over");
				PlayerPrefs.SetInt("AdsShow1",0);
				GPA.Instance.ShowAd(1);
			}
			else GPA.Instance.ShowAd(0);
			gameOverAD = true;
        }

		//if player completes the level, unlock the next level
		if (levelClear && !unlocked)
		{
			// Set before the call so UnlockLevel runs once, even though levelClear stays true on
			// later frames.
			unlocked=true;
			UnlockLevel();
		}
		
		
		if (gameOver || levelClear ){
			
			//play feedback audio track based ono game over or level clear
			if(!endMusic)
			{
				// Stops the looping track first, so only the one-shot end sound is heard. The
				// endMusic flag keeps it from restarting on every frame.
				audio.Stop();
				endMusic=true;
				if(levelClear)
				{
				audio.PlayOneShot(levelClearFX);
				}
				else
				{
					audio.PlayOneShot(gameOverFX);
				}
			}
		}

		
		// The pause button is hidden while any end screen or the pause screen is up, or while
		// Gun.allowShoot is false. Touches and the P key are only checked while it is shown.
		if(levelClear || gameOver || pause || !Gun.allowShoot )
		{
			if(pauseButtonT.gameObject.activeInHierarchy)
			pauseButtonT.gameObject.SetActive(false);
		}
		else{
			if(!pauseButtonT.gameObject.activeInHierarchy)
			pauseButtonT.gameObject.SetActive(true);
			
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase==TouchPhase.Began)
				{
					// HitTest checks the touch position against the GUITexture's screen rect; only
					// touches in the Began phase count.
					if(pauseButtonT.HitTest(touch.position))
					{
						pause=true;
						// The touch path also writes this key; the P key path below does not.
						PlayerPrefs.SetInt("heyzapads2",1);
						AudioListener.volume=0;
						// Freezes gameplay; OnGUI still runs, so the pause screen stays usable.
						Time.timeScale = 0;
					}
				}
			}
			
			if(Input.GetKeyUp(KeyCode.P))
			{
				pause=true;
				AudioListener.volume=0;
				Time.timeScale = 0;
			}
		}
	}

	//Unlock next level
	void UnlockLevel()
	{
		// Finds the current scene among Level_1 to Level_9 and unlocks the one after it. For
		// example, Level_3 sets UnlockedLevel4 to "TRUE", but only if that key is still empty.
		for(int i=1;i<10;i++){
		    if(Application.loadedLevelName=="Level_"+i.ToString())
			{
				if(PlayerPrefs.GetString("UnlockedLevel"+(i+1).ToString())==string.Empty)
				PlayerPrefs.SetString("UnlockedLevel"+(i+1).ToString(),"TRUE");
			}
			
		}
		
		// The last level has no next level, so it records completion instead.
		if(Application.loadedLevelName=="Level_10")
		{
			if(PlayerPrefs.GetString("GameCompleted")==string.Empty)
			PlayerPrefs.SetString("GameCompleted","TRUE");
		}
	}
	
	
	//GUI display for pause,game over and game complete
	void  OnGUI (){
		if(pause)
		{
			// The ad block runs only while PauseMenu is 0. Resume leaves the key at 1, so later
			// pauses skip it until restart or home sets it back to 0.
			if(PlayerPrefs.GetInt("PauseMenu")==0)
			{
				print("游戏暂停");
				UIData._Instance.ShowAd("show");
				PlayerPrefs.SetInt("PauseMenu",1);
				GPA.Instance.ShowAd(0);
			}
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackBG);
			
			GUI.Label(new Rect(Screen.width*0.7f,Screen.height*0.05f,Screen.width*0.2f,Screen.width*0.07f),"暂停",TitleBtn);
			
			
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.23f,Screen.height*0.15f),"继续游戏",button))
			{
				UIData._Instance.ShowAd("main");
				Time.timeScale = 1;
				// With timeScale just set to 1, this gives a physics step of 0.02 seconds.
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
				if(PlayerPrefs.GetString("Sound")!="FALSE")
				AudioListener.volume=1;
				pause=false;
			}
			
			// Pressing P while paused also takes this branch, the same as the button.
			if(Input.GetKeyDown(KeyCode.P) || GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.5f,Screen.width*0.23f,Screen.height*0.15f),"重新开始",button))
			{
				UIData._Instance.ShowAd("main");
				PlayerPrefs.SetInt("PauseMenu",0);
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
				if(PlayerPrefs.GetString("Sound")!="FALSE")
				AudioListener.volume=1;
				pause=false;
				//Reload current level 
				Application.LoadLevel(Application.loadedLevel-1);
			}
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.7f,Screen.width*0.23f,Screen.height*0.15f),"主页",button))
			{
				UIData._Instance.ShowAd("main");
				PlayerPrefs.SetInt("PauseMenu",0);
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
				if(PlayerPrefs.GetString("Sound")!="FALSE")
				AudioListener.volume=1;
				pause=false;
				//Load main menu
				Application.LoadLevel("MainMenu");
			}
		
		
		}
		
		if(gameOver)
		{
			// Re-applied on every GUI pass, so time stays frozen while the failure screen is
			// shown.
			Time.timeScale = 0;
			// Stopping the source ends the isPlaying condition, so this block runs only until the
			// first stop.
			if(audio.isPlaying)
			{
				audio.Stop();
				print("游戏结束");
				UIData._Instance.ShowAd("show");
			}
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackBG);
			
			GUI.Label(new Rect(Screen.width*0.7f,Screen.height*0.05f,Screen.width*0.2f,Screen.width*0.07f),"失败",TitleBtn);

			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.23f,Screen.height*0.15f),"重新开始",button))
			{
				UIData._Instance.ShowAd("main");
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
				gameOver=false;
				Application.LoadLevel(Application.loadedLevel-1);
			}
			
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.5f,Screen.width*0.23f,Screen.height*0.15f),"主页",button))
			{
				UIData._Instance.ShowAd("main");
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
				Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
				gameOver=false;
				Application.LoadLevel("MainMenu");
			}
		
		}
		
		 // The success screen freezes time in the same way as the failure screen.
		 if(levelClear){
			
			Time.timeScale = 0;
			if(audio.isPlaying)
			{
				print("游戏胜利");
				UIData._Instance.ShowAd("show");
				audio.Stop();
			}
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackBG);
			
			// Levels before the last get next, retry and home buttons; Level_10 gets its own
			// layout below.
			if(Application.loadedLevelName!="Level_10")
			{
				GUI.Label(new Rect(Screen.width*0.7f,Screen.height*0.05f,Screen.width*0.2f,Screen.width*0.07f),"胜利",TitleBtn);
				// The U key triggers the same action as the next-level button.
				if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.23f,Screen.height*0.15f),"下一关",button) || Input.GetKeyUp(KeyCode.U))
				
				{
					UIData._Instance.ShowAd("main");
					// Stores the objective text for the level about to load, chosen by the current
					// level's name. Level_9 leads to Level_10's objective.
					if(Application.loadedLevelName=="Level_1")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE RARE BROWN DEER");
					}
					else if(Application.loadedLevelName=="Level_2")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE BLACK BUCK");
					}
					else if(Application.loadedLevelName=="Level_3")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN A DEER WITH A TORSO SHOT");
					}
					else if(Application.loadedLevelName=="Level_4")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN 10 DEER WITHIN 90 SECONDS");
					}
					else if(Application.loadedLevelName=="Level_5")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN ANY TWO NORDIC DEER");
					}
					else if(Application.loadedLevelName=="Level_6")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE TWO BLACK BUCKS");
					}
					else if(Application.loadedLevelName=="Level_7")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN TWO NORDIC DEER WITH TORSO SHOTS");
					}
					else if(Application.loadedLevelName=="Level_8")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS");
					}
					else if(Application.loadedLevelName=="Level_9")
					{
						PlayerPrefs.SetString("MissionObjective","HUNT DOWN 5 DEER WITH SKULL SHOTS WITHIN 150 SECONDS");
					}
					
					// Restores normal timing before the scene changes, because timeScale persists
					// across scene loads.
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02F * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
					levelClear=false;
					//Load next level
					Application.LoadLevel(Application.loadedLevel+1);
				}
				
				if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.5f,Screen.width*0.23f,Screen.height*0.15f),"重新",button))
				{
					UIData._Instance.ShowAd("main");
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02F * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
					levelClear=false;
					//Reload current level
					Application.LoadLevel(Application.loadedLevel-1);
				}
				if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.7f,Screen.width*0.23f,Screen.height*0.15f),"主页",button))
				{
					UIData._Instance.ShowAd("main");
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02F * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
					levelClear=false;
					//Load main menu
					Application.LoadLevel("MainMenu");
				}
			}
				
			// Final-level layout: a centered completion label with only restart and home buttons.
			if(Application.loadedLevelName=="Level_10")
			{
				// Uses textStyle rather than TitleBtn.
				GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.25f,Screen.width*0.6f,Screen.height*0.3f),"游戏成功",textStyle);
				if(GUI.Button(new Rect(Screen.width*0.098f,Screen.height*0.8f,Screen.width*0.3f,Screen.height*0.15f),"重新开始",button))
				{
					UIData._Instance.ShowAd("main");
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02F * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
					levelClear=false;
					Application.LoadLevel(Application.loadedLevel-1);
				}
				if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.8f,Screen.width*0.3f,Screen.height*0.15f),"主页",button))
				{
					UIData._Instance.ShowAd("main");
					Time.timeScale = 1;
					Time.fixedDeltaTime = 0.02F * Time.timeScale;
					Time.maximumDeltaTime = Time.timeScale * initialMaxDeltaTime; 
					levelClear=false;
					Application.LoadLevel("MainMenu");
				}
			}
			
			
		 }
		
	}
	
}
