/*
 * Drives a three-screen menu drawn with immediate-mode GUI: a title screen, a level grid and a
 * weapon picker. Each OnGUI call picks the screen from the play and gunSelect flags, and every
 * transition sets them so that at most one is true. Progress and settings are kept in PlayerPrefs:
 * the sound setting, the unlock keys that gate levels and weapons, and one-shot ad flags. Picking
 * a level records its scene offset and mission text and shows the first gun. Picking a gun stores
 * its index and loads the scene at the current build index plus that offset.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	
	/// <summary>
	/// Weapon models shown in the picker. Only one is active at a time and gunIndex points into
	/// this array, so it must hold at least one element or Start throws.
	/// </summary>
	public GameObject[] guns;
	
	public Texture2D screenBG;
	public GUIStyle playButton;
	public GUIStyle levelButton;
	public GUIStyle levelLocked;
	public GUIStyle arrowButton;
	public GUIStyle soundStyle;
	public GUIStyle bigLock;
	public GUIStyle textStyle;
	public GUIStyle arrowButton2;	
	public GUIStyle TitleBtn;
	
	public AudioClip clickFX;
	public AudioClip backFX;
	
	/// <summary>
	/// True while the level grid is shown.
	/// </summary>
	bool play;
	/// <summary>
	/// True while the weapon picker is shown. The background texture is not drawn then, which
	/// leaves the active gun model visible.
	/// </summary>
	bool gunSelect;
	
	bool sound; 
	
	/// <summary>
	/// Index of the gun shown in the picker; changeGun keeps it within the guns array.
	/// </summary>
	int gunIndex;
	/// <summary>
	/// Offset added to this scene's build index when a level loads. Each level button sets it to
	/// 2n-1 for level n, so level 4 sets 7.
	/// </summary>
	int loadLevel;
	
	void Start()
	{
		play = false;
		gunSelect = false;
		gunIndex = 0;
		loadLevel = 1;
		
		// Font sizes scale with screen width using integer math. At 1280 pixels wide the play
		// button gets 1280*30/1000 = 38, with the fraction dropped.
		playButton.fontSize = Screen.width*30/1000;
		soundStyle.fontSize = Screen.width*45/1000;
		levelButton.fontSize = Screen.width*50/1000;
		levelLocked.fontSize = Screen.width*50/1000;
		textStyle.fontSize = Screen.width*75/1000;
		bigLock.fontSize = Screen.width*200/1000;
		
		// An empty string means the key was never written, so gun 0 is seeded as unlocked. Guns 1
		// and 2 are marked unlocked on every start.
		if(PlayerPrefs.GetString("UnlockedGun0") == "")
		{
			PlayerPrefs.SetString("UnlockedGun0","TRUE");
		}
		PlayerPrefs.SetString("UnlockedGun1","TRUE");
		PlayerPrefs.SetString("UnlockedGun2","TRUE");
		
		// Hides every gun and then shows the first, so the picker opens on index 0 and matches
		// gunIndex.
		for(int i=0;i<guns.Length;i++)
			guns[i].SetActive(false);
		guns[0].SetActive(true);
		
		// Only the exact string "FALSE" mutes. A missing key reads as empty and leaves sound on.
		if(PlayerPrefs.GetString("Sound") == "FALSE")
		{
			sound = false;
			AudioListener.volume = 0;
		}
		else
		{
			sound = true;
			AudioListener.volume = 1;
		}
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Steps the shown gun by change and wraps at both ends. With three guns, index 2 plus 1
	/// becomes 0 and index 0 minus 1 becomes 2. The wrap only lands correctly for steps of one.
	/// </summary>
	void changeGun(int change)
	{
		guns[gunIndex].SetActive(false);
		gunIndex +=change;
		
		if(gunIndex>=guns.Length)
			gunIndex = 0;
		if(gunIndex<0)
			gunIndex = guns.Length -1;
		
		guns[gunIndex].SetActive(true);
		
	}
    
    void OnGUI(){
	
		if(!gunSelect){
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),screenBG);
			}
		
		if(!play && !gunSelect)
		{

				// The menu ad runs while "menuAds" is 0 and then sets it to 1, so later GUI passes
				// skip it. It also sets "gunSelection" to 0, which re-arms the one-shot ad in the
				// weapon picker.
				if(PlayerPrefs.GetInt("menuAds") == 0)
				{
					print("Menu Advertisement");
					PlayerPrefs.SetInt("gunSelection",0);
					PlayerPrefs.SetInt("menuAds",1);
					GPA.Instance.ShowAd(0);
				}
				
		// Escape quits only from the title screen; the level grid and the picker ignore it.
		if (Input.GetKeyDown(KeyCode.Escape))
		 	{
		    Application.Quit();
		    }  
			
			GUI.Label(new Rect(Screen.width*0.65f,Screen.height*0.04f,Screen.width*0.2f,Screen.width*0.07f),"主页",TitleBtn);
		

			// Pressing start switches to the level grid on the next GUI pass.
			if(GUI.Button(new Rect(Screen.width*0.7f,Screen.height*0.3f,Screen.width*0.23f,Screen.height*0.15f),"开始游戏",playButton))
			{
				UIData._Instance .ShowAd("main");
				print("开始游戏");
				play = true;
				audio.PlayOneShot(clickFX);	
				
			}
		
			// The toggle writes the "Sound" key as well as the listener volume, so Start and the
			// Pause script read the same setting.
			if(sound)
			{
				if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.01f,Screen.width*0.05f,Screen.width*0.055f),"2",soundStyle))
				{
					audio.PlayOneShot(clickFX);
					AudioListener.volume = 0;
					sound = false;
					PlayerPrefs.SetString("Sound","FALSE");

				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width*0.025f,Screen.height*0.01f,Screen.width*0.05f,Screen.width*0.055f),"0",soundStyle))
				{
					sound = true;
					PlayerPrefs.SetString("Sound","TRUE");
					audio.PlayOneShot(clickFX);	
					AudioListener.volume = 1;
				}
			}

		}
		else if(play)
		{
			GUI.Label(new Rect(Screen.width*0.65f,Screen.height*0.04f,Screen.width*0.2f,Screen.width*0.07f),"关卡",TitleBtn);
			
			// Level 1 is always open. Every level button runs the same steps: set the mission
			// text, reset gunIndex and the gun models to the first gun, switch from the grid to
			// the picker, and set loadLevel.
			if(GUI.Button(new Rect(Screen.width*0.53f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"1",levelButton))
			{
				UIData._Instance .ShowAd("main");
				
				PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE NORDIC DEER");
				gunIndex = 0;
				audio.PlayOneShot(clickFX);	
				gunSelect = true;
				play = false;
			
				for(int i=0;i<guns.Length;i++)
					guns[i].SetActive(false);
				guns[0].SetActive(true);
				
				loadLevel = 1;
			
			
			}
			
			// Level 2 needs the integer key "gunone" and level 3 needs "guntwo", both equal to 1.
			// Levels 4 to 10 instead need the string "TRUE" under "UnlockedLevelN". A locked slot
			// draws a label in the same rect in place of the button.
			if(PlayerPrefs.GetInt("gunone") == 1)
			{
				if(GUI.Button(new Rect(Screen.width*0.63f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"2",levelButton))
				{
					UIData._Instance .ShowAd("main");
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE RARE BROWN DEER");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 3;
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.63f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			if(PlayerPrefs.GetInt("guntwo") == 1)
			{
				
				
				if(GUI.Button(new Rect(Screen.width*0.73f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"3",levelButton))
				{
					UIData._Instance .ShowAd("main");
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE BLACK BUCK");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					loadLevel = 5;
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.73f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel4") == "TRUE")
			{
				
				
				if(GUI.Button(new Rect(Screen.width*0.83f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"4",levelButton))
				{
					UIData._Instance .ShowAd("main");
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN A DEER WITH A TORSO SHOT");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 7;
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.83f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel5") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*0.93f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"5",levelButton))
				{
					UIData._Instance .ShowAd("main");
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN 10 DEER WITHIN 90 SECONDS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 9;
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.93f,Screen.height*0.3f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
					
					
			if(PlayerPrefs.GetString("UnlockedLevel6") == "TRUE")
			{
				
				
				if(GUI.Button(new Rect(Screen.width*0.53f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"6",levelButton))
				{
					UIData._Instance .ShowAd("main");
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN ANY TWO NORDIC DEER");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 11;
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.53f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel7") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*0.63f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"7",levelButton))
				{
					UIData._Instance .ShowAd("main");
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN THE TWO BLACK BUCKS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 13;
					
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.63f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			
			if(PlayerPrefs.GetString("UnlockedLevel8") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*0.73f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"8",levelButton))
				{
					UIData._Instance .ShowAd("main");
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN TWO NORDIC DEER WITH TORSO SHOTS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 15;
					
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.73f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel9") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*0.83f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"9",levelButton))
				{
					UIData._Instance .ShowAd("main");
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN TWO NORDIC DEER WITH SKULL SHOTS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 17;
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.83f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
			
			if(PlayerPrefs.GetString("UnlockedLevel10") == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*0.93f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"10",levelButton))
				{
					UIData._Instance .ShowAd("main");
					
					PlayerPrefs.SetString("MissionObjective","HUNT DOWN 5 DEER WITH SKULL SHOTS WITHIN 150 SECONDS");
					gunIndex = 0;
					audio.PlayOneShot(clickFX);	
					gunSelect = true;
					play = false;
				
					for(int i=0;i<guns.Length;i++)
						guns[i].SetActive(false);
					guns[0].SetActive(true);
					
					loadLevel = 19;
					
				}
			}
			else
			{
				GUI.Label(new Rect(Screen.width*0.93f,Screen.height*0.5f,Screen.width*0.06f,Screen.width*0.06f),"n",levelLocked);
			}
				
						
			// Back returns to the title screen. It also writes 1 to "heyzapads2", a key this class
			// never reads.
			if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"返回",playButton))
			{
				UIData._Instance .ShowAd("main");
				play = false;
				audio.PlayOneShot(backFX);	
				PlayerPrefs.SetInt("heyzapads2",1);
				
			}
			
			
		}
		else if(gunSelect)
		{
			// The picker ad runs once while "gunSelection" is 0; the title screen's menu ad sets
			// it back to 0.
			if(PlayerPrefs.GetInt("gunSelection") == 0)
			{
				print("gun selection");
				PlayerPrefs.SetInt("gunSelection",1);
				GPA.Instance.ShowAd(1);
			}
			
			GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.04f,Screen.width*0.2f,Screen.width*0.07f),"武器",TitleBtn);
			
			// Because of the else-if, only one arrow is handled per pass: the left arrow is
			// checked only when the right one was not pressed.
			if(GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.4f,Screen.width*0.1f,Screen.width*0.1f),"",arrowButton))
			{
				
				changeGun(1);
				audio.PlayOneShot(clickFX);	
			}
			else if(GUI.Button(new Rect(0,Screen.height*0.4f,Screen.width*0.1f,Screen.width*0.1f),"",arrowButton2))
			{
				
				changeGun(-1);
				audio.PlayOneShot(clickFX);	
			}
			
			// Back goes to the level grid and keeps loadLevel and the shown gun.
			if(GUI.Button(new Rect(-Screen.width*0.05f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.2f),"返回",playButton))
			{
				UIData._Instance .ShowAd("main");
				audio.PlayOneShot(backFX);	
				gunSelect = false;
				play = true;
			}
			// The key is built from the index, so gunIndex 2 reads "UnlockedGun2". An unlocked gun
			// gets the select button and a locked one gets the unlock button.
			if(PlayerPrefs.GetString("UnlockedGun"+gunIndex) == "TRUE")
			{
				if(GUI.Button(new Rect(Screen.width*0.65f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.2f),"选择",playButton))
				{
					UIData._Instance .ShowAd("main");
					
					audio.PlayOneShot(clickFX);	
					
					// The chosen gun index is saved under "Gun" before the load, for the loaded
					// level to read.
					PlayerPrefs.SetInt("Gun",gunIndex);
					
					// Loads by build index relative to the current scene. If this menu is index 0
					// and level 3 was picked, scene 5 loads.
					Application.LoadLevel(Application.loadedLevel +loadLevel);


				}
			}
			else if(GUI.Button(new Rect(Screen.width*0.65f,Screen.height*0.8f,Screen.width*0.4f,Screen.height*0.2f),"视频解锁",playButton))
			{
				// Locked guns 1 and 2 start a purchase through the Soomla store, using the item id
				// of goods 0 or goods 1. Any other index does nothing here.
				if(gunIndex == 1)
				{
					print("lock scene1");
					Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaTest.goods[0].ItemId);
				}
				if(gunIndex == 2)
				{
					print("lock scene2");
					Soomla.Store.StoreInventory.BuyItem(Soomla.SoomlaTest.goods[1].ItemId);
				}
			}
		}

	 }
	
}
