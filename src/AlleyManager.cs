/*
 * Builds a fixed table of three alley records when the scene starts and serves them through a
 * scene-wide instance that is looked up on first use. The alley count is then passed to
 * PrefsManager so its stored lock list can grow to match.
 */
using UnityEngine;
using System;

public class AlleyManager : MonoBehaviour {
	
	static AlleyManager _instance;	
	AlleyData[] _alleys;
	
	public static AlleyManager Instance {
		get {
			if(!_instance){
				_instance = (AlleyManager) FindObjectOfType(typeof(AlleyManager));

				if (!_instance) {
					Debug.LogError ("Unable to find AlleyManager!");
				}
			}
			
			return _instance;
		}
	}	
	
	public AlleyData[] Alleys {
		get {
			// The array is null until Start has run SetupAlleys, so reading Alleys earlier logs an
			// error and returns null.
			if(_alleys == null){
				Debug.LogError("_alley array not yet setup!");
				return null;
			}
			
			return _alleys;
		}
	}

	void Start () {
		SetupAlleys();
	}
	
	void SetupAlleys() {
		//Data and texture/rendering start at 0
		_alleys = new AlleyData[3];
		
		_alleys[0] = new AlleyData() {
			Index = 0,
			Name = "Basic Alley"
		};
		
		_alleys[1] = new AlleyData() {
			Index = 1,
			Name = "Crazed Clown"
		};	
		
		
		_alleys[2] = new AlleyData() {
			Index = 2,
			Name = "Awesome Austin"
		};	
		
		PrefsManager.ExpandAlleyLockList(_alleys.Length);
	}	
}
