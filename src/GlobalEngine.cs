/// <summary>
/// Game-wide values kept in statics, so they survive Application.LoadLevel.
/// </summary>
public class GlobalEngine {
	
	public enum GameState { mainmenu, selection, levelselect, missionbriefing, quit }
	
	public static GameState gameState = GameState.mainmenu;
	public static bool soundEnable = true;
	public static bool musicEnable = true;
	public static int maxLevel = 1;
	public static int currentScene = 1;
}
