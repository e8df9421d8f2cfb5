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
		// Assumes frameScores has at least ten entries; an empty slot shows as an underscore.
		string[] assetUp = new string[10];
		int TotalScore = 0;
		for (int i = 0; i < 10; ++i) 
		{
			if (scoreMgr.frameScores[i] == null)
			{
				assetUp[i] = "_";
			}
			else
			{
				FrameScore fScore = scoreMgr.frameScores[i];
				// The total sums Score for every existing frame, including ones not yet played.
				TotalScore += fScore.Score;
				if (fScore.LastBallPlayed == 0)
				{
					assetUp[i] = "_";
				}
				else if (fScore.IsStrike)
				{
				// The extra arguments are not used by the format string, so strikes show only X
				// and spares only a slash.
				assetUp[i] = string.Format("X_", fScore.StrikeScore1, fScore.StrikeScore2);
				}
				else if (fScore.IsSpare)
				{
				assetUp[i] = string.Format("/_", fScore.SpareScore);	
				}
				else
				{
				// Open frames show their own score followed by an underscore.
				assetUp[i] = string.Format("{0}_", fScore.Score);
				}
			}
		}
		guiText.text = string.Format(":{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}:{10}",assetUp[0],assetUp[1],assetUp[2],assetUp[3],assetUp[4],assetUp[5],assetUp[6],assetUp[7],assetUp[8],assetUp[9],TotalScore);
	}
}
