/*
 * Tracks the state of a single roll and decides when it ends. Lane_Ready moves it to
 * WaitingToRoll, and Ball_Rolled starts a timer in BallRolling. Update broadcasts Roll_Complete
 * once the time since the last timer restart exceeds the current limit. Reaching the end of the
 * lane, or a strike, spare or turkey, restarts the timer with a shorter limit so the roll settles
 * sooner. Pausing sets the time scale to zero, which also stops Time.time and so freezes the roll
 * timer.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
    public bool IsPaused;
    public float longTimeLimit = 6.0f;
    public float endOfLaneTimeLimit = 4.0f;
    public float strikeOrSpareTimeLimit = 1.5f;
    

    private GameState currentState;
    private float timeOfRoll;
    private float currentTimeLimit;

    /// <summary>
    /// Found lazily in the scene on first access; if none exists, a container object with a new
    /// GameManager is created, so Instance does not return null.
    /// </summary>
    private static GameManager _instance;
    public static GameManager Instance{
        get{
            if (_instance == null) {
                //Find Manager
                _instance = (GameManager)FindObjectOfType(typeof(GameManager));

                //Handle not finding Manager
                if (_instance == null)
                {
                    GameObject container = new GameObject("GameManager_Container");
                    _instance = container.AddComponent(typeof(GameManager)) as GameManager;
                }
                    
            }
            return _instance;
        }
     }

    void Start () {
		// A new game starts only while TimeBomb.IsExpired returns false; in Lite builds the ad is
		// shown either way.
		if( !TimeBomb.IsExpired())
		{
           StartNewGame();
		}
       if (BuildSettings.Version == ProductVersion.Lite)
        {
            Messenger.Broadcast(GameEvents.AD_ShowAd);
        }    
    }
	
    void Awake() {
        Messenger.AddListener(GameEvents.Ball_Rolled, BallRolled);
        Messenger.AddListener(GameEvents.Lane_Ready, ReadyToPlay);
        Messenger.AddListener(GameEvents.Game_Pause, PauseGame);
        Messenger.AddListener(GameEvents.Game_Resume, ResumeGame);
        Messenger.AddListener(GameEvents.Ball_EndOfLane, BallNearEnd);
        Messenger.AddListener(GameEvents.Pin_Spare, StrikeOrSpare);
        Messenger.AddListener(GameEvents.Pin_Strike, StrikeOrSpare);
        Messenger.AddListener(GameEvents.Pin_Turkey, StrikeOrSpare);

    }

	// Update is called once per frame
	void Update () {
        switch (currentState)
        {
            case GameState.BallRolling:
                // Example: rolled at 10.0 with the 6-second limit, the ball reaches the end of the
                // lane at 12.0 and restarts the timer with 4 seconds, so Roll_Complete fires on
                // the first frame after 16.0.
                if ( Time.time - timeOfRoll > currentTimeLimit ) 
				{
				   EndRoll();
                }
                break;
            default:
                break;
        }	
	}

    void OnDestroy()
    {
        Messenger.RemoveListener(GameEvents.Ball_Rolled, BallRolled);
        Messenger.RemoveListener(GameEvents.Lane_Ready, ReadyToPlay);
        Messenger.RemoveListener(GameEvents.Game_Pause, PauseGame);
        Messenger.RemoveListener(GameEvents.Game_Resume, ResumeGame);
        Messenger.RemoveListener(GameEvents.Ball_EndOfLane, BallNearEnd);
        Messenger.RemoveListener(GameEvents.Pin_Spare, StrikeOrSpare);
        Messenger.RemoveListener(GameEvents.Pin_Strike, StrikeOrSpare);
        Messenger.RemoveListener(GameEvents.Pin_Turkey, StrikeOrSpare);
    }


    public void StartNewGame()
    {
        currentState = GameState.Preparing;
        Messenger.Broadcast(GameEvents.Game_NewGame);
    }

    public void QuitCurrentGame()
    {
        Messenger.Broadcast(GameEvents.Game_QuitCurrent);
    }
    
    public void RestartScene()
    {
    }
    
    public void PauseGame()
    {
        IsPaused = true;
        Time.timeScale = 0;
        AudioListener.pause = true;
    }
    
    public void ResumeGame()
    {
        IsPaused = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }


    public void ReadyToPlay()
    {
        currentState = GameState.WaitingToRoll;
        Messenger<bool>.Broadcast(GameEvents.Game_WaitingForPlayer, true);
    }

    public void BallRolled()
    {
        timeOfRoll = Time.time;
        currentTimeLimit = longTimeLimit;
        currentState = GameState.BallRolling;
        Messenger<bool>.Broadcast(GameEvents.Game_WaitingForPlayer, false);
    }

    /// <summary>
    /// Subscribed to Ball_EndOfLane; it only resets the timer and limit and leaves the state alone.
    /// </summary>
    void BallNearEnd()
    {
        timeOfRoll = Time.time;
        currentTimeLimit = endOfLaneTimeLimit;
    }

    void StrikeOrSpare() {
        timeOfRoll = Time.time;
        currentTimeLimit = strikeOrSpareTimeLimit;
    }

	void EndRoll()
	{
        // Leaving BallRolling stops Update from ending the roll again, so Roll_Complete is
        // broadcast once for each Ball_Rolled.
        currentState = GameState.RollFinished;
        Messenger.Broadcast(GameEvents.Roll_Complete);
	}

}
