using UnityEngine;

// Listens for a message when the balls stops on its track.
// Checks to see which pins are standing.
public class PinStatusManager : MonoBehaviour {
    
    ScoreManager _scoreMgr;
    
    PackedSprite[]  _pins = new PackedSprite[10];

    void Start() {
      _scoreMgr = ScoreManager.Instance;
      
      // Cache the pins
      for (int i=1; i<=10; i++) {
        // Pins are numbered from 1 with two digits: i = 1 finds "Pins/Pin01", i = 10 finds
        // "Pins/Pin10", stored at index i-1.
        string pinPath = string.Format("Pins/Pin{0:0#}", i);
        _pins[i-1] = GameObject.Find(pinPath).GetComponent<PackedSprite>();
      }
    }

    void Update() {
        pinStatus();
    }

    void pinStatus() {
        // A true entry means the pin is down, so its renderer is hidden. Runs every frame; a null
        // or shorter array leaves the pins as they were.
        if (_scoreMgr.pinKDStatus != null
          && _scoreMgr.pinKDStatus.Length >= 10) {
            for (int i=1; i<=10; i++) {
                _pins[i-1].gameObject.renderer.enabled = ! _scoreMgr.pinKDStatus[i-1];
            }
         }
    }
}
