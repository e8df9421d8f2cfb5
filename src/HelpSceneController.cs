using UnityEngine;

public class HelpSceneController : MonoBehaviour {
	
	public UIPanel helpPanel;
	
	UIPanelManager _uiPanelManager;

	// Use this for initialization
	void Start () {
		_uiPanelManager = UIPanelManager.instance;
	}
	
	// Update is called once per frame
	void Update () {
		// Input is ignored unless the help panel is the one showing.
		if(_uiPanelManager.CurrentPanel != helpPanel){
			return;
		}
		
		// A touch or a held left mouse button both return to the main panel.
		if (Input.touchCount > 0) {
			GoBack();
		}
		
		if(Input.GetMouseButton(0)) {
			GoBack();
		}
	}

	// returns to the main menu

	private void GoBack() {
		var panelManager = UIPanelManager.instance;
		panelManager.BringIn(Common.StringTable.Panel_Main);	
	}

}
