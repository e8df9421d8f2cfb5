/*
 * Writes PrefsManager's stored running point total into a text sprite.
 */
using UnityEngine;

public class RunningTotalManager: MonoBehaviour {
	public SpriteText pointsText;
	
	void Start () {
	}
	
	void SetPoints() {
		pointsText.Text = PrefsManager.GetTotalRunningPoints().ToString();
	}	
}
