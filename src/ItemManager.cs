using UnityEngine;
using System;

public class ItemManager : MonoBehaviour {
	
	static ItemManager _instance;
	BowlingBall _bbScript;
	BallData[] _balls;
	
	public static ItemManager Instance {
		get {
			if(!_instance){
				_instance = (ItemManager) FindObjectOfType(typeof(ItemManager));

				if (!_instance) {
					Debug.LogError ("Unable to find ItemManager!");
				}
			}
			
			return _instance;
		}
	}
		
	public BallData[] Balls {
		get {
			if(_balls == null){
				Debug.LogError("_ball array not yet setup!");
				return null;
			}
			
			return _balls;
		}
	}

	void Start () {
		
		//Find reference to our Ball so we can access the material array
		_bbScript = Common.FindComponent<BowlingBall>("Ball");
		
		if(_bbScript == null){
			Debug.LogError("BallListController::Unable to find BowlingBall Script!");
		}
				
		SetupBalls();
	}
	
	/// <summary>
	/// Returns null and logs for an out-of-range number instead of throwing.
	/// </summary>
	public BallData GetBall(int ball){
		if(_balls == null){
			Debug.LogError ("GetBall::_balls is NULL");
			return null;
		}
		if(ball < 0 || ball >= _balls.Length){
			Debug.LogError("ball " + ball + " outside ball array of len: " + _balls.Length);
			return null;
		}
		
		return _balls[ball];
	}
	
	void SetupBalls() {
		string msg = "Setting up Balls : ";
		
		// Assumes the Ball object was found; a missing BowlingBall throws here.
		int len = _bbScript.ballMaterials.Length;

		Debug.LogWarning(msg + len);
		
		_balls= new BallData[_bbScript.ballMaterials.Length];
		_bbScript.ballMaterialMap = new int[_bbScript.ballMaterials.Length];	
		
		for(int i = 0; i < _bbScript.ballMaterials.Length; i++){
			//our BallData will be stored at the respective index in the _ballarray
			//material.name should look like "0_Ball01"
			//get our material index
			string name = _bbScript.ballMaterials[i].name;
			// Material names are "<number>_<name>", e.g. "0_Ball01" gives ball 0 named "Ball01".
			int delimiterIdx = name.IndexOf("_");
			if(delimiterIdx < 0){
				Debug.LogError ("Unable to find _ in ball material name: " + name);
				// Any bad name stops setup early, leaving later slots null and the lock list not
				// expanded.
				return;
			}
			
			//Get our ball Number/index
			int ballNumber=0;
			if(!int.TryParse(name.Substring(0, delimiterIdx), out ballNumber)){
				Debug.LogError ("Unable to parse ball number from ball material name: " + name);
				return;
			}
			
			//Error if our BallNumber doesn't fit in ballData array.
			if(ballNumber < 0 || ballNumber >= _balls.Length){
				Debug.LogError ("ballNumber: " + ballNumber + ", doesn't fit in _ball array of len: " + _balls.Length);
				return;
			}
						
			//Get our ball
			string ballName = name.Substring(delimiterIdx + 1);

			_balls[ballNumber] = new BallData() {
				Index = ballNumber,
				Name = ballName,
				Material = _bbScript.ballMaterials[i]
			};
			
			// Maps ball number back to its slot in ballMaterials, as the material array order may
			// differ.
			_bbScript.ballMaterialMap[ballNumber] = i;
			
			Debug.Log ("Ball:" + ballNumber +",Map:"+ i + ", Name:" + ballName);
		}	
		
		PrefsManager.ExpandBallLockList(_balls.Length);
	}
}
