/*
 * Turns ball and pin events into roll results and achievement submissions. Flags for a gutter and
 * a pin hit are set by their events and cleared on every new roll, frame or game. At the end of
 * the lane these flags decide between a gutter-ball result and a missed-all-pins broadcast. Strike
 * and turkey events record their achievement through PrefsManager and broadcast a submission when
 * SetAchievement returns false.
 */
using UnityEngine;

public class EventDirector : MonoBehaviour {
	
	bool didGutter;
	bool didHitPin;
	/// <summary>
	/// Counts Pin_Fell events since the last reset; the pin number carried by the event is not
	/// used.
	/// </summary>
	int pinsDown;
	
	void Awake() {
		Messenger.AddListener(GameEvents.Game_NewRoll, ResetTirggers);
		Messenger.AddListener(GameEvents.Game_NewFrame, ResetTirggers);
		Messenger.AddListener(GameEvents.Game_NewGame, ResetTirggers);
		Messenger.AddListener(GameEvents.Pin_Strike, Strike);
		Messenger.AddListener(GameEvents.Pin_Turkey, Turkey);
		Messenger.AddListener(GameEvents.Ball_GutterBall, GutterTrigger);
		Messenger.AddListener(GameEvents.Ball_NearEndOfLane, NearTrigger);
		Messenger.AddListener(GameEvents.Ball_EndOfLane, EndTrigger);
		Messenger.AddListener(GameEvents.Ball_HitFirstPin, HitPinTrigger);
		Messenger<int>.AddListener(GameEvents.Pin_Fell, PinDown);
	}
	// Use this for initialization
	void Start () {
	
	}
	// Memory safe. always remove all subscribed listeners!
	void OnDestroy() {
		Messenger.RemoveListener(GameEvents.Game_NewRoll, ResetTirggers);
		Messenger.RemoveListener(GameEvents.Game_NewFrame, ResetTirggers);
		Messenger.RemoveListener(GameEvents.Game_NewGame, ResetTirggers);
		Messenger.RemoveListener(GameEvents.Pin_Strike, Strike);
		Messenger.RemoveListener(GameEvents.Pin_Turkey, Turkey);
		Messenger.RemoveListener(GameEvents.Ball_GutterBall, GutterTrigger);
		Messenger.RemoveListener(GameEvents.Ball_NearEndOfLane, NearTrigger);
		Messenger.RemoveListener(GameEvents.Ball_EndOfLane, EndTrigger);
		Messenger.RemoveListener(GameEvents.Ball_HitFirstPin, HitPinTrigger);
		Messenger<int>.RemoveListener(GameEvents.Pin_Fell, PinDown);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void GutterTrigger() {
		didGutter = true;
	}
	
	void NearTrigger() {
		
	}
	
	/// <summary>
	/// Any pin hit suppresses both broadcasts. A gutter with no hit gives the gutter result, and no
	/// gutter with no hit gives missed-all-pins.
	/// </summary>
	void EndTrigger() {
		if(!didHitPin && didGutter) {
			Messenger.Broadcast(GameEvents.RollResult_GutterBall);
		} else if(!didHitPin) {
			Messenger.Broadcast(GameEvents.Ball_MissedAllPins);
		}
	}
	
	void HitPinTrigger() {
		didHitPin = true;
	}
	
	void PinDown(int pinNumber) {
		pinsDown++;
	}
	
	/// <summary>
	/// Subscribed to new roll, frame and game, so the flags and count from one roll do not carry
	/// into the next.
	/// </summary>
	void ResetTirggers() {
		didGutter = false;
		didHitPin = false;
		pinsDown = 0;
	}
	
	void Strike() {
		if (!PrefsManager.SetAchievement( OFSettings.OF_Achievement_Strike))
		{
			Messenger<int>.Broadcast(GameEvents.OF_SubmitAchievement, OFSettings.OF_Achievement_Strike);  
		}
	}
	
	void Turkey() 
	{
		// As with Strike, the submission is broadcast only when SetAchievement returns false.
		if (!PrefsManager.SetAchievement ( OFSettings.OF_Achievement_Turkey)) 
		{
			Messenger<int>.Broadcast(GameEvents.OF_SubmitAchievement, OFSettings.OF_Achievement_Turkey);  
		}
	}

}
