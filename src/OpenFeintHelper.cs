using UnityEngine;

/// <summary>
/// Passes the game's OpenFeint requests on to OpenFeint: the dashboard from the menu, achievements
/// from EventDirector.
/// </summary>
public class OpenFeintHelper : MonoBehaviour {
	
	void Awake() {
		Messenger.AddListener(GameEvents.OF_ShowDashBoard, ShowDashboard);
		Messenger<int>.AddListener(GameEvents.OF_SubmitAchievement, SubmitAchievement);
	}
	
	void OnDestroy() {
		Messenger.RemoveListener(GameEvents.OF_ShowDashBoard, ShowDashboard);
		Messenger<int>.RemoveListener(GameEvents.OF_SubmitAchievement, SubmitAchievement);
	}
	
	void ShowDashboard() {
		Debug.Log("ShowDashboard");
		OpenFeint.LaunchDashboard();
	}
	
	void SubmitAchievement(int achievementId) {
		Debug.Log("SubmitAchievement:" + achievementId);
		OpenFeint.UnlockAchievement(achievementId);
	}
}
