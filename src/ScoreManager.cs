using UnityEngine;

/// <summary>
/// Scores the game by the rules of ten-pin bowling and moves it on ball by ball: counts each
/// roll's pins from Pin_Fell, calls strikes, spares and turkeys as the last pin falls, and on
/// Roll_Complete fills frameScores and sends the next roll, the next frame or the end of the game.
/// </summary>
public class ScoreManager : MonoBehaviour {
	
	static ScoreManager _instance;
	
	/// <summary>
	/// The current frame, 1 to 10.
	/// </summary>
	public int frame;
	/// <summary>
	/// The ball within the frame, from 1 (up to 3 in the tenth).
	/// </summary>
	public int roll;
	/// <summary>
	/// True = down; pin n at n-1. Cleared for every new rack.
	/// </summary>
	public bool[] pinKDStatus;
	/// <summary>
	/// One per frame, made once in Awake and reset for each game.
	/// </summary>
	public FrameScore[] frameScores;
	
	int _pinsThisRoll;
	bool _strikeThisRoll;
	// True while the ball is the first one on a full rack, so clearing it is a strike.
	bool _freshRack;
	int _strikeStreak;
	bool _gameOver;
	// Bonus balls each frame is still owed: 2 after a strike, 1 after a spare.
	int[] _bonusLeft;
	
	/// <summary>
	/// Found lazily by scene search and cached; returns null and logs if absent.
	/// </summary>
	public static ScoreManager Instance {
		get {
			if(!_instance){
				_instance = (ScoreManager) FindObjectOfType(typeof(ScoreManager));

				if (!_instance) {
					Debug.LogError ("Unable to find ScoreManager!");
				}
			}
			
			return _instance;
		}
	}
	
	void Awake() {
		pinKDStatus = new bool[10];
		frameScores = new FrameScore[10];
		_bonusLeft = new int[10];
		for(int i = 0; i < frameScores.Length; i++){
			frameScores[i] = new FrameScore(i + 1);
		}
		ResetGame();
		
		Messenger.AddListener(GameEvents.Game_NewGame, NewGame);
		Messenger<int>.AddListener(GameEvents.Pin_Fell, PinFell);
		Messenger.AddListener(GameEvents.Roll_Complete, RollComplete);
	}
	
	void OnDestroy() {
		Messenger.RemoveListener(GameEvents.Game_NewGame, NewGame);
		Messenger<int>.RemoveListener(GameEvents.Pin_Fell, PinFell);
		Messenger.RemoveListener(GameEvents.Roll_Complete, RollComplete);
		if(_instance == this){
			_instance = null;
		}
	}
	
	/// <summary>
	/// The sum of the frames' scores so far, bonuses included.
	/// </summary>
	public int CurrentTotal() {
		int total = 0;
		foreach(FrameScore frameScore in frameScores){
			total += frameScore.Score;
		}
		return total;
	}
	
	void NewGame() {
		ResetGame();
		Messenger.Broadcast(GameEvents.Score_Updated);
		// LaneManager racks the pins and places the ball, which readies the lane.
		Messenger.Broadcast(GameEvents.Game_NewFrame);
	}
	
	void ResetGame() {
		foreach(FrameScore frameScore in frameScores){
			frameScore.ResetScore();
		}
		System.Array.Clear(_bonusLeft, 0, _bonusLeft.Length);
		frame = 1;
		_pinsThisRoll = 0;
		_strikeThisRoll = false;
		_strikeStreak = 0;
		_gameOver = false;
		NewRack(1);
	}
	
	/// <summary>
	/// Stands every pin again for the given ball of the frame.
	/// </summary>
	void NewRack(int ball) {
		roll = ball;
		System.Array.Clear(pinKDStatus, 0, pinKDStatus.Length);
		_freshRack = true;
	}
	
	bool RackCleared() {
		return System.Array.TrueForAll(pinKDStatus, down => down);
	}
	
	/// <summary>
	/// Counts a pin once for this roll; the last standing pin makes a strike (a turkey every third
	/// in a row) on the rack's first ball and a spare on a later one, announced at once.
	/// </summary>
	void PinFell(int pinNumber) {
		if(_gameOver || pinNumber < 1 || pinNumber > 10 || pinKDStatus[pinNumber - 1]){
			return;
		}
		pinKDStatus[pinNumber - 1] = true;
		_pinsThisRoll++;
		
		if(!RackCleared()){
			return;
		}
		if(_freshRack){
			_strikeThisRoll = true;
			// The streak starts again after the third strike in a row.
			_strikeStreak = (_strikeStreak + 1) % 3;
			Messenger.Broadcast(_strikeStreak == 0 ? GameEvents.Pin_Turkey : GameEvents.Pin_Strike);
		} else {
			Messenger.Broadcast(GameEvents.Pin_Spare);
		}
	}
	
	/// <summary>
	/// Scores the finished roll, then sends Score_Updated and one of Game_NewRoll, Game_NewFrame
	/// or Game_EndGame.
	/// </summary>
	void RollComplete() {
		if(_gameOver){
			return;
		}
		int pins = _pinsThisRoll;
		if(!_strikeThisRoll){
			_strikeStreak = 0;
		}
		_pinsThisRoll = 0;
		_strikeThisRoll = false;
		
		FrameScore frameScore = frameScores[frame - 1];
		// Only the tenth frame can be owed balls by itself: those are its extra balls, not rolls.
		bool extraBall = _bonusLeft[frame - 1] > 0;
		for(int i = 0; i < frame; i++){
			if(_bonusLeft[i] > 0){
				AddBonus(frameScores[i], _bonusLeft[i]--, pins);
			}
		}
		if(!extraBall){
			if(roll == 1){
				frameScore.Roll1Score = pins;
				frameScore.IsStrike = RackCleared();
			} else {
				frameScore.Roll2Score = pins;
				frameScore.IsSpare = RackCleared();
			}
			_bonusLeft[frame - 1] = frameScore.IsStrike ? 2 : frameScore.IsSpare ? 1 : 0;
		}
		frameScore.LastBallPlayed = roll;
		
		Messenger.Broadcast(GameEvents.Score_Updated);
		NextBall(frameScore);
	}
	
	/// <summary>
	/// A strike takes StrikeScore1 then StrikeScore2, a spare SpareScore.
	/// </summary>
	static void AddBonus(FrameScore frameScore, int ballsOwed, int pins) {
		if(!frameScore.IsStrike){
			frameScore.SpareScore = pins;
		} else if(ballsOwed == 2){
			frameScore.StrikeScore1 = pins;
		} else {
			frameScore.StrikeScore2 = pins;
		}
	}
	
	/// <summary>
	/// Frames 1 to 9 end on a strike or the second ball. The tenth ends on its third ball, or on
	/// its second without a strike or spare, and racks the pins again after a ball that clears them.
	/// </summary>
	void NextBall(FrameScore frameScore) {
		bool cleared = RackCleared();
		bool frameOver = frame < 10
			? roll == 2 || cleared
			: roll == 3 || (roll == 2 && !frameScore.IsStrike && !frameScore.IsSpare);
		
		if(frameOver && frame == 10){
			_gameOver = true;
			Messenger.Broadcast(GameEvents.Game_EndGame);
		} else if(frameOver){
			frame++;
			NewRack(1);
			Messenger.Broadcast(GameEvents.Game_NewFrame);
		} else if(cleared){
			NewRack(roll + 1);
			Messenger.Broadcast(GameEvents.Game_NewFrame);
		} else {
			roll++;
			_freshRack = false;
			Messenger.Broadcast(GameEvents.Game_NewRoll);
		}
	}
}
