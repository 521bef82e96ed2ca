using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs AllGUI in the example's scenes, through the example's own actions and frames.
/// </summary>
public class AllGUITests {
	
	static readonly Vector3 center = new Vector3(0,0,0), left = new Vector3(-2000,0,0), right = new Vector3(2000,0,0), up = new Vector3(0,1000,0);
	readonly StringWriter log = new StringWriter();
	readonly string prefsPath = Path.GetTempFileName();
	
	public AllGUITests()
	{
		GlobalEngine.gameState = GlobalEngine.GameState.mainmenu;
		GlobalEngine.soundEnable = GlobalEngine.musicEnable = true;
		GlobalEngine.maxLevel = GlobalEngine.currentScene = 1;
		AllGUI.IsBack = false;
		Time.timeScale = AudioListener.volume = 1;
		Engine.quit = false;
		Console.SetOut(log);
	}
	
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
	
	static T Get<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}
	
	static Vector3 At(string path)
	{
		return GameObject.Find(path).transform.position;
	}
	
	[Fact]
	public void MainMenuStartLocksLevelsAboveMaxLevelAndReadsSound()
	{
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
		Assert.DoesNotContain("MoPub showAd", log.ToString());
	}
	
	[Fact]
	public void SoundToggleSetsVolumeAndIsSavedAcrossRestart()
	{
		Start();
		Run("SettingSound");
		Assert.False(GlobalEngine.soundEnable);
		Assert.Equal(0, AudioListener.volume);
		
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
		Run("PressedPlayMainMenu", "PressedNextPlayerSelection", "SelectLevel 2");
		Assert.Equal(GlobalEngine.GameState.levelselect, GlobalEngine.gameState);
		Assert.Equal(center, At("SelectLevel"));
		Assert.Equal(right, At("MissionBriefing"));
		Assert.Null(Get<UILabel>("MissionBriefing/Container/MissionBG/Label").text);
		
		Run("Escape");
		Assert.Equal(center, At("PlayerSelection"));
		Assert.Equal(right, At("SelectLevel"));
	}
}
