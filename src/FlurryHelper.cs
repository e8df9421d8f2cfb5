/*
 * Runs a FlurryAgent analytics session that follows the app's lifecycle. Start fetches the agent
 * and opens a session. A pause ends the session, a resume opens a new one, and quitting ends it.
 * TrackEvent logs only after a start has run with an agent present.
 */
using UnityEngine;
using System;

public class FlurryHelper : MonoBehaviour
{
    private bool flurryInit = false;
    private FlurryAgent flurryAgent;

    public string FlurryKey_Full_iPhone = "YOUR_FLURRY_KEY_FULL_IPHONE";
    public string FlurryKey_Lite_iPhone = "YOUR_FLURRY_KEY_LITE_IPHONE";
    public string FlurryKey_Full_iPad = "YOUR_FLURRY_KEY_FULL_IPAD";
    public string FlurryKey_Lite_iPad = "YOUR_FLURRY_KEY_LITE_IPAD";

    public string FlurryKey_Full_Android = "YOUR_FLURRY_KEY_FULL_ANDROID";
    public string FlurryKey_Lite_Android = "YOUR_FLURRY_KEY_LITE_ANDROID";

    string GetKey()
    {
        string key;
        // Only the Android keys are ever chosen: Lite builds get the Lite key and every other
        // build gets the Full key.
        if (BuildSettings.Version == ProductVersion.Lite)
        {
            key = FlurryKey_Lite_Android;
        }
        else
        {
            key = FlurryKey_Full_Android;
        }
        
        return key;
    }

	void Start () {
        flurryAgent = FlurryAgent.Instance;
        startFlurry();
    }

    //App Pause and Resume
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            endFlurry();
        }
        else
        {
            startFlurry();
        }
    }

    void OnApplicationQuit()
    {
       endFlurry();
    }

    public void TrackEvent(string eventId)
    {
        if (flurryAgent != null && flurryInit)
        {
            flurryAgent.logEvent(eventId);
        }
    }

    private void startFlurry()
    {
        Debug.Log("FlurryHelper:startFlurry:0");
        // With no agent, no session opens and flurryInit stays false, so TrackEvent ignores
        // events.
        if (flurryAgent != null)
        {
            flurryAgent.onStartSession(GetKey());
            Debug.Log("FlurryHelper:startFlurry:1");
            flurryInit = true;
        }
    }

    private void endFlurry()
    {
        Debug.Log("FlurryHelper:endFlurry:0");
        if (flurryAgent != null)
        {
            Debug.Log("FlurryHelper:endFlurry:1");
            flurryAgent.onEndSession();
        }
    }
}
