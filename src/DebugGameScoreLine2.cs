/*
 * Shows a second debug line for the ten frames on each Score_Updated event. A strike frame shows
 * the sum of its two strike bonus balls, and a spare frame shows its SpareScore. Null or open
 * frames show "_".
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class DebugGameScoreLine2 : MonoBehaviour {
	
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
		for (int i = 0; i < 10; ++i) 
		{
			if (scoreMgr.frameScores[i] == null)
			{
				frameText[i] = "_";
			}
			else
			{
				FrameScore FScore = scoreMgr.frameScores[i];
				if (FScore.IsStrike)
				{
					// For example, StrikeScore1 of 10 and StrikeScore2 of 7 display as 17.
					frameText[i] = string.Format("{0}", FScore.StrikeScore1+FScore.StrikeScore2);
				}
				else if (FScore.IsSpare)
				{
					frameText[i] = string.Format("{0}", FScore.SpareScore);
				}
				else
				{
					frameText[i] = "_";
				}
			}
		}
		guiText.text = string.Format(":{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}",frameText[0],frameText[1],frameText[2],frameText[3],frameText[4],frameText[5],frameText[6],frameText[7],frameText[8],frameText[9]);
	}
}
