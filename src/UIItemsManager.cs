using UnityEngine;

// This script positions the UIItems depending on the product version.
public class UIItemsManager : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	}
    
    /// <summary>
    /// Runs in Awake. Lite builds force y to -2; every build resets x to 0 and keeps z.
    /// </summary>
    void Awake() {
        // Nudge the top of the screen if we are in the Lite app, as the Strike! text does not fall into the safe range
        float yPos = transform.localPosition.y;
        if (BuildSettings.Version == ProductVersion.Lite) {
            yPos = Common.Const.AdDislayYOffset;
        }
        transform.localPosition = new Vector3(0f, yPos, transform.localPosition.z);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
