using UnityEngine;

// Listen for the event that requires the Deluxe version.
// Once received, wait for the click of no or purchase, and then bump back up to the game.
public class UpgradeController : MonoBehaviour {
	
    /// <summary>
    /// Panel shown when Version_RequiresDeluxe is broadcast.
    /// </summary>
    public UIPanelBase upgradePanel;
    
    private UIPanelManager _panelManager;
    private UIPanelBase _lastPanel;
    
    void Start() {
        _panelManager = UIPanelManager.instance;
        
        Messenger.AddListener(GameEvents.Version_RequiresDeluxe, RequiresDeluxe);
    }
    
    void OnDestroy() {
        Messenger.RemoveListener(GameEvents.Version_RequiresDeluxe, RequiresDeluxe);
    }

    /// <summary>
    /// Remembers the current panel so either answer can return to it.
    /// </summary>
    void RequiresDeluxe() {
        Debug.LogWarning("RequiresDeluxe");

        // Pause the game
        Messenger.Broadcast(GameEvents.Game_Pause);
        
        // Swap to the Deluxe dialog
        _lastPanel = _panelManager.CurrentPanel;
        
        // Force the Dismiss so it doesn't overlap when we bring in.
        _panelManager.DismissImmediate();
        
        _panelManager.BringIn(upgradePanel);
    }
    
    void OnUpgradeNo() {
      // Resume the game
      Messenger.Broadcast(GameEvents.Game_Resume);
      
      // Start the Dismiss
      _panelManager.Dismiss();
      
      // Assume we can bring in immediate, since we're keeping the BackImage visiable
      _panelManager.BringInImmediate(_lastPanel);
    }
    
    /// <summary>
    /// Unlike OnUpgradeNo, this dismisses at once and restores the previous panel before asking for
    /// the upgrade page.
    /// </summary>
    void OnUpgradeYes() {
      // Resume the game
      Messenger.Broadcast(GameEvents.Game_Resume);

      _panelManager.DismissImmediate();

      _panelManager.BringInImmediate(_lastPanel);
      
      Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
    }
}
