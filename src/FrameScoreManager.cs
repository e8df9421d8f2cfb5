/*
 * Drives one frame's cells on the scoreboard. On Start it finds the frame-number, per-ball and
 * frame-total text sprites under a scene object named from _thisFrame, then listens for
 * score-update and new-game messages. Each message reads the matching FrameScore from ScoreManager
 * and writes marks: a red "X" for a strike, "/" for a spare, "-" for zero and digits otherwise. A
 * frame that has a Ball3 sprite is treated as the tenth frame with three ball cells; the others
 * use two. OnDestroy removes the listeners added in Start.
 */
using UnityEngine;

public class FrameScoreManager : MonoBehaviour {
	
	ScoreManager _scoreMgr;
	
	SpriteText _frameNumber;
	SpriteText _scoreBall1;
	SpriteText _scoreBall2;
	SpriteText _scoreBall3;

	SpriteText _scoreFrame;
	
	UnityEngine.Color _colorYellow = new Color(254.0f, 252.0f, 0.0f);
	UnityEngine.Color _colorRed = new Color(255.0f, 0.0f, 0.0f);

	/// <summary>
	/// One-based frame number; it builds the object path and is reduced by one to index
	/// frameScores.
	/// </summary>
	public int _thisFrame = 1;
	
	// Use this for initialization
	void Start () {

		_scoreMgr = ScoreManager.Instance;
			
		if(_scoreMgr == null){
			Debug.LogError("ScoreManager:Not Found");
		}

		// The format pads to two digits: frame 3 gives "Frame03" and frame 10 gives "Frame10".
		string frmPath = string.Format("Frame{0:0#}", _thisFrame);	
		_frameNumber = Common.FindComponent<SpriteText>(frmPath + "/FrameNumber");	
		
		_scoreBall1 = Common.FindComponent<SpriteText>(frmPath + "/Scores/Ball1");
		_scoreBall2 = Common.FindComponent<SpriteText>(frmPath + "/Scores/Ball2");
		_scoreBall3 = Common.FindComponent<SpriteText>(frmPath + "/Scores/Ball3");
		_scoreFrame = Common.FindComponent<SpriteText>(frmPath + "/Scores/Frame");	
		
		Messenger.AddListener(GameEvents.Score_Updated, UpdateScore);
		Messenger.AddListener(GameEvents.Game_NewGame, ResetScore);
		
		_frameNumber.Text = _thisFrame.ToString();
		_scoreBall1.Text = string.Empty;
		_scoreBall2.Text = string.Empty;
		// Only the tenth frame has a third ball cell.
		if(_scoreBall3 != null){
			_scoreBall3.Text = string.Empty;
		}
		_scoreFrame.Text = string.Empty;
	}
	
	void OnDestroy(){
		Messenger.RemoveListener(GameEvents.Score_Updated, UpdateScore);
		Messenger.RemoveListener(GameEvents.Game_NewGame, ResetScore);		
	}	
	
	void ResetScore() {
		FrameScore frmScore = _scoreMgr.frameScores[_thisFrame - 1];
		//Certain situations, this frmScore will not be instantiated
		if(frmScore == null){
			return;
		}
			
		// A negative score clears a cell, and the null Ball3 of normal frames is ignored by
		// SetScoreText.
		SetScore(_scoreBall1, -1);
		SetScore(_scoreBall2, -1);
		SetScore(_scoreBall3, -1);
			
		// The frame total is rewritten from the current score rather than cleared.
		_scoreFrame.Text = frmScore.Score.ToString();		
	}
	
	void UpdateScore() {
		
		FrameScore frmScore = _scoreMgr.frameScores[_thisFrame - 1];
		if(frmScore == null){
			Log.Format("No FrameScore yet for frame: {0}", _thisFrame);
			return;
		}
			
		// Nothing is drawn until at least one ball of this frame has been recorded.
		if(frmScore.LastBallPlayed > 0) {
					
			if(_scoreBall3 != null){
				Update10thFrameScore(frmScore);
			}
			else {
				UpdateNormalFrameScore(frmScore);
			}
				
			_scoreFrame.Text = frmScore.Score.ToString();
		}		

		return;
	}
	
	void Update10thFrameScore(FrameScore frmScore) {
			
		//Ball 1
		if(frmScore.LastBallPlayed == 1){
			if(frmScore.IsStrike == true) {
				SetStrike(_scoreBall1);
			}
			else {
				SetScore(_scoreBall1, frmScore.Roll1Score );
			}
		}
			
		//Ball 2
		if(frmScore.LastBallPlayed == 2){
			if(frmScore.IsStrike == true){
				// After a first-ball strike, StrikeScore1 holds the second ball, so 10 here is a
				// second strike.
				if(frmScore.StrikeScore1 == 10){
					SetStrike(_scoreBall2);
				} else {
					SetScore(_scoreBall2, frmScore.StrikeScore1);
				}
			}
			else if(frmScore.IsSpare == true){
				SetSpare(_scoreBall2);
			} else {
				SetScore(_scoreBall2, frmScore.Roll2Score );
			}
		}
			
		//Ball 3
		if(frmScore.LastBallPlayed == 3){
			if(frmScore.IsStrike == true){
				// Strike, 10, 10 shows X; strike, 7, 3 sums to 10 and shows a spare; strike, 10, 4
				// falls through and shows 4.
				if(frmScore.StrikeScore1 == 10 && frmScore.StrikeScore2 == 10){
					SetStrike(_scoreBall3);
				} else if ((frmScore.StrikeScore1 + frmScore.StrikeScore2) == 10 && frmScore.StrikeScore1 != 10) {
					SetSpare(_scoreBall3);
				} else {
					SetScore(_scoreBall3, frmScore.StrikeScore2 );
				}
			}
			if(frmScore.IsSpare == true){
				// A full rack on the bonus ball after a spare is marked X; otherwise its pin count
				// is shown.
				if(frmScore.SpareScore == 10){
					SetStrike(_scoreBall3);
				} else {
					SetScore(_scoreBall3, frmScore.SpareScore );
				}
			}
		}			
	}
	
	void UpdateNormalFrameScore(FrameScore frmScore) {
		
		//do strike first
		if(frmScore.IsStrike == true){
			// In normal frames the strike mark goes in the second cell, and the first cell is not
			// written.
			SetStrike(_scoreBall2);
		}
		else {
				SetScore(_scoreBall1, frmScore.Roll1Score );
		}
			
		//ball 2
		if(frmScore.IsSpare == true){
			SetSpare(_scoreBall2);
		} else if (frmScore.IsStrike == false && frmScore.LastBallPlayed == 2) {
			SetScore(_scoreBall2, frmScore.Roll2Score );
		}			
	}
		
		
	void SetScore(SpriteText scoreText, int score) {	
		string scoreStr = string.Empty;
		// Positive shows digits, zero shows "-", and negative leaves the cell empty.
		if(score > 0){
			scoreStr = score.ToString();	
		}
		else if (score < 0){
			scoreStr = string.Empty;
		}
		else {
			scoreStr = "-";
		}
		SetScoreText(scoreText, scoreStr, _colorYellow);
	}
	
	void SetStrike(SpriteText scoreText) {
		SetScoreText(scoreText, "X", _colorRed);
	}
	
	void SetSpare(SpriteText scoreText) {
		SetScoreText(scoreText, "/", _colorYellow);
	}
	
	void SetScoreText(SpriteText sprite, string text, UnityEngine.Color color) {
		// Lets callers pass a cell that does not exist in this frame.
		if(sprite == null){
			return;
		}
		sprite.SetColor(color);
		sprite.Text = text;
	}
}
