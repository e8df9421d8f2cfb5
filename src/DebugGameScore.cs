/*
 * On each Score_Updated event, builds one line covering all ten frames of ScoreManager.frameScores
 * plus a total, and shows it on the GUIText. Null or unplayed frames show "_", strikes "X_",
 * spares "/_", and open frames their score.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class DebugGameScore : MonoBehaviour {

	private ScoreManager scoreMgr;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener(GameEvents.Score_Updated, UpdateScore);
	}

	void Awake()
	{
		scoreMgr = ScoreManager.Instance;
		if (scoreMgr == null)
		{
			Debug.LogError("ScoreManager:Not Found");
			
		}		 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		Messenger.RemoveListener(GameEvents.Score_Updated, UpdateScore);	
	}
	
	void UpdateScore()
	{
		string[] frameText = new string[10];
		int TotalScore = 0;
		for (int i = 0; i < 10; ++i) 
		{
			if (scoreMgr.frameScores[i] == null)
			{
				frameText[i] = "_";
			}
			else
			{
				FrameScore fScore = scoreMgr.frameScores[i];
				// The total adds Score from every non-null frame, including frames whose
				// LastBallPlayed is 0.
				TotalScore += fScore.Score;
				if (fScore.LastBallPlayed == 0)
				{
					frameText[i] = "_";
				}
				else if (fScore.IsStrike)
				{
				frameText[i] = string.Format("X_", fScore.StrikeScore1, fScore.StrikeScore2);
				}
				else if (fScore.IsSpare)
				{
				frameText[i] = string.Format("/_", fScore.SpareScore);	
				}
				else
				{
				frameText[i] = string.Format("{0}_", fScore.Score);
				}
			}
		}
		// Gives eleven colon-led fields: frames 0 to 9, then the total.
		guiText.text = string.Format(":{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}:{10}",frameText[0],frameText[1],frameText[2],frameText[3],frameText[4],frameText[5],frameText[6],frameText[7],frameText[8],frameText[9],TotalScore);
	}
}
