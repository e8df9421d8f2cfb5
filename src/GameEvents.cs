/// <summary>
/// Names of the events sent through Messenger, one string per event, grouped by a dotted prefix
/// such as Ball, Pin, Game, Score, GUI or OF. A broadcaster and its listeners must use the same
/// field so that their names match. Some events carry a value whose type both sides must agree on.
/// In the code shown, Pin_Fell carries an int pin number, OF_SubmitAchievement an int achievement
/// id, Game_WaitingForPlayer a bool, and Ball_Respawned the ball GameObject. The other events used
/// here carry nothing.
/// </summary>
public static class GameEvents{

	public static string Ball_Respawned		      =	"Ball.Respawned";
	public static string Ball_Rolled              =	"Ball.Rolled";
	public static string Ball_NearEndOfLane       =	"Ball.NearEndOfLane";
	public static string Ball_FallOut             =	"Ball.FallOut";
	public static string Ball_EndOfLane           = "Ball.EndOfLane";
	public static string Ball_HitFirstPin         = "Ball.HitFirstPin";
	public static string Ball_MissedAllPins       = "Ball.MissedAllPins";
	public static string Ball_GutterBall          = "Ball.GutterBall";
    public static string Ball_ResetSkin           = "Ball.ResetSkin";
    public static string Ball_ChangeSkin          = "Ball.ChangeSkin";
    
	
	public static string Lane_Ready               = "Lane.Ready";
	
	public static string Game_WaitingForPlayer    = "Game.WaitingForPlayer";
	
    public static string Roll_Complete            = "Roll.Complete";
	
	public static string RollResult_GutterBall    = "RollResult.GutterBall";
	public static string RollResult_MissedAll     = "RollResult.MissedAll";
	public static string RollResult_Strike        = "RollResult.Strike";
	public static string RollResult_Spare         = "RollResult.Spare";
	public static string RollResult_Turkey		  = "RollResult.Turkey";
	
	public static string Score_DidScore           = "Score.DidScore";
	public static string Score_PopScore           = "Score.PopScore";
	public static string Score_Publish            = "Score.Publish";
	public static string Score_Updated            = "Score.Updated";
	
	public static string Pin_Fell 				  = "Pin.Fell";
    public static string Pin_Strike               = "Pin.Strike";
    public static string Pin_Spare                = "Pin.Spare";
    public static string Pin_Turkey				  = "Pin.Turkey";
    public static string Pin_Split                = "Pin.Split";
    
    public static string Beta_Expired             = "Beta.Expired";
    
    public static string Game_LoadNewGame         = "Game.LoadNewGame";
    public static string Game_NewGame             = "Game.NewGame";
    public static string Game_NewFrame            = "Game.NewFrame";
    public static string Game_NewRoll             = "Game.NewRoll";
	public static string Game_EndGame			  = "Game.EndGame";
    public static string Game_Pause               = "Game.Pause";
    public static string Game_Resume              = "Game.Resume";
    public static string Game_QuitCurrent = "Game.QuitCurrent";
    
    
    public static string Prefs_SetSound           = "Prefs.SetSound";

    //GUI Events
    public static string GUI_ShowChooseLevel      = "GUI.ShowChooseLevel";
    public static string GUI_ShowMainTitle        = "GUI.ShowMainTitle";
    public static string GUI_ShowInstructions     = "GUI.ShowInstructions";
    public static string GUI_ShowInLevel          = "GUI.ShowInLevel";
    public static string GUI_ShowEndLevel         = "GUI.ShowEndLevel";
    public static string GUI_ShowPause            = "GUI.ShowPause";
    
    //GUI - Integration Events
    public static string UI_BallSelected          = "UI.BallSelected";
    public static string UI_AlleySelected        = "UI.AlleySelected";
    public static string UI_BallUnlocked          = "UI.BallUnlocked";
    public static string UI_AlleyUnlocked        = "UI.AlleyUnlocked";
    public static string Version_RequiresDeluxe   = "Version.RequiresDeluxe";
    public static string Points_Required          = "Points.Required";
    
    //Integration Events OF
    public static string OF_ShowDashBoard         = "OF.ShowDashBoard";
    public static string OF_ShowLeaderboard       = "OF.ShowLeaderboard";
    public static string OF_SubmitHighScore       = "OF.SubmitHighScore";
    public static string OF_SubmitRunningHighScore       = "OF.SubmitRunningHighScore";
    public static string OF_SubmitGamePlayed      = "OF.SubmitGamePlayed";
    public static string OF_SubmitAchievement     = "OF.SubmitAchievement";
    
    public static string AD_ShowAd                = "AD.ShowAd";
    public static string AD_HideAd                = "AD.HideAd";
    
    
    public static string Communication_SupportEmail = "Communication.SupportEmail";
    public static string Communication_ContactEmail = "Communication.ContactEmail";
    public static string Communication_ShowWebPage  = "Communication.ShowWebPage";
    public static string Communication_ShowCompanyPage = "Communication.ShowCompanyPage";
    public static string Communication_ShowUpgradePage = "Communication.ShowUpgradePage";
   
	
}
