/// <summary>
/// Pairs a Unity scene name with a display name; LevelManager looks levels up by SceneName.
/// </summary>
public class GameLevel {
	
	public GameLevel() {
		
	}
	
	public GameLevel (string sceneName, string levelName) {
		SceneName = sceneName;
		LevelName = levelName;
	}
	public string SceneName { get; set; }
    public string LevelName { get; set; }
	public int LevelNumber { get; set; }
	public int Score { get; set; }
}
