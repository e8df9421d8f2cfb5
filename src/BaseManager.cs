/*
 * Base component that caches the ScoreManager singleton on Start and logs an error when it is
 * missing.
 */
using UnityEngine;

public class BaseManager : MonoBehaviour {

	protected ScoreManager _scoreMgr;
	
	protected void Start() {
		Log.Warning("BaseManager started");
		_scoreMgr = ScoreManager.Instance; 
		if (_scoreMgr == null) 
		{
			Debug.LogError ("ScoreManager:Not Found");
		}
	}
	
}
