/*
 * Builds the objects of each named scene for the engine's scene loader. Every scene except Loading
 * gets a music source under the camera, a briefing panel with a label, and a UI Root holding
 * AllGUI with its two panel fields set. The menu adds its four panels and fifteen level buttons.
 * The other scenes add the player, the in-game panels and a GamePlay object. Panels start at their
 * given position, with a disabled SpringPanel aimed there.
 */
using UnityEngine;

/// <summary>
/// Builds each scene's objects as the editor would have saved them. "Loading" holds nothing of this project.
/// </summary>
public static class Scenes {
	
	public static string[] build = { "main menu", "Loading", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10", "Level11", "Level12", "Level13", "Level14", "Level15" };
	
	public static void Build(string name)
	{
		// Loading builds nothing, so that scene has no AllGUI and no Player.
		if(name == "Loading")
			return;
		
		Child("Music Audio", new GameObject("Main Camera")).AddComponent<AudioSource>().Play();
		GameObject briefing = Panel("MissionBriefing", 2000, 0);
		GameObject label = Child("Label", Child("MissionBG", Child("Container", briefing)));
		label.AddComponent<UILabel>();
		GameObject gamePlay = null;
		
		if(name == "main menu")
		{
			GameObject mainMenu = Panel("MainMenu", 0, 0);
			Panel("PlayerSelection", 2000, 0);
			GameObject selectLevel = Panel("SelectLevel", 2000, 0);
			Panel("Exit Game", 2000, 0);
			// Button i gets the name, tag and sprite i, e.g. object 3 with tag "3". The tests
			// expect locked levels to show a different sprite after start.
			for(int i=1;i<=15;i++)
				Button(i.ToString(), selectLevel, i.ToString()).tag = i.ToString();
			Button("Sound", mainMenu, "sound11");
			Button("Music", Child("MainMenuBG", mainMenu), "btn_music_normal");
		}
		else
		{
			GameObject player = new GameObject("Player");
			player.AddComponent<Indicator>();
			player.AddComponent<RadarSystem>();
			player.AddComponent<AudioSource>().Play();
			Panel("Pause", 0, 1000);
			Panel("Level Clear", 0, 1000);
			Panel("Level Failed", 0, 1000);
			Panel("Exit Game1", 2000, 0);
			// Only level scenes add this effect, disabled. In the menu the label starts without
			// one.
			label.AddComponent<TypewriterEffect>().enabled = false;
			gamePlay = new GameObject("GamePlay");
		}
		
		// Created last, so every panel and label already exists when AddComponent runs AllGUI's
		// Awake. The two fields are set after Awake but before its first Start.
		AllGUI allGUI = new GameObject("UI Root").AddComponent<AllGUI>();
		allGUI.MissionBriefingPanel = briefing;
		allGUI.gamePlayPanel = gamePlay;
	}
	
	static GameObject Child(string name, GameObject parent)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}
	
	/// <summary>
	/// The target equals the start position, so merely enabling the spring leaves the panel where
	/// it is.
	/// </summary>
	static GameObject Panel(string name, float x, float y)
	{
		GameObject panel = new GameObject(name);
		panel.transform.position = new Vector3(x,y,0);
		SpringPanel spring = panel.AddComponent<SpringPanel>();
		spring.target = panel.transform.position;
		spring.enabled = false;
		return panel;
	}
	
	/// <summary>
	/// The sprite and both button sprites start with the same name.
	/// </summary>
	static GameObject Button(string name, GameObject parent, string sprite)
	{
		GameObject button = Child(name, parent);
		button.AddComponent<UISprite>().spriteName = sprite;
		UIButton uiButton = button.AddComponent<UIButton>();
		uiButton.normalSprite = sprite;
		uiButton.pressedSprite = sprite;
		return button;
	}
}
