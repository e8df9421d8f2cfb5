/*
 * Click handlers: help dismisses the current panel at once and brings in the help panel, while
 * support, about and upgrade only broadcast messages for listeners elsewhere.
 */
using UnityEngine;

public class MorePanelManager : MonoBehaviour {
	
	UIPanelManager _panelManager;

	// Use this for initialization
	void Start () {
		_panelManager = UIPanelManager.instance;
	}
	
	void OnHelpClick(){
		_panelManager.DismissImmediate();
		_panelManager.BringIn(Common.StringTable.Panel_Help);	
	}
	
	private void OnSupportClick() {
		Messenger.Broadcast(GameEvents.Communication_SupportEmail);	
	}

	private void OnAboutClick() {
		Messenger.Broadcast(GameEvents.Communication_ShowCompanyPage);
	}

	private void OnUpgradeClick() {
		Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
	}
	}
