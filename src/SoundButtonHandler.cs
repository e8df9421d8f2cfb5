/*
 * Keeps the sound toggle in step with the stored setting. Start reads PrefsManager's flag, finds
 * the on, off and back objects and shows the matching one. ToggleSound flips the flag, updates the
 * visuals and broadcasts Prefs_SetSound with the new value.
 */
using UnityEngine;

// Toggles the Sound button from On to Off and sends the new sound state to Prefs.
public class SoundButtonHandler : MonoBehaviour {
    
    private GameObject _soundOnButton;
    private GameObject _soundOffButton;
    private GameObject _soundBack;
    private bool _isSoundOn = true;
    
    public bool showBack;

	// Use this for initialization
	void Start () {
        Log.Message("SoundButtonHandler::Start");
        _isSoundOn = PrefsManager.GetSound();
        
        Log.Format("SoundButtnHandler. _isSoundOn:{0}", _isSoundOn);
        
        _soundOnButton = GameObject.Find("SoundButton/SoundOn");
        _soundOffButton = GameObject.Find("SoundButton/SoundOff");
        _soundBack = GameObject.Find("SoundButton/SoundBack");
  
        // This only logs, and SetSoundButton still runs with the missing objects.
        if (_soundOnButton == null || _soundOffButton == null || _soundBack == null) {
            Log.Error("Unable to find sound buttons");
        }
        
        SetSoundButton(_isSoundOn);
	}
    
    private void SetSoundButton(bool isSoundOn) {
        // The back image follows the showBack field, not the sound state.
        Common.Enable(_soundBack, showBack);
        Common.Activate(_soundOnButton, isSoundOn);
        Common.Activate(_soundOffButton, !isSoundOn);
    }
    
    public void ToggleSound() {

	    Debug.Log("Toggling Sound");
        
        _isSoundOn = !_isSoundOn;
        
        SetSoundButton(_isSoundOn);
        Messenger<bool>.Broadcast(GameEvents.Prefs_SetSound, _isSoundOn);
	}
}
