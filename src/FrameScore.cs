/// <summary>
/// Score record for one frame. Score is computed on every read as the sum of both roll scores, the
/// spare bonus and two strike bonuses: with Roll1Score 10 and strike bonuses 7 and 2 it gives 10 +
/// 0 + 0 + 7 + 2 = 19. The constructor and ResetScore zero every field except Frame.
/// </summary>
public class FrameScore {

	public FrameScore (int frame) {
        Frame = frame;
        Roll1Score = 0;
        Roll2Score = 0;
        SpareScore = 0;
        StrikeScore1 = 0;
        StrikeScore2 = 0;
        IsSpare = false;
        IsStrike = false;
        LastBallPlayed = 0;
	}
    public void ResetScore(){
        Roll1Score = 0;
        Roll2Score = 0;
        SpareScore = 0;
        StrikeScore1 = 0;
        StrikeScore2 = 0;
        IsSpare = false;
        IsStrike = false;
        LastBallPlayed = 0;
  	}
	public int Frame 		{ get; set; }
    public int Score        { 
		get { 
			return Roll1Score + Roll2Score + SpareScore + StrikeScore1 + StrikeScore2; 
		} 
	}
    public int Roll1Score 	{ get; set; }
    public int Roll2Score 	{ get; set; }
    public int SpareScore 	{ get; set; }
    public int StrikeScore1 { get; set; }
    public int StrikeScore2	{ get; set; }
    public bool IsStrike 	{ get; set; }
    public bool IsSpare 	{ get; set; }
    public int LastBallPlayed { get; set; }
}
