using UnityEngine;

public class Follow : MonoBehaviour {
	
	public GameObject target;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null)
		{
			// Copies the target's x and z but keeps this object's own height.
			transform.position = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);	
		}
	}
}
