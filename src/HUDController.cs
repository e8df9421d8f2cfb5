/*
 * Drives the in-game HUD by reacting to Messenger events and to input: it pauses and resumes,
 * opens and closes the ball panel, and runs the end-of-game sequence. At the end of a game a
 * coroutine adds the score to the stored totals and shows each unlock dialog for a fixed delay.
 * Then it shows the end screen. Start must run first, because it caches the manager singletons and
 * subscribes the handlers that OnDestroy later removes. UI elements are shown or hidden by moving
 * them along local X or Z.
 */
using UnityEngine;
using System.Collections;

public class HUDController : MonoBehaviour
{
	/// <summary>
	/// Dim overlay whose renderer is switched on by pause, the ball panel, the unlock dialogs and
	/// the end screen.
	/// </summary>
	public GameObject dimBackground;
	public GameObject       pauseScreen;
	public UIButton         pauseButton;
	public UIButton         ballButton;
	
	public GameObject       endOfGameScreen;
	public GameObject       scoreBoard;
	public GameObject       pinStatus;
	public UIPanelBase      ballPanel;
	public Light			ballLight;
	public UIPanelBase unlockedDialog;
	public SpriteText unlockItemText;
	public SpriteText unlockItemTypeText;
	
	/// <summary>
	/// Cached in Start; every method that uses these assumes Start has already run.
	/// </summary>
	AlleyManager  _alleyManager;
	ItemManager  _itemManager;
	ScoreManager  _scoreMgr;
	LockManager _lockManager;
	UIPanelManager _panelManager;
	
	public int levelNumber = 1;
	public static string currentLevel = "BetaLevel_";
	
	/// <summary>
	/// Set only by ShowEndOfGameScreen; it stops OnApplicationPause from opening the pause screen
	/// over the end screen.
	/// </summary>
	bool showingEndOfGame;
	/// <summary>
	/// Written by TogglePause and by the pause/resume message handlers, so it follows broadcasts
	/// from any sender.
	/// </summary>
	bool isPaused;
	bool isSelectingBall;
	
	
	// Use this for initialization
	void Start ()
	{
		_alleyManager = AlleyManager.Instance;
		_itemManager  = ItemManager.Instance;
		_scoreMgr     = ScoreManager.Instance;
		_lockManager  = LockManager.Instance;
		_panelManager = UIPanelManager.instance;
			
		// Each listener added here has a matching removal in OnDestroy.
		Messenger.AddListener( GameEvents.Game_EndGame,     HandleEndOfGameStart  );
		Messenger.AddListener( GameEvents.UI_BallSelected, OnBallButtonClicked );
		Messenger.AddListener( GameEvents.Game_Pause,      OnGamePauseMessage );
		Messenger.AddListener( GameEvents.Game_Resume,     OnGameResumeMessage );
	
		
		// adjust transition in the ball panel based on iOS or Android devices
		if( Application.platform == RuntimePlatform.Android )
		{
			AnimParams p = ballPanel.GetTransition(0).animParams[0];
			// Subtracting the ad offset of -2 raises y by 2, so a y of 3 becomes 5.
			p.vec = new Vector3( p.vec.x, p.vec.y - Common.Const.AdDislayYOffset, p.vec.z );
			ballPanel.GetTransition(0).animParams[0] = p;	
		}
	}
	
	
	void Update()
	{
		// In Unity, the Android back button arrives as Escape; both keys flip the pause state.
		if( Input.GetKeyDown( KeyCode.Escape ) || Input.GetKeyDown( KeyCode.Menu ) )
		{
			TogglePause();
		}
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener( GameEvents.Game_EndGame,     HandleEndOfGameStart  );
		Messenger.RemoveListener( GameEvents.UI_BallSelected, OnBallButtonClicked );
		Messenger.RemoveListener( GameEvents.Game_Pause,      OnGamePauseMessage );
		Messenger.RemoveListener( GameEvents.Game_Resume,     OnGameResumeMessage );
	}
	
	void OnApplicationPause( bool appPaused )
	{
		// Pauses only when the app is going to the background and the end screen is not up.
		if( appPaused && showingEndOfGame == false )
		{
			Pause();
			isPaused = true;
		}
	}

	
	// Ball select panel
	public void OnBallButtonClicked()
	{
		Debug.Log ("BallButton Clicked");
		
		// Toggle: a second click dismisses the panel that the first click brought in.
		if( isSelectingBall == true )
			_panelManager.Dismiss( );
		else
			_panelManager.BringIn( ballPanel );
		
		// These read the old flag; opening (false) disables the pause button and lights and dims
		// the scene, and closing undoes that.
		pauseButton.controlIsEnabled = isSelectingBall;
		ballLight.enabled            = !isSelectingBall;
		dimBackground.renderer.enabled = !isSelectingBall;
		
		// The flag flips last so that the lines above still see the previous state.
		isSelectingBall = !isSelectingBall;
	}
	
	
	
	#region End Of Game
	void HandleEndOfGameStart()
	{
		StartCoroutine( HandleEndOfGame() );
	}
	/// <summary>
	/// Both unlock dialogs run in sequence, each held for UnlockDialogDelay seconds, before the end
	/// screen appears.
	/// </summary>
	IEnumerator HandleEndOfGame()
	{
		Debug.Log ("HandleEndOfGame()");
		_panelManager.Dismiss( );
		pauseButton.controlIsEnabled = false;
		ballButton.controlIsEnabled = false;
		
		// The returned running total, not this game's score alone, is what the unlock checks
		// compare against.
		int currentTotalPoints = PrefsManager.AddToTotalRunningPoints( _scoreMgr.CurrentTotal() );
		int currentTotalGames = PrefsManager.AddToTotalGames();
		
		// A negative index means nothing was unlocked, which is why the checks below test for >=
		// 0.
		int unlockedBall = _lockManager.UnlockBalls( currentTotalPoints );
		int unlockedAlley = _lockManager.UnlockAlleys( currentTotalPoints );
		
		if( unlockedBall >= 0 ) 
		{
			ShowBallUnlockedDialog( unlockedBall );
			Debug.LogWarning( "Waiting for " + Common.Const.UnlockDialogDelay + " seconds" );
			yield return new WaitForSeconds( Common.Const.UnlockDialogDelay );
			OnUnlockDialogOK();
		}
		
		if( unlockedAlley >= 0 )
		{
			ShowAlleyUnlockedDialog( unlockedAlley );
			Debug.LogWarning( "Waiting for " + Common.Const.UnlockDialogDelay + " seconds" );
			yield return new WaitForSeconds( Common.Const.UnlockDialogDelay );
			OnUnlockDialogOK();
		}

		ShowEndOfGameScreen( true );
	}
	
	public void ShowEndOfGameScreen() { ShowEndOfGameScreen(true); }
	public void ShowEndOfGameScreen(bool show)
	{
		Debug.Log ("ShowEndOfGameScreen:" + show );
		showingEndOfGame = show;
		
		if( show )
		{
			PrefsManager.SaveGame( _scoreMgr.frameScores );
		}
		
		pauseButton.controlIsEnabled = !show;
		ballButton.controlIsEnabled = !show;
		
		// Z 0 on show and -1 on hide; Pause/Resume and the unlock dialogs use the same pair for
		// this button.
		if( show ) 	Common.MoveLocalZ( ballButton.gameObject, 0f );
		else		Common.MoveLocalZ( ballButton.gameObject, -1f );
		
		dimBackground.renderer.enabled = show;
		
		// This broadcast also reaches OnGamePauseMessage here, which sets isPaused and disables
		// the buttons.
		if( show) Messenger.Broadcast(GameEvents.Game_Pause);
		
		// single player end of game
		if( show )  	Common.MoveLocalX( endOfGameScreen, -15 );
		else 			Common.MoveLocalX( endOfGameScreen, 0 );
	
		// Example: show=true gives -1, which moves the pin status and scoreboard to Z -1; hiding
		// returns them to 0.
		int p = 0;
		if( show )  p = -1;
		else 		p =  0;
		Common.MoveLocalZ( pinStatus, p );
		Common.MoveLocalZ( scoreBoard, p );
	}
	
	public void NextLevel()
	{
	}
	// end end-of-game
	#endregion
	
	
	
	
	
	#region Pause
	void TogglePause()
	{
		// The flag flips before the branch, so a true value means a pause was just requested.
		isPaused = !isPaused;
		
		if ( isPaused ) 	Pause();
		else 				Resume();
	}
	
	/// <summary>
	/// Handles every Game_Pause broadcast, including the one that Pause and ShowEndOfGameScreen
	/// send.
	/// </summary>
	void OnGamePauseMessage()
	{
		isPaused = true;
		dimBackground.renderer.enabled = true;
		pauseButton.controlIsEnabled = false;
		ballButton.controlIsEnabled = false;
	}
	void Pause()
	{
		// Broadcasting first lets the listeners update their state before the panels move.
		Messenger.Broadcast(GameEvents.Game_Pause);
		// make sure to dismiss ball panel as well
		_panelManager.DismissImmediate();
		// -15 and 0 are the two local X positions used for the pause screen and the end screen.
		Common.MoveLocalX( pauseScreen, -15 );
		Common.MoveLocalZ( ballButton.gameObject, 0f );
	}
	
	void OnGameResumeMessage()
	{
		isPaused = false;
		dimBackground.renderer.enabled = false;
		pauseButton.controlIsEnabled = true;
		ballButton.controlIsEnabled = true;
		// Also turns off the ball light that the ball panel had switched on.
		ballLight.enabled = false;
	}
	void Resume()
	{
		Messenger.Broadcast(GameEvents.Game_Resume);
		Common.MoveLocalX( pauseScreen, 0 );
		Common.MoveLocalZ( ballButton.gameObject, -1f );
	}
	
	void Quit()
	{
		// Menu has the same body: quit the current game, then resume so the pause state is
		// cleared.
		Messenger.Broadcast(GameEvents.Game_QuitCurrent);
		Messenger.Broadcast(GameEvents.Game_Resume);
	}
	
	void Menu()
	{
		Messenger.Broadcast(GameEvents.Game_QuitCurrent);
		Messenger.Broadcast(GameEvents.Game_Resume);
	}
	
	void PlayAgain()
	{
		// The end screen is hidden and the game resumed before the new game starts.
		ShowEndOfGameScreen( false );
		Messenger.Broadcast(GameEvents.Game_Resume);
		
		Messenger.Broadcast(GameEvents.Game_NewGame);
	}
	
	#endregion
	
	
	
	
	#region Unlock Dialog
	
	void ShowBallUnlockedDialog(int ball)
	{
		Debug.Log("ShowBallUnlockedDialog: " + ball );
		// Only the upper bound is checked; negative indices are filtered out by the caller's >= 0
		// test.
		if( ball >= _itemManager.Balls.Length )
		{
			Debug.LogError( "Trying to Unlock ball : " + ball + ", but there's only " + _itemManager.Balls.Length + " balls" );
			return;
		}
		
		
		unlockItemText.Text = _itemManager.Balls[ball].Name;
		unlockItemTypeText.Text = "Ball";
		dimBackground.renderer.enabled = true;
		Common.MoveLocalZ( ballButton.gameObject, 0f );
		
		unlockedDialog.BringIn();
	}
	
	void ShowAlleyUnlockedDialog(int alley)
	{
		Debug.Log("ShowAlleyUnlockedDialog: " + alley );
		if( alley >= _alleyManager.Alleys.Length )
		{
			Debug.LogError( "Trying to Unlock alley : " + alley + ", but there's only " + _alleyManager.Alleys.Length + " alleys" );
			return;
		}
		
		unlockItemText.Text = _alleyManager.Alleys[alley].Name;
		unlockItemTypeText.Text = "Alley";
		dimBackground.renderer.enabled = true;
		Common.MoveLocalZ( ballButton.gameObject, 0f );
		
		unlockedDialog.BringIn();
	}
	
	/// <summary>
	/// Reverses what the Show*UnlockedDialog methods set: the overlay, the ball button depth and
	/// the dialog panel.
	/// </summary>
	void OnUnlockDialogOK()
	{
		Debug.Log ("OnUnlockDialogOK");
		dimBackground.renderer.enabled = false;
		Common.MoveLocalZ( ballButton.gameObject, -1f );
		unlockedDialog.Dismiss();
		HandleEndOfGame();
	}
	
	#endregion Unlock Dialog
	
	
}
