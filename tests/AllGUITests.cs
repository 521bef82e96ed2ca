/*
 * Exercises AllGUI through the example's command runner. Each test writes a preferences file,
 * starts the menu scene, feeds action lines to Program.Run, and asserts on positions, components,
 * statics and the captured console log. The constructor resets the game statics that survive scene
 * loads and redirects the console. Parallel runs are off because every test shares that static
 * state. A panel counts as shown at center and as parked at left, right or up.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs AllGUI in the example's scenes, through the example's own actions and frames.
/// </summary>
public class AllGUITests {
	
	/// <summary>
	/// Scenes.Panel parks hidden panels right at x 2000 or up at y 1000. Left is where a panel goes
	/// when the next one slides in.
	/// </summary>
	static readonly Vector3 center = new Vector3(0,0,0), left = new Vector3(-2000,0,0), right = new Vector3(2000,0,0), up = new Vector3(0,1000,0);
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// xUnit builds one instance per test, so each test saves its preferences to its own fresh
	/// temporary file.
	/// </summary>
	readonly string prefsPath = Path.GetTempFileName();
	
	public AllGUITests()
	{
		GlobalEngine.gameState = GlobalEngine.GameState.mainmenu;
		GlobalEngine.soundEnable = GlobalEngine.musicEnable = true;
		GlobalEngine.maxLevel = GlobalEngine.currentScene = 1;
		AllGUI.IsBack = false;
		Time.timeScale = AudioListener.volume = 1;
		Engine.quit = false;
		// Captures Debug.Log output, including the MoPub and OpenURL lines the assertions search
		// for.
		Console.SetOut(log);
	}
	
	/// <summary>
	/// Each argument is one key=value line, e.g. MaxLevel=4. No arguments gives an empty file and
	/// so default preferences.
	/// </summary>
	void Start(params string[] prefs)
	{
		File.WriteAllLines(prefsPath, prefs);
		Program.Start(prefsPath);
	}
	
	static void Run(params string[] lines)
	{
		foreach(string line in lines)
			Program.Run(line);
	}
	
	/// <summary>
	/// Throws NullReferenceException when no active object matches the path, since Find then
	/// returns null.
	/// </summary>
	static T Get<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}
	
	static Vector3 At(string path)
	{
		return GameObject.Find(path).transform.position;
	}
	
	/// <summary>
	/// Freezes time first, so the assertion shows the button itself restores timeScale to 1 on the
	/// way to the scene.
	/// </summary>
	static void AssertLoadsUnfrozen(string button, string scene)
	{
		Time.timeScale = 0;
		Run(button);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}
	
	/// <summary>
	/// Replay must reload the current scene with new objects, which the different Player shows.
	/// Menu must then reach the main menu, and both must unfreeze time.
	/// </summary>
	static void AssertReplayAndMenu(string replay, string menu)
	{
		GameObject player = GameObject.Find("Player");
		AssertLoadsUnfrozen(replay, Application.loadedLevelName);
		Assert.NotSame(player, GameObject.Find("Player"));
		AssertLoadsUnfrozen(menu, "main menu");
	}
	
	static void AssertGameResumed()
	{
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<Indicator>("Player").enabled);
		Assert.True(Get<AudioSource>("Player").isPlaying);
		Assert.True(Get<AllGUI>("UI Root").gamePlayPanel.activeSelf);
	}
	
	/// <summary>
	/// Besides pressing DisableGUIandControl, sets by hand the frozen time, centered panel,
	/// disabled Indicator and stopped audio that a resume must undo.
	/// </summary>
	static void PauseGame(string panel)
	{
		Run("DisableGUIandControl");
		Time.timeScale = 0;
		GameObject.Find(panel).transform.position = center;
		Get<Indicator>("Player").enabled = false;
		Get<AudioSource>("Player").Stop();
		Get<AudioSource>("Music Audio").Stop();
	}
	
	[Fact]
	public void MainMenuStartLocksLevelsAboveMaxLevelAndReadsSound()
	{
		// MaxLevel=4 leaves levels 2 to 4 with their plain sprites and gives 5 to 15 a b prefix,
		// e.g. b5.
		Start("MaxLevel=4", "Sound=0");
		
		for(int i=2;i<=15;i++)
		{
			string sprite = i <= 4 ? i.ToString() : "b" + i;
			Assert.Equal(sprite, Get<UISprite>(i.ToString()).spriteName);
			Assert.Equal(sprite, Get<UIButton>(i.ToString()).normalSprite);
			Assert.Equal(sprite, Get<UIButton>(i.ToString()).pressedSprite);
		}
		Assert.Equal(0, AudioListener.volume);
		Assert.False(GlobalEngine.soundEnable);
		Assert.Equal(center, At("MainMenu"));
		Assert.Contains("MoPub initBanner banner TopLeft", log.ToString());
		Assert.Contains("MoPub loadAd interstitial-selection", log.ToString());
		Assert.Contains("MoPub showBanner", log.ToString());
		// The selection interstitial is only loaded at start, not shown.
		Assert.DoesNotContain("MoPub showAd", log.ToString());
	}
	
	[Fact]
	public void SoundToggleSetsVolumeAndIsSavedAcrossRestart()
	{
		Start();
		Run("SettingSound");
		Assert.False(GlobalEngine.soundEnable);
		Assert.Equal(0, AudioListener.volume);
		
		// Restarts on the same file, reloading the saved values and the menu scene.
		Program.Start(prefsPath);
		Assert.False(GlobalEngine.soundEnable);
		Assert.Equal(0, AudioListener.volume);
		
		Run("SettingSound");
		Assert.True(GlobalEngine.soundEnable);
		Assert.Equal(1, AudioListener.volume);
	}
	
	[Fact]
	public void LockedLevelMovesNothingAndOneEscapeGoesBack()
	{
		Start();
		// With the default MaxLevel of 1, level 2 is locked, so the briefing stays parked right
		// and its label stays empty.
		Run("PressedPlayMainMenu", "PressedNextPlayerSelection", "SelectLevel 2");
		Assert.Equal(GlobalEngine.GameState.levelselect, GlobalEngine.gameState);
		Assert.Equal(center, At("SelectLevel"));
		Assert.Equal(right, At("MissionBriefing"));
		Assert.Null(Get<UILabel>("MissionBriefing/Container/MissionBG/Label").text);
		
		// One Escape leaves level select straight back to player selection.
		Run("Escape");
		Assert.Equal(center, At("PlayerSelection"));
		Assert.Equal(right, At("SelectLevel"));
	}
	
	[Fact]
	public void LevelStartTakesVolumeFromGlobalEngineAndShowsGameEndAdOncePlayWasPressed()
	{
		Start("Sound=0");
		Run("PressedPlayMainMenu");
		Assert.DoesNotContain("MoPub showAd interstitial-gameplay-end", log.ToString());
		// Set by hand, so the load below must take the volume from the sound setting made at
		// start.
		AudioListener.volume = 1;
		
		Run("load Level3");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("MoPub showAd interstitial-gameplay-end", log.ToString());
	}
	
	[Fact]
	public void MenuButtonsMovePanelsAndState()
	{
		Start();
		Run("PressedPlayMainMenu");
		Assert.Equal(left, At("MainMenu"));
		Assert.Equal(center, At("PlayerSelection"));
		Assert.True(AllGUI.IsBack);
		
		Run("PressedNextPlayerSelection");
		Assert.Equal(left, At("PlayerSelection"));
		Assert.Equal(center, At("SelectLevel"));
		Assert.Equal(GlobalEngine.GameState.levelselect, GlobalEngine.gameState);
		Assert.Contains("MoPub showAd interstitial-selection", log.ToString());
		
		Run("PressedBackPlayerSelection");
		Assert.Equal(right, At("SelectLevel"));
		Assert.Equal(center, At("PlayerSelection"));
		Assert.Equal(GlobalEngine.GameState.selection, GlobalEngine.gameState);
		
		Run("PressedBackSelectLevel");
		Assert.Equal(right, At("PlayerSelection"));
		Assert.Equal(center, At("MainMenu"));
		Assert.Equal(GlobalEngine.GameState.mainmenu, GlobalEngine.gameState);
	}
	
	[Fact]
	public void MissionBriefingTypesTheLevelsTextThenBackOrPlay()
	{
		Start("MaxLevel=3");
		Run("PressedPlayMainMenu", "PressedNextPlayerSelection", "SelectLevel 3");
		AllGUI allGUI = Get<AllGUI>("UI Root");
		Assert.Equal(left, At("SelectLevel"));
		Assert.Equal(center, At("MissionBriefing"));
		Assert.Equal("Eliminate and destroy 4 warships.", Get<UILabel>("MissionBriefing/Container/MissionBG/Label").text);
		// Level 3 gets a briefing delay of 8.5 seconds, and level 1 below gets 5.
		Assert.Equal(8.5f, allGUI.delayTime);
		Assert.Equal(3, GlobalEngine.currentScene);
		Assert.NotNull(Get<TypewriterEffect>("MissionBriefing/Container/MissionBG/Label"));
		// The SelectLevel 3 line already ran one 0.1 s frame, so 8.2 s more reaches 8.3 s, short
		// of 8.5, and the sound still plays. Then 0.2 s more reaches 8.5 s and it stops.
		Run("wait 8.2");
		Assert.True(Get<AudioSource>("Main Camera/Music Audio").isPlaying);
		Run("wait 0.2");
		Assert.False(Get<AudioSource>("Main Camera/Music Audio").isPlaying);
		
		Run("PressedBackMissionBriefing MissionBriefing");
		Assert.Equal(right, At("MissionBriefing"));
		Assert.Equal(center, At("SelectLevel"));
		// Going back removes the TypewriterEffect that the briefing added to the menu's label.
		Assert.Null(Get<TypewriterEffect>("MissionBriefing/Container/MissionBG/Label"));
		Assert.Equal(GlobalEngine.GameState.levelselect, GlobalEngine.gameState);
		
		Run("SelectLevel 1");
		Assert.Equal(5f, allGUI.delayTime);
		// Play from the briefing goes to Loading, which builds nothing.
		AssertLoadsUnfrozen("PressedPlayMissionBriefing MissionBriefing", "Loading");
	}
	
	[Fact]
	public void EscapeRunsEachStatesBackAction()
	{
		Start();
		// In the main menu, the first Escape opens the exit prompt and the second closes it.
		Run("Escape");
		Assert.Equal(GlobalEngine.GameState.quit, GlobalEngine.gameState);
		Assert.Equal(center, At("Exit Game"));
		Run("Escape");
		Assert.Equal(center, At("MainMenu"));
		
		// Escape from an open briefing returns to level select, and each further Escape steps back
		// one panel.
		Run("PressedPlayMainMenu", "PressedNextPlayerSelection", "SelectLevel 1", "Escape");
		Assert.Equal(center, At("SelectLevel"));
		Run("Escape");
		Assert.Equal(center, At("PlayerSelection"));
		Run("Escape");
		Assert.Equal(center, At("MainMenu"));
		Assert.Equal(GlobalEngine.GameState.mainmenu, GlobalEngine.gameState);
	}
	
	[Fact]
	public void MusicToggleSwitchesSpriteSavedChoiceAndMusicSource()
	{
		Start();
		Run("SettingMusic");
		Assert.Equal("btn_music_pressed", Get<UISprite>("MainMenuBG/Music").spriteName);
		// The defaults passed to GetInt differ from the expected values, so a missing key would
		// fail these checks.
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Assert.False(Get<AudioSource>("Music Audio").enabled);
		
		Run("SettingMusic");
		Assert.Equal("btn_music_normal", Get<UIButton>("MainMenuBG/Music").normalSprite);
		Assert.Equal(1, PlayerPrefs.GetInt("Music", 0));
		Assert.True(Get<AudioSource>("Music Audio").enabled);
	}
	
	[Fact]
	public void MoreAndRateOpenTheirAddresses()
	{
		Start();
		Run("PressedMore", "PressedRate");
		Assert.Contains("OpenURL " + AGameUtils.moreAppsUrl, log.ToString());
		Assert.Contains("OpenURL " + AGameUtils.feedbackMailUrl, log.ToString());
	}
	
	[Fact]
	public void ExitPromptNoReturnsAndYesQuits()
	{
		Start();
		Run("PressedExitMainMenu");
		Assert.Equal(left, At("MainMenu"));
		Assert.Equal(center, At("Exit Game"));
		Assert.Contains("MoPub showAd interstitial-exit", log.ToString());
		
		Run("PressedNoExitGame");
		Assert.Equal(right, At("Exit Game"));
		Assert.Equal(center, At("MainMenu"));
		// Only Yes sets Engine.quit, which would also end Main's input loop.
		Assert.False(Engine.quit);
		
		Run("PressedYesExitGame");
		Assert.True(Engine.quit);
	}
	
	[Fact]
	public void PauseResumesReplaysOrGoesToMenu()
	{
		Start();
		// Level scenes hold Player and the Pause, Level Clear, Level Failed and Exit Game1 panels
		// that the menu scene lacks.
		Run("load Level1");
		PauseGame("Pause");
		Run("PressedResumePause");
		// Resume parks the pause panel back up at its start position.
		Assert.Equal(up, At("Pause"));
		AssertGameResumed();
		
		AssertReplayAndMenu("PressedReplayPause", "PressedMenuPause");
	}
	
	[Fact]
	public void InGameExitPromptNoResumesAndYesGoesToMenu()
	{
		Start();
		Run("load Level2");
		PauseGame("Exit Game1");
		Run("PressedNoExitGame1");
		Assert.Equal(right, At("Exit Game1"));
		// Unlike Resume on Pause, No here must also restart the music stopped by PauseGame.
		Assert.True(Get<AudioSource>("Music Audio").isPlaying);
		AssertGameResumed();
		
		AssertLoadsUnfrozen("PressedYesExitGame1", "main menu");
	}
	
	[Fact]
	public void MissionFailShowsFailedPanelAfterFiveSeconds()
	{
		Start();
		// MissionFail hides the game panel and shows the end ad at once, but the failed panel
		// comes only after 5 s.
		Run("load Level1", "MissionFail");
		Assert.False(Get<AllGUI>("UI Root").gamePlayPanel.activeSelf);
		Assert.Contains("MoPub showAd interstitial-gameplay-end", log.ToString());
		// Counting the MissionFail line's own 0.1 s frame, 4.8 s reaches 4.9 s, before 5 s. The
		// next 0.2 s lets the wait end and the panel's spring move it.
		Run("wait 4.8");
		Assert.Equal(up, At("Level Failed"));
		Assert.Equal(1, Time.timeScale);
		
		Run("wait 0.2");
		Assert.Equal(center, At("Level Failed"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<Indicator>("Player").enabled);
		Assert.False(Get<RadarSystem>("Player").enabled);
		
		AssertReplayAndMenu("PressedReplayLevelFailed", "PressedMenuLevelFailed");
	}
	
	[Fact]
	public void MissionClearUnlocksTheNextLevelAndSavesIt()
	{
		Start("MaxLevel=5");
		// Clearing level 4 unlocks level 5, which is already the saved maximum, so maxLevel stays
		// 5.
		Run("PressedPlayMainMenu", "PressedNextPlayerSelection", "SelectLevel 4", "PressedPlayMissionBriefing MissionBriefing", "load Level4", "MissionClear");
		Assert.False(Get<AllGUI>("UI Root").gamePlayPanel.activeSelf);
		// Level Clear stays parked up until its one-second wait is over.
		Assert.Equal(up, At("Level Clear"));
		Run("wait 1");
		Assert.Equal(center, At("Level Clear"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, GlobalEngine.maxLevel);
		Assert.False(Get<RadarSystem>("Player").enabled);
		Assert.False(Get<AudioSource>("Music Audio").isPlaying);
		
		// The clear froze time, and a scaled wait never elapses at timeScale 0, so time is
		// restored and level 5 is taken as the one just played.
		Time.timeScale = 1;
		GlobalEngine.currentScene = 5;
		Run("MissionClear", "wait 1");
		Assert.Equal(6, GlobalEngine.maxLevel);
		Assert.Equal(6, PlayerPrefs.GetInt("MaxLevel", 1));
		
		Time.timeScale = 1;
		// Clearing the last level leaves maxLevel at 15, the number of level buttons.
		GlobalEngine.currentScene = 15;
		Run("MissionClear", "wait 1");
		Assert.Equal(15, GlobalEngine.maxLevel);
		
		AssertReplayAndMenu("PressedReplayLevelClear", "PressedMenuLevelClear");
		// Back in the menu, level 15's button shows its unlocked sprite.
		Assert.Equal("15", Get<UISprite>("15").spriteName);
	}
	
	[Fact]
	public void NextLevelBriefsTheFollowingLevelInTheSameScene()
	{
		Start();
		// Starting from currentScene 6, Next Level briefs level 7 inside Level6 without loading
		// another scene.
		GlobalEngine.currentScene = 6;
		Run("load Level6", "MissionClear", "wait 1", "PressedNextLevelLevelClear");
		Assert.Equal(7, GlobalEngine.currentScene);
		Assert.Equal(up, At("Level Clear"));
		Assert.Equal(center, At("MissionBriefing"));
		Assert.Equal("Eliminate and destroy 6 enemy towers.", Get<UILabel>("MissionBriefing/Container/MissionBG/Label").text);
		Assert.True(Get<TypewriterEffect>("MissionBriefing/Container/MissionBG/Label").enabled);
		Assert.True(Get<AudioSource>("Main Camera/Music Audio").isPlaying);
		
		Run("StopTypingSound");
		Assert.False(Get<AudioSource>("Main Camera/Music Audio").isPlaying);
		AssertLoadsUnfrozen("PressedRealGamePlayMissionBriefing", "Loading");
		
		// In Level15, Next Level reloads the same scene, seen as a new Player object.
		Run("load Level15");
		GameObject player = GameObject.Find("Player");
		Run("PressedNextLevelLevelClear");
		Assert.Equal("Level15", Application.loadedLevelName);
		Assert.NotSame(player, GameObject.Find("Player"));
	}
}
