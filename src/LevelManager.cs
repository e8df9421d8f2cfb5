/*
 * Loads scenes for the title screen, the main alley, the end screen and the levels listed in
 * Levels, and records which level is current. Game_LoadNewGame resets to level 0 and loads the
 * main alley, and Game_QuitCurrent loads the title screen; both run as coroutines. Every load goes
 * through LoadScreen, which sends the player to the title screen instead once TimeBomb.isTimedOut
 * returns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelManager : MonoBehaviour {

    public TextAsset levelTxt;
	public int CurrentLevel;
	public List<GameLevel> Levels;
	
    public string TitleScreenName = "Menu";
	public string EndGameScreenName = "EndOfGame";
	public string MainAlley = Common.StringTable.Scene_Alley_Main;
	
	private static LevelManager _instance;
    /// <summary>
    /// Same lazy lookup as GameManager: it finds an existing instance or creates a container
    /// holding a new one.
    /// </summary>
    public static LevelManager Instance{
        get{
            if (_instance == null) {
                //Find Manager
                _instance = (LevelManager)FindObjectOfType(typeof(LevelManager));

                //Handle not finding Manager
                if (_instance == null)
                {
                    GameObject container = new GameObject("LevelManager_Container");
                    _instance = container.AddComponent(typeof(LevelManager)) as LevelManager;
                }
                    
            }
            return _instance;
        }
     }
     
     public string CurrentLevelDescription() {
		// Returns an empty string when Levels is unset or CurrentLevel is past its end.
		if(Levels != null && Levels.Count > CurrentLevel) {
			return Levels[CurrentLevel].LevelName;
		}
		return string.Empty;
     }
     
     void Awake(){
        Messenger.AddListener(GameEvents.Game_LoadNewGame, StartNewGame);
        Messenger.AddListener(GameEvents.Game_QuitCurrent, LoadMainMenu);
     }

    // Use this for initialization
    void Start () {
		// Start gives an empty list only where none was assigned before it runs.
		if (Levels == null) Levels = new List<GameLevel>();

    }
    
    void OnDestroy() {
        Messenger.RemoveListener(GameEvents.Game_LoadNewGame, StartNewGame);
        Messenger.RemoveListener(GameEvents.Game_QuitCurrent, LoadMainMenu);
    }

    /// <summary>
    /// CurrentLevel is set as soon as this is called, but the scene loads only when the returned
    /// enumerator is run, for example by StartCoroutine.
    /// </summary>
    public IEnumerator OpenLevel(string levelToLoad) {
    	Debug.Log (string.Format("LevelManagerz:OpenLevel:{0}", levelToLoad));
    	int i = 0;
    	foreach(GameLevel level in Levels) {
    		// If no SceneName matches, CurrentLevel keeps its previous value and that level loads
    		// instead; with duplicate names, the first match wins.
    		if (levelToLoad.CompareTo(level.SceneName) == 0) {
    			CurrentLevel = i;
    			break;
    		}
    		i++;
    	}
    	return LoadScreen(Levels[CurrentLevel].SceneName);
    }
    
    public IEnumerator ReloadScene() {
        return LoadScreen(Application.loadedLevelName);
    }
    
    public void StartNewGame(){
		Debug.Log("LevelManager:StartNewGame");
      	StartCoroutine(NewGame());
    }
    
    public void LoadMainMenu() {
		Debug.Log("LevelManager:LoadMainMenu");

        StartCoroutine(OpenTitleScreen());
    }
    public IEnumerator NewGame(){
		CurrentLevel = 0;
    	// CurrentLevel is reset even though the main alley is loaded by name rather than from
    	// Levels.
    	return LoadScreen(MainAlley);
    }
    
    public IEnumerator OpenTitleScreen() {
    	return LoadScreen( TitleScreenName);
    }
    
    public IEnumerator OpenEndScreen() {
    	return LoadScreen(EndGameScreenName);
    }
    
    IEnumerator LoadScreen(string screenName) {
    	Debug.Log(string.Format("LevelManager.LoadScreen({0});", screenName));
		if( !TimeBomb.isTimedOut()) {
			// The load is requested before the first yield, so it happens as soon as the
			// enumerator is first advanced, which StartCoroutine does at once.
			Application.LoadLevel(screenName);
		} else {
			Application.LoadLevel(TitleScreenName);
		}
      	yield return new WaitForSeconds (0.01f);
    }
    
    public void QuitGame() {
    	Application.Quit();
    }
    
    void Update () {
	}
	
	public List<GameLevel> GetLevels()
	{
		return Levels;
	}
	
    
}
