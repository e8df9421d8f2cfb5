/*
 * Shows the running game total in the TotalScoreNumber text and, once at Start, lays out the frame
 * objects and scales the parent Frames object to the screen width. Score_Updated copies
 * ScoreManager's current total into the text, and Game_NewGame resets it to "0". Both listeners
 * are removed in OnDestroy.
 */
using UnityEngine;

// The controller for the top aggregate score of the game.
public class ScoreboardController : MonoBehaviour {
    
    ScoreManager        _scoreMgr;
    SpriteText          _totalScoreSprite;

    // Use this for initialization
    void Start () {
        
        _scoreMgr = ScoreManager.Instance;
        
        if (_scoreMgr == null) {
          Debug.LogError("ScoreManager:Not Found");
        }
        
        // Register the message
        Messenger.AddListener(GameEvents.Score_Updated, UpdateScore);
        Messenger.AddListener(GameEvents.Game_NewGame, ResetScore);
        
        _totalScoreSprite = GameObject.Find("TotalScoreNumber").GetComponent<SpriteText>();
        
        LayoutScoreCards();
    }
    
    void LayoutScoreCards()
    {
        float runningTotal = 0f;
        float runningOffset = 0f;
        float width = 0f;
        float spacer = 0.1f;
        
        GameObject frameObj = null;
        // Frame01 is not moved, and frame i goes to (width - spacer) * (i-1). With width 1.0,
        // Frame02 sits at 0.9 and Frame09 at 7.2, each overlapping its neighbour by the spacer.
        for (int i = 2; i < 10; i++) {
            string name = string.Format("Frames/Frame{0:0#}", i);
            frameObj = GameObject.Find(name);
            
            if (frameObj == null) {
                Log.Error("Can't find frame " + name);
                // Returning here leaves the frames placed so far moved and the parent unscaled.
                return;
            }
            
            Mesh mesh = frameObj.GetComponent<MeshFilter>().mesh;
            
            // It's squared, we can just get the X
            width = mesh.bounds.size.x * frameObj.transform.localScale.x;
            runningOffset = width - spacer;
            
            Common.MoveLocalX(frameObj, runningOffset * (i-1));
        }
        
        // Set the running total width
        runningTotal = width * 9 - (spacer * 8);
        
        GameObject frameObj10 = GameObject.Find("Frames/Frame10");
        
        Mesh mesh10 = frameObj10.GetComponent<MeshFilter>().mesh;
        
        float mesh10Width = mesh10.bounds.size.x * frameObj10.transform.localScale.x;
       
        
        // Frame10 has its own width, so its centre lies half a regular step plus half its own
        // width, less the spacer, past Frame09, which frameObj still holds after the loop. A step
        // of 0.9 and a width of 1.5 give 0.45 + 0.75 - 0.1 = 1.1.
        runningOffset = (runningOffset / 2f) + (mesh10Width / 2f) - spacer;
        
        Log.Format("10 Offset:{0}", runningOffset);
        Common.MoveLocalX(frameObj10, frameObj.transform.localPosition.x + runningOffset);
        // Nine regular frames less eight spacers plus Frame10: 1.0 * 9 - 0.8 + 1.5 = 9.7.
        runningTotal += mesh10Width;
        
        // Position the frames in the UIItems
        GameObject items = GameObject.Find("Frames");
        
        // Gets our camera and screen bounds
        GameObject cameraObj = GameObject.Find("UICamera");
            
        if (cameraObj == null) {
            Log.Error("Can't find UICamera!");
            return;
        }
        Camera cameraRef = cameraObj.GetComponent<Camera>();
        
        Vector3 cameraCoord = cameraRef.WorldToScreenPoint(new Vector3(runningTotal, 0f, 0f));
        Vector3 screenBounds = cameraRef.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
        
        // World Units = SCreen Units * desiredHeight / Screen.pixelHeight;
        float unitConversion = cameraRef.orthographicSize*2 / cameraRef.pixelHeight;
        // Twice the orthographic size divided by the pixel height gives world units per pixel;
        // times Screen.width gives the screen width in world units, and dividing by the row length
        // gives the x-scale that fills it. For size 5, 480 by 320 pixels and a row of 9.7: 6.67 /
        // 9.7 ≈ 0.687.
        float desiredWidth = unitConversion * Screen.width / runningTotal;
        
        items.transform.localScale = new Vector3(desiredWidth*items.transform.localScale.x, 
                                                                  items.transform.localScale.y, 
                                                                items.transform.localScale.z);

        // Shifts the parent left by half the scaled row width, less half a scaled frame. With the
        // numbers above: -(3.33 - 0.34) ≈ -2.99.
        float finalXPos = (((runningTotal*desiredWidth) / 2) - (width*desiredWidth/2))*-1f;
                        
        items.transform.position = new Vector3(finalXPos,
                                                    items.transform.position.y, 
                                                    items.transform.position.z);
    }

    void OnDestroy() {
      Messenger.RemoveListener(GameEvents.Score_Updated, UpdateScore);
      Messenger.RemoveListener(GameEvents.Game_NewGame, ResetScore);
    }
    
    void ResetScore() {
      _totalScoreSprite.Text = "0";
    }
    
    void UpdateScore() {
        // Set the Sprite's Score to the total for this game.
        _totalScoreSprite.Text = _scoreMgr.CurrentTotal().ToString();
    }

    
	// Update is called once per frame
	void Update () {
	}
}
