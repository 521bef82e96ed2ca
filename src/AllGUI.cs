/*
 * Runs the game's menu screens and its in-level result and pause screens. Button callbacks and the
 * Escape key move NGUI panels on or off screen by giving their SpringPanel components a new
 * target. The static GlobalEngine fields hold the shared state: gameState says which menu screen
 * is showing, so Update can send Escape to the right back handler; maxLevel decides which level
 * buttons are unlocked; currentScene holds the chosen level across scene loads. MoPub ads are
 * loaded in Awake and shown at exit, after player selection and at mission end. In a level,
 * MissionFail and MissionClear hide the controls, and then a coroutine freezes time and shows the
 * result panel.
 */
using UnityEngine;
using System.Collections;

public class AllGUI : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start by a lookup by name; SettingMusic uses its AudioSource, so SettingMusic
	/// only works after Start has run.
	/// </summary>
	GameObject musicAudio;
	/// <summary>
	/// Seconds the briefing typing sound plays before stopSound stops it, set for each level in
	/// SelectLevel and PressedNextLevelLevelClear, for example 5 for level 1 and 9 for level 2.
	/// </summary>
	public float delayTime;
	
	public GameObject gamePlayPanel;
	/// <summary>
	/// Level number parsed from the name of the clicked level button in SelectLevel.
	/// </summary>
	int sellevel=0;
	
	/// <summary>
	/// Passed to PressedBackMissionBriefing when Escape is pressed while gameState is
	/// missionbriefing.
	/// </summary>
	public GameObject MissionBriefingPanel;
	
	/// <summary>
	/// True only when the loaded scene is "main menu"; Update ignores Escape in every other scene.
	/// </summary>
	bool mainMenuFlag;
	
	public static bool IsBack=false;
    /// <summary>
    /// Awake runs before any Start, so the banner exists and the interstitials have been requested
    /// before Start or a button handler tries to show them.
    /// </summary>
    void Awake()
    {
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.loadAd(MoPubAds._interstitialOnExit);
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);

    }
	void Start () {
        
        // Scenes at build index 3 or higher skip showBanner here.
        if (Application.loadedLevel < 3)
        {
            MoPubAds.showBanner();
        
        }
         // IsBack is static, so it keeps its value across scene loads. The play and back buttons
         // set it, and the next scene's Start then shows the end-of-game interstitial once.
         if (IsBack == true)
        {
             MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
             IsBack = false;
        }
        
		// The scene must contain an object named "Music Audio"; otherwise Find returns null, this
		// line throws, and the rest of Start never runs.
		musicAudio = GameObject.Find("Music Audio").gameObject;
		
		// In the main menu, Start restores saved settings and unlocks level buttons; other scenes
		// only apply the static soundEnable flag to the listener volume.
		if(Application.loadedLevelName == "main menu")
		{
			mainMenuFlag = true;
			GlobalEngine.gameState = GlobalEngine.GameState.mainmenu;
			
			// Sound defaults to on (1) when the key has never been saved; setting
			// AudioListener.volume mutes or unmutes every source at once.
			if(PlayerPrefs.GetInt("Sound",1) == 1)
			{
				GlobalEngine.soundEnable = true;
				AudioListener.volume = 1;
			}
			else
			{
				GlobalEngine.soundEnable = false;
				AudioListener.volume = 0;
			}
			
			// MaxLevel defaults to 1, so with no saved progress only level 1 is playable.
			GlobalEngine.maxLevel = PlayerPrefs.GetInt("MaxLevel",1);
			
			// Every button from 2 to 15 first gets its locked sprite, "b" plus its number (tag "7"
			// gets "b7"); the threshold checks below then give the plain number sprite to the
			// unlocked ones. Level 1 is never touched here. Each button must carry a tag equal to
			// its number.
			for(int i=2;i<=15;i++)
			{
				GameObject.FindWithTag(i.ToString()).GetComponent<UISprite>().spriteName = "b"+i.ToString();
				GameObject.FindWithTag(i.ToString()).GetComponent<UIButton>().normalSprite = "b"+i.ToString();
				GameObject.FindWithTag(i.ToString()).GetComponent<UIButton>().pressedSprite = "b"+i.ToString();
			}
			
			// Each check unlocks one button: with maxLevel 4, buttons 2, 3 and 4 show "2", "3" and
			// "4", while 5 through 15 keep "b5" through "b15".
			if(GlobalEngine.maxLevel>=2)
			{
				GameObject.FindWithTag("2").GetComponent<UISprite>().spriteName = "2";
				GameObject.FindWithTag("2").GetComponent<UIButton>().normalSprite = "2";
				GameObject.FindWithTag("2").GetComponent<UIButton>().pressedSprite = "2";
			}
			
			if(GlobalEngine.maxLevel>=3)
			{
				GameObject.FindWithTag("3").GetComponent<UISprite>().spriteName = "3";
				GameObject.FindWithTag("3").GetComponent<UIButton>().normalSprite = "3";
				GameObject.FindWithTag("3").GetComponent<UIButton>().pressedSprite = "3";
			}
			
			if(GlobalEngine.maxLevel>=4)
			{
				GameObject.FindWithTag("4").GetComponent<UISprite>().spriteName = "4";
				GameObject.FindWithTag("4").GetComponent<UIButton>().normalSprite = "4";
				GameObject.FindWithTag("4").GetComponent<UIButton>().pressedSprite = "4";
			}
			
			if(GlobalEngine.maxLevel>=5)
			{
				GameObject.FindWithTag("5").GetComponent<UISprite>().spriteName = "5";
				GameObject.FindWithTag("5").GetComponent<UIButton>().normalSprite = "5";
				GameObject.FindWithTag("5").GetComponent<UIButton>().pressedSprite = "5";
			}
			
			if(GlobalEngine.maxLevel>=6)
			{
				GameObject.FindWithTag("6").GetComponent<UISprite>().spriteName = "6";
				GameObject.FindWithTag("6").GetComponent<UIButton>().normalSprite = "6";
				GameObject.FindWithTag("6").GetComponent<UIButton>().pressedSprite = "6";
			}
			
			if(GlobalEngine.maxLevel>=7)
			{
				GameObject.FindWithTag("7").GetComponent<UISprite>().spriteName = "7";
				GameObject.FindWithTag("7").GetComponent<UIButton>().normalSprite = "7";
				GameObject.FindWithTag("7").GetComponent<UIButton>().pressedSprite = "7";
			}
			
			if(GlobalEngine.maxLevel>=8)
			{
				GameObject.FindWithTag("8").GetComponent<UISprite>().spriteName = "8";
				GameObject.FindWithTag("8").GetComponent<UIButton>().normalSprite = "8";
				GameObject.FindWithTag("8").GetComponent<UIButton>().pressedSprite = "8";
			}
			
			if(GlobalEngine.maxLevel>=9)
			{
				GameObject.FindWithTag("9").GetComponent<UISprite>().spriteName = "9";
				GameObject.FindWithTag("9").GetComponent<UIButton>().normalSprite = "9";
				GameObject.FindWithTag("9").GetComponent<UIButton>().pressedSprite = "9";
			}
			
			if(GlobalEngine.maxLevel>=10)
			{
				GameObject.FindWithTag("10").GetComponent<UISprite>().spriteName = "10";
				GameObject.FindWithTag("10").GetComponent<UIButton>().normalSprite = "10";
				GameObject.FindWithTag("10").GetComponent<UIButton>().pressedSprite = "10";
			}
			
			if(GlobalEngine.maxLevel>=11)
			{
				GameObject.FindWithTag("11").GetComponent<UISprite>().spriteName = "11";
				GameObject.FindWithTag("11").GetComponent<UIButton>().normalSprite = "11";
				GameObject.FindWithTag("11").GetComponent<UIButton>().pressedSprite = "11";
			}
			
			if(GlobalEngine.maxLevel>=12)
			{
				// Unlike the other buttons, button 12 is found by object name, so that object must
				// be named "12".
				GameObject.Find("12").GetComponent<UISprite>().spriteName = "12";
				GameObject.Find("12").GetComponent<UIButton>().normalSprite = "12";
				GameObject.Find("12").GetComponent<UIButton>().pressedSprite = "12";
			}
			
			if(GlobalEngine.maxLevel>=13)
			{
				GameObject.FindWithTag("13").GetComponent<UISprite>().spriteName = "13";
				GameObject.FindWithTag("13").GetComponent<UIButton>().normalSprite = "13";
				GameObject.FindWithTag("13").GetComponent<UIButton>().pressedSprite = "13";
			}
			
			if(GlobalEngine.maxLevel>=14)
			{
				GameObject.FindWithTag("14").GetComponent<UISprite>().spriteName = "14";
				GameObject.FindWithTag("14").GetComponent<UIButton>().normalSprite = "14";
				GameObject.FindWithTag("14").GetComponent<UIButton>().pressedSprite = "14";
			}
			
			if(GlobalEngine.maxLevel>=15)
			{
				GameObject.FindWithTag("15").GetComponent<UISprite>().spriteName = "15";
				GameObject.FindWithTag("15").GetComponent<UIButton>().normalSprite = "15";
				GameObject.FindWithTag("15").GetComponent<UIButton>().pressedSprite = "15";
			}
			
			
			if(GlobalEngine.soundEnable==true)
			{
				GameObject.Find("Sound").GetComponent<UISprite>().spriteName = "sound11";
				GameObject.Find("Sound").GetComponent<UIButton>().normalSprite = "sound11";
			}
			else
			{
				GameObject.Find("Sound").GetComponent<UISprite>().spriteName = "sound11";
				GameObject.Find("Sound").GetComponent<UIButton>().normalSprite = "sound11";
			}
			
			
			// Puts the main menu panel at the origin so it is on screen when the scene opens; the
			// other panels reach the origin only through SpringPanel targets.
			GameObject.Find("MainMenu").transform.position = new Vector3(0,0,0);
		}
		else
		{
			// In non-menu scenes, soundEnable comes from the static field last set in the main
			// menu, not from PlayerPrefs; a static field keeps its value across scene loads.
			mainMenuFlag = false;
			if(GlobalEngine.soundEnable==true)
			{
				AudioListener.volume = 1;
			}
			else
			{
				AudioListener.volume = 0;
			}
			
		}
		
	}
	
	/// <summary>
	/// Unity reports the Android back key as KeyCode.Escape. Each menu state goes back one screen:
	/// mainmenu opens the exit dialog, quit closes it, selection returns to the main menu,
	/// levelselect to player selection, and missionbriefing to level select.
	/// </summary>
	void Update(){
		
		if(Input.GetKeyDown(KeyCode.Escape) ){
		if(mainMenuFlag == true)
		{
			if(GlobalEngine.gameState == GlobalEngine.GameState.mainmenu)
			{
				PressedExitMainMenu();
			}
			else if(GlobalEngine.gameState == GlobalEngine.GameState.levelselect)
			{
				PressedBackPlayerSelection();
			}
			else if(GlobalEngine.gameState == GlobalEngine.GameState.missionbriefing)
			{
				PressedBackMissionBriefing(MissionBriefingPanel);
			}
			else if(GlobalEngine.gameState == GlobalEngine.GameState.quit)
			{
				PressedNoExitGame();
			}
			else if(GlobalEngine.gameState == GlobalEngine.GameState.selection)
			{
				PressedBackSelectLevel();
			}
		}
	}
	}
	
	/// <summary>
	/// Flips the flag and saves it under "Sound", so the next main menu Start restores it; a volume
	/// of 0 silences all audio through the listener.
	/// </summary>
	public void SettingSound()
	{
		GlobalEngine.soundEnable = !GlobalEngine.soundEnable;
		
		if(GlobalEngine.soundEnable==true)
		{
			PlayerPrefs.SetInt("Sound",1);
			AudioListener.volume = 1;
			GameObject.Find("Sound").GetComponent<UISprite>().spriteName = "sound11";
			GameObject.Find("Sound").GetComponent<UIButton>().normalSprite = "sound11";
		}
		else
		{
			PlayerPrefs.SetInt("Sound",0);
			AudioListener.volume = 0;
			GameObject.Find("Sound").GetComponent<UISprite>().spriteName = "sound11";
			GameObject.Find("Sound").GetComponent<UIButton>().normalSprite = "sound11";
		}
	}
	
	/// <summary>
	/// Flips the music flag and saves it under "Music". The button shows the normal sprite when
	/// music is on and the pressed sprite when it is off, and music plays only while the
	/// AudioSource reached through the legacy audio property is enabled.
	/// </summary>
	public void SettingMusic()
	{
		GlobalEngine.musicEnable = !GlobalEngine.musicEnable;
		
		if(GlobalEngine.musicEnable==true)
		{
			
			GameObject.Find("MainMenuBG/Music").GetComponent<UISprite>().spriteName = "btn_music_normal";
			GameObject.Find("MainMenuBG/Music").GetComponent<UIButton>().normalSprite = "btn_music_normal";
			PlayerPrefs.SetInt("Music",1);
			musicAudio.audio.enabled = true;
		}
		else
		{
			GameObject.Find("MainMenuBG/Music").GetComponent<UISprite>().spriteName = "btn_music_pressed";
			GameObject.Find("MainMenuBG/Music").GetComponent<UIButton>().normalSprite = "btn_music_pressed";
			PlayerPrefs.SetInt("Music",0);
			musicAudio.audio.enabled = false;
		}
	}
	
	public void PressedMore()
	{
		Debug.Log("More button Pressed");
		AGameUtils.moreAppsLink();
	}
	
	public void PressedRate()
	{
		Debug.Log("Rate button Pressed");
		AGameUtils.SendFeedbackMail();
	}
	
	/// <summary>
	/// A SpringPanel moves toward its target once enabled, so the code sets the target first and
	/// then enables it. The main menu slides left off screen while the exit dialog slides in, and
	/// gameState quit lets Escape close the dialog through PressedNoExitGame.
	/// </summary>
	public void PressedExitMainMenu()
	{
       
        MoPubAds.showAd(MoPubAds._interstitialOnExit);
		GlobalEngine.gameState = GlobalEngine.GameState.quit;
		
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(-2000,0,0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("Exit Game").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("Exit Game").GetComponent<SpringPanel>().enabled = true;
	}
	/// <summary>
	/// Moving forward pushes the current panel to x = -2000 and moving back pushes it to x = 2000;
	/// the incoming panel always targets the origin. IsBack makes the next scene's Start show the
	/// game-end interstitial.
	/// </summary>
	public void PressedPlayMainMenu()
	{
		IsBack = true;
		GlobalEngine.gameState = GlobalEngine.GameState.selection;
		
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(-2000,0,0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().enabled = true;
		
	}
	
	/// <summary>
	/// Returns from player selection to the main menu and also sets IsBack.
	/// </summary>
	public void PressedBackSelectLevel()
	{
		IsBack = true;
		GlobalEngine.gameState = GlobalEngine.GameState.mainmenu;
		
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().target = new Vector3(2000,0,0);
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
	}
		
	/// <summary>
	/// Returns from level select to player selection; state becomes selection, so the next Escape
	/// goes back to the main menu.
	/// </summary>
	public void PressedBackPlayerSelection()
	{
		GlobalEngine.gameState = GlobalEngine.GameState.selection;
		
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().target = new Vector3(2000,0,0);
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().enabled = true;
	}
	
	/// <summary>
	/// Shows the selection interstitial, then moves forward from player selection to level select.
	/// </summary>
	public void PressedNextPlayerSelection()
	{
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		GlobalEngine.gameState = GlobalEngine.GameState.levelselect;
		
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().target = new Vector3(-2000,0,0);
		GameObject.Find("PlayerSelection").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().enabled = true;
	}
	
	/// <summary>
	/// The button's object name must be an integer string, since Convert.ToInt32 throws
	/// FormatException otherwise. A level above maxLevel returns before anything changes: with
	/// maxLevel 3, clicking "5" does nothing.
	/// </summary>
	public void SelectLevel(GameObject obj)
	{
		sellevel = System.Convert.ToInt32(obj.name);
		
		if(sellevel>GlobalEngine.maxLevel)
		return;
		
		GlobalEngine.gameState = GlobalEngine.GameState.missionbriefing;
		
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().target = new Vector3(-2000,0,0);
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("MissionBriefing").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("MissionBriefing").GetComponent<SpringPanel>().enabled = true;
		
		// Each level sets the briefing text and the typing sound length; a number outside 1 to 15
		// keeps the previous label text and delayTime.
		if(sellevel == 1)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy tanks.";
			delayTime = 5;
		}
		
		if(sellevel == 2)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy towers.";
			delayTime = 9;	
		}
		
		if(sellevel == 3)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 warships.";	
			delayTime = 8.5f;	
		}
		
		if(sellevel == 4)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy jets.";	
			delayTime = 8;	
		
		}
		
		if(sellevel == 5)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 2 enemy tanks, 2 towers and 1 enemy helicopter.";
			delayTime = 8.5f;
		}

		if(sellevel == 6)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 enemy tanks.";
			delayTime = 8.5f;
		}
		
		if(sellevel == 7)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 enemy towers.";	
			delayTime = 8.5f;	
		}
		
		if(sellevel == 8)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 warships.";	
			delayTime = 8.5f;	
		}
		
		if(sellevel == 9)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 enemy jets.";	
			delayTime = 8.5f;	
		
		}
		
		if(sellevel == 10)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 3 enemy tanks, 2 towers and 2 enemy helicopters.";
			delayTime = 8.5f;
		}

		if(sellevel == 11)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 enemy tanks.";	
			delayTime = 8.5f;
		}
		
		if(sellevel == 12)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 enemy towers.";	
			delayTime = 8.5f;	
		}
		
		if(sellevel == 13)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 warships.";		
			delayTime = 8.5f;
		}
		
		if(sellevel == 14)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 enemy jets.";	
			delayTime = 8.5f;	
		
		}
		
		if(sellevel == 15)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy tanks, 3 towers and 3 enemy helicopters.";
			delayTime = 8.5f;
		}
		
		
		// Stored in the static GlobalEngine.currentScene so the chosen level outlives the scene
		// load started from the briefing's play button.
		GlobalEngine.currentScene = sellevel;
		
		// The typing sound starts here, and stopSound stops it after delayTime seconds.
		GameObject.Find("Main Camera/Music Audio").GetComponent<AudioSource>().Play();
		
		StartCoroutine(stopSound());
		
		// The back and play handlers destroy this component again, so each new briefing adds a
		// fresh one that types the new text.
		GameObject.Find("MissionBriefing/Container/MissionBG/Label").AddComponent<TypewriterEffect>();
	}
	
	/// <summary>
	/// Slides the given briefing panel right, brings level select back, cuts the typing sound short
	/// and removes the typewriter component added in SelectLevel.
	/// </summary>
	public void PressedBackMissionBriefing(GameObject obj)
	{
		GlobalEngine.gameState = GlobalEngine.GameState.levelselect;
		
		obj.GetComponent<SpringPanel>().target = new Vector3(2000,0,0);
		obj.GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("SelectLevel").GetComponent<SpringPanel>().enabled = true;	
		
		GameObject.Find("Main Camera/Music Audio").GetComponent<AudioSource>().Stop();
		
		Destroy(GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<TypewriterEffect>());
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so it only runs out while Time.timeScale is above 0.
	/// </summary>
	IEnumerator stopSound()
	{
		yield return new WaitForSeconds(delayTime);
		GameObject.Find("Main Camera/Music Audio").GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// The pause and result screens set Time.timeScale to 0, and that value carries across scene
	/// loads, so it is reset to 1 before "Loading" is loaded.
	/// </summary>
	public void PressedPlayMissionBriefing(GameObject obj)
	{
		GameObject.Find("Main Camera/Music Audio").GetComponent<AudioSource>().Stop();
		
		Destroy(GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<TypewriterEffect>());
		
		Time.timeScale = 1;
        
		Application.LoadLevel("Loading");
        
	}
	
	/// <summary>
	/// Loads the same "Loading" scene without stopping the typing sound or removing the typewriter
	/// component, so it suits a briefing that was reopened inside a level.
	/// </summary>
	public void PressedRealGamePlayMissionBriefing()
	{
		
		Time.timeScale = 1;
		Application.LoadLevel("Loading");
		
	}
	
	public void PressedYesExitGame()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Closes the in-level "Exit Game1" dialog and resumes play: it restores time, re-enables the
	/// player's Indicator, restarts the player and music audio, and shows the gameplay controls
	/// again.
	/// </summary>
	public void PressedNoExitGame1()
	{
		GlobalEngine.gameState = GlobalEngine.GameState.mainmenu;
		
		GameObject.Find("Exit Game1").GetComponent<SpringPanel>().target = new Vector3(2000,0,0);
		GameObject.Find("Exit Game1").GetComponent<SpringPanel>().enabled = true;
		
		Time.timeScale = 1;
		
		GameObject.Find("Player").GetComponent<Indicator>().enabled = true;
		GameObject.Find("Player").GetComponent<AudioSource>().Play();
		GameObject.Find("Music Audio").GetComponent<AudioSource>().Play();
		
		EnableGUIandControl();
	}
	
	/// <summary>
	/// Resets Time.timeScale, which otherwise keeps the 0 left by a pause or result screen.
	/// </summary>
	public void PressedYesExitGame1()
	{
		Application.LoadLevel("main menu");
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Reverses PressedExitMainMenu: the dialog slides right and the main menu returns to the
	/// origin.
	/// </summary>
	public void PressedNoExitGame()
	{
		GlobalEngine.gameState = GlobalEngine.GameState.mainmenu;
		
		GameObject.Find("Exit Game").GetComponent<SpringPanel>().target = new Vector3(2000,0,0);
		GameObject.Find("Exit Game").GetComponent<SpringPanel>().enabled = true;
		
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("MainMenu").GetComponent<SpringPanel>().enabled = true;
	}
	
	/// <summary>
	/// Restores time and slides the pause panel up to y = 1000, off screen, before turning the
	/// player's indicator, sound and controls back on.
	/// </summary>
	public void PressedResumePause()
	{
		Time.timeScale = 1;
		
		GameObject.Find("Pause").GetComponent<SpringPanel>().target = new Vector3(0,1000,0);
		GameObject.Find("Pause").GetComponent<SpringPanel>().enabled = true;

		GameObject.Find("Player").GetComponent<Indicator>().enabled = true;
		GameObject.Find("Player").GetComponent<AudioSource>().Play();
		
		Debug.Log("Resume");
		EnableGUIandControl();
	}
	
	/// <summary>
	/// MissionFail and MissionClear hide the gameplay panel, and the resume handlers show it again.
	/// </summary>
	public void EnableGUIandControl()
	{
		gamePlayPanel.SetActive(true);
	}
	
	public void DisableGUIandControl()
	{
		
		gamePlayPanel.SetActive(false);
		
	}
	
	/// <summary>
	/// Reloads the current scene by name, after resetting time as every scene change here does.
	/// </summary>
	public void PressedReplayPause()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void PressedMenuPause()
	{
		Time.timeScale = 1;
		Application.LoadLevel("main menu");
	}
	
	public void PressedReplayLevelFailed()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void PressedMenuLevelFailed()
	{
		Time.timeScale = 1;
		Application.LoadLevel("main menu");
	}
	
	/// <summary>
	/// Moves from a cleared level to the next level's briefing in the same scene. Time.timeScale
	/// stays at the 0 set by Clear until PressedRealGamePlayMissionBriefing resets it. Example:
	/// currentScene 4 becomes 5, and the label reads "2 enemy tanks, 2 towers and 1 enemy
	/// helicopter" with delayTime 8.5.
	/// </summary>
	public void PressedNextLevelLevelClear()
	{
		// Application.LoadLevel does not return from this method, so the steps below still run in
		// this frame.
		if(Application.loadedLevelName == "Level15"){
			Application.LoadLevel(Application.loadedLevel);
		}

		GlobalEngine.currentScene = GlobalEngine.currentScene+1;	
		
		// The Level Clear panel slides up off screen, the same way the pause panel leaves.
		GameObject.Find("Level Clear").GetComponent<SpringPanel>().target = new Vector3(0,1000,0);
		GameObject.Find("Level Clear").GetComponent<SpringPanel>().enabled = true;
		if(GlobalEngine.currentScene == 1)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy tanks.";
			delayTime = 5;
		}
		
		if(GlobalEngine.currentScene == 2)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy towers.";
			delayTime = 9;	
		}
		
		if(GlobalEngine.currentScene == 3)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 warships.";	
			delayTime = 8.5f;	
		}
		
		if(GlobalEngine.currentScene == 4)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy jets.";	
			delayTime = 8;	
		}
		
		if(GlobalEngine.currentScene == 5)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 2 enemy tanks, 2 towers and 1 enemy helicopter.";
			delayTime = 8.5f;
		}
		
		if(GlobalEngine.currentScene == 6)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 enemy tanks.";
			delayTime = 8.5f;
		}
		
		if(GlobalEngine.currentScene == 7)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 enemy towers.";	
			delayTime = 8.5f;	
		}
		
		if(GlobalEngine.currentScene == 8)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 warships.";	
			delayTime = 8.5f;	
		}
		
		if(GlobalEngine.currentScene == 9)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 6 enemy jets.";	
			delayTime = 8.5f;	
		}
		
		if(GlobalEngine.currentScene == 10)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 3 enemy tanks, 2 towers and 2 enemy helicopters.";
			delayTime = 8.5f;
		}
		
		if(GlobalEngine.currentScene == 11)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 enemy tanks.";	
			delayTime = 8.5f;
		}
		
		if(GlobalEngine.currentScene == 12)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 enemy towers.";	
			delayTime = 8.5f;	
		}
		
		if(GlobalEngine.currentScene == 13)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 warships.";		
			delayTime = 8.5f;
		}
		
		if(GlobalEngine.currentScene == 14)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 7 enemy jets.";	
			delayTime = 8.5f;	
		}
		
		if(GlobalEngine.currentScene == 15)
		{
			GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<UILabel>().text="Eliminate and destroy 4 enemy tanks, 3 towers and 3 enemy helicopters.";
			delayTime = 8.5f;
		}
		

		GameObject.Find("Main Camera/Music Audio").GetComponent<AudioSource>().Play();
		// Enables a TypewriterEffect that must already be on the label in this scene; GetComponent
		// returns null when none is present.
		GameObject.Find("MissionBriefing/Container/MissionBG/Label").GetComponent<TypewriterEffect>().enabled = true;
		
		Debug.Log("Typing Delay Time==="+delayTime.ToString());
		
		GameObject.Find("MissionBriefing").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("MissionBriefing").GetComponent<SpringPanel>().enabled = true;
		
		

	}
	
	/// <summary>
	/// Stops the same typing sound that stopSound stops after delayTime.
	/// </summary>
	public void StopTypingSound()
	{
		GameObject.Find("Main Camera/Music Audio").GetComponent<AudioSource>().Stop();
		Debug.Log("________________");
		
	}

	public void PressedReplayLevelClear()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void PressedMenuLevelClear()
	{
		Time.timeScale = 1;
		Application.LoadLevel("main menu");
	}
	
	/// <summary>
	/// The controls are hidden and the ad is requested at once, while the failure panel waits in
	/// the Fail coroutine. Starting it by name requires the string to match the method name
	/// exactly.
	/// </summary>
	public void MissionFail()
	{
		StartCoroutine("Fail");
		DisableGUIandControl();
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
	}
	
	IEnumerator Fail()
	{
		// Five seconds of scaled time pass with the game still running before it freezes.
		yield return new WaitForSeconds(5);
		
		// With timeScale 0, physics and scaled time stop; every result-screen button sets
		// timeScale back to 1.
		Time.timeScale = 0;
		
		GameObject.Find("Level Failed").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("Level Failed").GetComponent<SpringPanel>().enabled = true;
	
		GameObject.Find("Player").GetComponent<Indicator>().enabled = false;
		GameObject.Find("Player").GetComponent<RadarSystem>().enabled = false;
	}

	/// <summary>
	/// Same order as MissionFail, but Clear waits only 1 second and also saves progress.
	/// </summary>
	public void MissionClear()
	{
		DisableGUIandControl();
		StartCoroutine("Clear");
         MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
	}

	IEnumerator Clear()
	{
		yield return new WaitForSeconds(1);
		
		Time.timeScale = 0;
		GameObject.Find("Level Clear").GetComponent<SpringPanel>().target = new Vector3(0,0,0);
		GameObject.Find("Level Clear").GetComponent<SpringPanel>().enabled = true;
		
		// Unlocks the next level, up to 15. Clearing level 3 with maxLevel 3 gives 4; replaying
		// level 2 with maxLevel 6 keeps 6; clearing level 15 gives min(16, 15) = 15.
		GlobalEngine.maxLevel = Mathf.Min(Mathf.Max(GlobalEngine.currentScene+1,GlobalEngine.maxLevel),15);
		
		// Saved, so the next main menu Start unlocks the matching buttons.
		PlayerPrefs.SetInt("MaxLevel",GlobalEngine.maxLevel);	
		
		GameObject.Find("Player").GetComponent<Indicator>().enabled = false;
		GameObject.Find("Player").GetComponent<RadarSystem>().enabled = false;
		
		// Pause keeps each clip's position; PressedNoExitGame1 and PressedResumePause restart the
		// player and music sources with Play.
		GameObject.Find("Player").GetComponent<AudioSource>().Pause();
		GameObject.Find("Music Audio").GetComponent<AudioSource>().Pause();
	}
	
}
