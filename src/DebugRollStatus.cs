/*
 * Shows ScoreManager's roll number on this GUIText each time a new roll is broadcast, and replaces
 * it with "Over" when the game ends. Listeners added in Awake are removed in OnDestroy.
 */
using UnityEngine;

[RequireComponent (typeof (GUIText))]
public class DebugRollStatus : MonoBehaviour {
	private ScoreManager scoreMgr;
	// Use this for initialization
	void Start () {
		scoreMgr = ScoreManager.Instance;
	}
	void Awake() {

		Messenger.AddListener(GameEvents.Game_EndGame,EndGame);
		Messenger.AddListener(GameEvents.Game_NewRoll,UpdateRoll);
	}
	void OnDestroy() {
		Messenger.RemoveListener(GameEvents.Game_EndGame,EndGame);
		Messenger.RemoveListener(GameEvents.Game_NewRoll,UpdateRoll);
	}
	void UpdateRoll() {
		guiText.text = string.Format("Roll:{0}",scoreMgr.roll);
	}
	void EndGame() {
		guiText.text = "Over";
	}
}
