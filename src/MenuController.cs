/*
 * Runs the main menu scene. Awake shows either the deluxe logo or the new-lanes button, depending
 * on the build's product version. Start caches the panel manager and the main, help and scores
 * panels, subscribes StartGame to the alley-selected event, and switches to the expired panel when
 * TimeBomb reports a timeout. Update maps Escape on the main panel to quitting and Escape or Menu
 * on a sub-panel to returning to main. Picking an alley shows the loading panel and then loads the
 * scene named after the stored alley index.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {
    
    public UIPanelBase      loadingPanel;
    public UIPanelBase      alleySelectPanel;
    private UIPanelBase     helpPanel;
    private UIPanelBase     scoresPanel;
    private UIPanelBase     mainPanel;
    private UIPanelManager  _uiPanelManager;
    
	// Use this for initialization
    void Awake ()
    {
        GameObject deluxeLogo = GameObject.Find("DeluxeLogo");
        GameObject lanesButton = GameObject.Find("NewLanesButton");
        GameObject ofButton = GameObject.Find("OpenFeintButton");
        
        // Deluxe builds show the logo and hide the new-lanes button, and every other version does
        // the reverse; the third button is shown in every version.
        bool isDeluxe = (BuildSettings.Version == ProductVersion.Deluxe);
        
        ShowControl(deluxeLogo, isDeluxe);
        ShowControl(lanesButton, !isDeluxe);
        ShowControl(ofButton,true);
    }
    
    /// <summary>
    /// Passes the same flag to both Common helpers, so a control is never activated but disabled,
    /// or the reverse.
    /// </summary>
    private void ShowControl(GameObject go, bool enable)
    {
        Common.Activate(go, enable);
        Common.Enable(go, enable);
    }
    
	void Start () {
        Debug.Log("MenuController Start");
      
      _uiPanelManager = UIPanelManager.instance;
      
      // This only logs, and Update dereferences _uiPanelManager every frame, so a missing manager
      // surfaces there as a null reference.
      if (_uiPanelManager == null)
         Debug.LogError("MenuController::Unable to find UIPanelManager");
      
        mainPanel = Common.FindComponent<UIPanelBase>(Common.StringTable.Panel_Main);
        helpPanel = Common.FindComponent<UIPanelBase>(Common.StringTable.Panel_Help);
        scoresPanel = Common.FindComponent<UIPanelBase>(Common.StringTable.Panel_Scores);
        
        // Only the help and scores panels are checked; mainPanel is used without a check just
        // below.
        if (helpPanel == null || scoresPanel == null)
        {
            Log.Error("Help or Scores Panel not found!");
        }
         
        // OnDestroy undoes this registration, so the handler does not outlive this component.
        Messenger.AddListener(GameEvents.UI_AlleySelected, StartGame);
        
        // Check for Beta Expired first
        if (TimeBomb.isTimedOut()) {
            // The coroutine yields once before swapping panels, so the rest of Start, the
            // transition delegate and the ad broadcast, runs first.
            StartCoroutine(BetaExpired());
        }
        
        // When the main panel's transition reports completion, the delegate enables MainBackFuzzy.
        mainPanel.AddTempTransitionDelegate(
            delegate(UIPanelBase p, EZTransition t) 
            {
                print ("Transition TRANSLATE completed...");
                
                GameObject ob = GameObject.Find("MainBackFuzzy");
                Common.Enable(ob, true);
                
                return;
            }
        );
        
    // Hide ads in the menu screen
      Messenger.Broadcast(GameEvents.AD_HideAd);
    }
    
    void OnDestroy()
    {
      Messenger.RemoveListener(GameEvents.UI_AlleySelected, StartGame);
    }
    
    void Update()
    {
        // Escape on the main panel quits, but Menu does nothing there.
        if ((_uiPanelManager.CurrentPanel == mainPanel)
          && Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log("Quiting...");
            Application.Quit();
        } 
        
        // On help, scores or alley select, either Escape or Menu brings the main panel back with a
        // transition.
        if ((_uiPanelManager.CurrentPanel == helpPanel ||
          _uiPanelManager.CurrentPanel == scoresPanel ||
          _uiPanelManager.CurrentPanel == alleySelectPanel) &&
             (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)))
         {
              Debug.Log("Back to MAIN");
              _uiPanelManager.BringIn(Common.StringTable.Panel_Main);
              return;
         } 
    }
    
    IEnumerator BetaExpired()  {
        // Waits one frame, then brings in the panel named BetaExpired without a transition.
        yield return null;
        
        Debug.LogWarning("BetaExpired");
        
        UIPanelManager pm = UIPanelManager.instance;
        
        pm.BringInImmediate("BetaExpired");
        
        // Disable the play image
        GameObject play = GameObject.Find("PlayScene");
        if (play != null) {
            play.active = false;
        }
    }
    
    void PickAlley()
    {
        UIPanelManager pm = UIPanelManager.instance;
        
        pm.BringInImmediate(alleySelectPanel);
    }
    
    void StartGame()
    {
      UIPanelManager pm = UIPanelManager.instance;
      
      pm.BringInImmediate(loadingPanel);
      
      // The zero-delay Invoke defers the level load out of the event callback, after the loading
      // panel has been brought in.
      Invoke("DoSceneLoad", 0.0f);
    }
    
    void OpenFeintClicked()
    {
      Debug.Log("OpenFeint Button Clicked");
      
      Messenger.Broadcast(GameEvents.OF_ShowDashBoard);
    }
    
    void DoSceneLoad()
    {
       int alleyNumber = PrefsManager.GetCurrentAlley();
       // The stored alley index is zero-based and scene names are one-based: index 0 loads
       // "Alley_1" and index 2 loads "Alley_3".
       Application.LoadLevel("Alley_" + (alleyNumber+1));
    }
    
    void OnNewLanes()
    {
      Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
    }
    
    void AddScore()
    {
        // AddToTotalRunningPoints returns the new total, which is written into the Debug_AddScore
        // button's text; DeleteScore does the same with -20.
        int newTotal = PrefsManager.AddToTotalRunningPoints(20);
        UIButton score = GameObject.Find("Debug_AddScore").GetComponent<UIButton>();
        score.Text = newTotal.ToString();
    }
    
    void DeleteScore()
    {
        int newTotal = PrefsManager.AddToTotalRunningPoints(-20);
        UIButton score = GameObject.Find("Debug_AddScore").GetComponent<UIButton>();
        score.Text = newTotal.ToString();
    }
}
