/*
 * Shows the current frame number from ScoreManager on this object's GUIText whenever Game_NewFrame
 * fires, and replaces it with "Game" on Game_EndGame.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class DebugFrameStatus : MonoBehaviour {
	
	private ScoreManager scoreMgr;
	
	// Use this for initialization
	void Start () 
	{
		scoreMgr = ScoreManager.Instance;
	}
	
	void Awake()
	{
		Messenger.AddListener(GameEvents.Game_EndGame, EndGame);
		Messenger.AddListener(GameEvents.Game_NewFrame, UpdateFrame);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener(GameEvents.Game_EndGame, EndGame);	
		Messenger.RemoveListener(GameEvents.Game_NewFrame, UpdateFrame);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void UpdateFrame()
	{
		guiText.text = string.Format("Frame:{0}",scoreMgr.frame);
	}
	
	void EndGame()
	{
		guiText.text = "Game";
	}
}
