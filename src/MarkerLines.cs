using UnityEngine;

public class MarkerLines : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		drawGuides(transform);
	}
	
	//Util method for testing
	void drawGuides(Transform theTransform)
	{
		Debug.DrawRay(theTransform.position, theTransform.forward * 10, Color.blue);
		Debug.DrawRay(theTransform.position, theTransform.up * 10, Color.yellow);
		Debug.DrawRay(theTransform.position, theTransform.right * 10, Color.red);
	}
}
