using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the round slots from prefs with either the last game's scores or the high-score list.
/// </summary>
public class ScoreScreenManager : MonoBehaviour {
    
    public bool IsEndGameScreen;
    
    private UIButton _backButton;
    private UIButton _quitButton;
    
    // Used as a base for the round sprite paths.
    private string _baseRoundsPath = "Screen/Top/Rounds/";
    
    // The top score, when only one score is shown
    public UIPanel ScorePanel;
    private string _scoreText = "Screen/Top/ScoreText";
    
	// Use this for initialization
	void Start () {
        _backButton = GameObject.Find("Back").GetComponent<UIButton>();
        _quitButton = GameObject.Find("Quit").GetComponent<UIButton>();
        // The end-game screen shows Quit and hides Back; the high-score screen shows Back and
        // hides Quit.
        HideQuitButton(!IsEndGameScreen);

        // Determine if we are showing the last game score, or just high scores.
        if (IsEndGameScreen) {
            ShowLastGameScoreFromPrefs();
        } else {
            ShowHighScoresFromPrefs();
        }
	}

    public void ShowLastGameScoreFromPrefs() {

        Log.Message("Showing Last Game Scores");
        
        List<int> scoreSlots = PrefsManager.GetLastGameScoreList();
             
        ShowScores(scoreSlots, true);
    }
    
    public void ShowHighScoresFromPrefs() {

        Log.Message("Showing High Scores");
        
        List<int> scoreSlots = PrefsManager.GetScoreList();
             
        ShowScores(scoreSlots, false);
    }
    
    // Shows or hides the back and quit buttons
    private void HideQuitButton(bool hideQuitButton) {
        
        _quitButton.Hide(hideQuitButton);
        _backButton.Hide(!hideQuitButton);
    }
    
    private void SetLabels(bool highScore, string label) {
    }
    
    private void ShowScores(List<int> scores, bool lastGame) {

        // Get our SpriteText Objects
        if (scores == null || scores.Count <= 0) {
            Debug.LogWarning("No scores yet available in Level list.");
            return;
        }
        
        // For the last game, scores[0] is the total and scores[1] onward fill Round01 onward. High
        // scores have no total, so Round i shows scores[i-1]. With 5 entries, Round01 to Round04
        // show scores[1..4] for the last game and Round01 to Round05 scores[0..4] for high scores.
        int colOffset = 0;
        // Change the top row text
        
          SpriteText sc = GetSprite(_scoreText);
          if (lastGame) {
             sc.Text = "Score: " + scores[0].ToString();
          } else {
            sc.Text = "High Scores";
            colOffset = 1;
          }
        
        for (int i = 1; i < scores.Count + colOffset; i++) { 
            
            int val = scores[i-colOffset];

            // Set the SpriteText object.
            string path = string.Format("{0}Round{1:0#}/RoundNumber", _baseRoundsPath, i);
            SpriteText sprite = GetSprite(path);
            if (sprite != null) {
                Log.Format("Setting '{0}' to {1}", path, val);
                sprite.Text = Common.FormatScore(val);
            } else {
                Debug.LogError(string.Format("Couldn't find Sprite for Slot: '{0}'", i));
                Debug.LogError(string.Format("Path: {0}", path));
            }
        }
        
    }
    
    /// <summary>
    /// Logs an error and returns null when the object or its SpriteText is missing.
    /// </summary>
    private SpriteText GetSprite(string path) {
        
        GameObject sObj = GameObject.Find(path);
        if (sObj != null)
        {
            SpriteText st = sObj.GetComponent<SpriteText>();
            if (st != null) {
                return st;
            } else {
                Debug.LogError("Couldn't find SpriteText Component for GO: " + sObj.name);
            }
        } else {
            Debug.LogError("Couldn't find GO for " + path);
        }
     return null;
    }
    
    void Quit()
    {
        // Broadcast before the load so listeners react while the game scene is still loaded.
        Messenger.Broadcast(GameEvents.Game_QuitCurrent);
        // Go back to the main menu
        Application.LoadLevel(Common.StringTable.Scene_Menu);
    }
}
