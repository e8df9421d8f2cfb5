using UnityEngine;

/// <summary>
/// Empty base for menu scripts.
/// </summary>
public class MenuBaseManager : MonoBehaviour {
	
	public MenuBaseManager() : base() {
			
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
