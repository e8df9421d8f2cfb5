using UnityEngine;

// Listen for the MORE_POINTS event.
// Once received, wait for the click of no or purchase, and then bump back up to the game.
public class NeedPointsController : MonoBehaviour {
	
    /// <summary>
    /// Panel shown when Points_Required is broadcast.
    /// </summary>
    public UIPanelBase morePointsPanel;
    
    private UIPanelManager _panelManager;
    private UIPanelBase _lastPanel;
    
    void Start() {
        _panelManager = UIPanelManager.instance;
        
        Messenger.AddListener(GameEvents.Points_Required, RequiresPoints);
    }
    
    void OnDestroy() {
        Messenger.RemoveListener(GameEvents.Points_Required, RequiresPoints);
    }

    /// <summary>
    /// Remembers the current panel so OnOK can return to it once the more-points panel is closed.
    /// </summary>
    void RequiresPoints() {
        Debug.LogWarning("RequiresPoints");

        // Pause the game
        Messenger.Broadcast(GameEvents.Game_Pause);
        
        // Swap to the more points dialog
        _lastPanel = _panelManager.CurrentPanel;
        
        // Force the Dismiss so it doesn't overlap when we bring in.
        _panelManager.DismissImmediate();
        
        _panelManager.BringIn(morePointsPanel);
    }
    
    void OnOK() {
      // Resume the game
      Messenger.Broadcast(GameEvents.Game_Resume);
      
      // Start the Dismiss
      _panelManager.Dismiss();
      
      // Assume we can bring in immediate, since we're keeping the BackImage visiable
      _panelManager.BringInImmediate(_lastPanel);
    }
}
