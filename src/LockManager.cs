using UnityEngine;
using System.Collections.Generic;

public class LockManager : MonoBehaviour {
	
	ScoreManager _scoreMgr;

	ItemManager _itemManager;
	AlleyManager _alleyManager;
	
	private delegate void UnlockMethod(int itemIndex);
	
	public LockManager() : base() {
			
	}	
	
	private static LockManager _instance = null;
	public static LockManager Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(LockManager)) as LockManager;
				if (_instance == null)
					Debug.LogError("Could not locate a LockManager object. You must have exactly one LockManager in the scene.");
			}
			return _instance;
		}
	}	

	// Use this for initialization
	void Start () {
		_itemManager = ItemManager.Instance;
		_alleyManager = AlleyManager.Instance;
					
			_scoreMgr = ScoreManager.Instance;
	}

	void OnDestroy(){
	}	
	
	public int UnlockBalls(int totalPoints) {
		int thresholdForPaidBalls = 0;
		
		//Determine Lite threshold
		if(Common.Const.UnlockableLiteBallIndex < Common.Const.NewBallThresholds.Length + 1){
			// Lite stops at the threshold of the ball after the last lite ball: index 3, 1200
			// points.
			thresholdForPaidBalls = Common.Const.NewBallThresholds[Common.Const.UnlockableLiteBallIndex + 1];
		}
		
		//This is used now that the LockUI won't show for balls on the Main Menu Screen
		//but will show up in the Alley Scene
		//We need to make sure that if they are the lite version, that they cant access the 3rd ball early by
		//getting 15,000 points in previous scene
		//NOTE 101412 : we were unlocking the 3rd and maybe 4th ball in Lite, but didn't mean to, we do in Deluxe, but in Lite we only want the 3rd
		if(BuildSettings.Version == ProductVersion.Deluxe || totalPoints < thresholdForPaidBalls){
			return UnlockItems( totalPoints, 
				_itemManager.Balls, PrefsManager.GetBallLockList(), 
				Common.Const.NewBallThresholds, 
				PrefsManager.UnlockBall, 
				GameEvents.UI_BallUnlocked);
		}
		else{
			return -1;
		}
	}
	
	public int UnlockAlleys(int totalPoints) {
		// Alleys only unlock in the Deluxe build; -1 means none unlocked.
		if(BuildSettings.Version == ProductVersion.Deluxe){
			return UnlockItems(totalPoints, 
				_alleyManager.Alleys, PrefsManager.GetAlleyLockList(), Common.Const.NewAlleyThresholds, 
				PrefsManager.UnlockAlley,
				GameEvents.UI_AlleyUnlocked);
		}
		else {
			return -1;	
		}	
	}
	
	/// <summary>
	/// Returns the highest index unlocked in this call, or -1; broadcasts one event per item
	/// unlocked.
	/// </summary>
	int UnlockItems(int totalPoints, ItemData[] items, List<bool> locks, int[] thresholds, UnlockMethod unlock, string eventToIssue) {

		Debug.Log("Checking " + thresholds.Length + " thresholds, items:" + items.Length);
		Debug.Log("locks:" + locks.ToString(","));
		Debug.Log ("thresholds:" + thresholds.ToString(","));

		int itemNum = -1;
		
		// Stops at the shorter of thresholds and items, so extra thresholds are ignored.
		for(int i = 0; i < thresholds.Length && i < items.Length; i++){
			
			// An item with no stored lock entry counts as unlocked-eligible.
			bool isItemLocked = (locks.Count > i)? locks[i]: false;
			
			// Items already true in the lock list are skipped, so repeat calls do not re-announce
			// them.
			if (thresholds[i] <= totalPoints && !isItemLocked){
				Debug.Log( string.Format("Item: {0} Threshold reached:{1}, unlocking", i, thresholds[i]));
				unlock(i);
				
				itemNum = i;
				
				Messenger<int>.Broadcast(eventToIssue,i);
			}
		}
		
		return itemNum;
	}
}
