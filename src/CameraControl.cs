/*
 * Slides the camera along z to follow the ball once it has been rolled. On Ball_Respawned the
 * camera returns to its start position, stops following and records its z gap to the new ball.
 * Ball_Rolled then starts the follow, which runs in LateUpdate until the camera passes
 * endPosition's z.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {
	
	Vector3  startPosition;
	public GameObject endPosition;
	GameObject target;
	float zOffSet;
	bool isMoving;
	
	// Use this for initialization
	void Start () {

	}
	
	void Awake()
	{
		startPosition = transform.position;	
		Messenger.AddListener(GameEvents.Ball_Rolled, StartMoving);
		Messenger<GameObject>.AddListener(GameEvents.Ball_Respawned, AddTarget);
	}
	
	// Update is called once per frame
	void Update () {

	}
	void LateUpdate()
	{
		if (isMoving && target != null)
		{
			// Only z tracks the target. For example, camera z -5 and ball z 0 give an offset of
			// -5, so when the ball reaches 12 the camera sits at 7.
			transform.position = new Vector3(transform.position.x, transform.position.y, target.transform.position.z + zOffSet);

			if ( transform.position.z > endPosition.transform.position.z)			
			{
				isMoving = false;
			}	
		}
	}
	
	void StartMoving()
	{
		Debug.Log("CameraControl:StartMoving");
		isMoving = true;
	}
	
	void RestoreCameraPosition()
	{
		transform.position = startPosition;
	}

	
	void AddTarget(GameObject newTarget)
	{
		Debug.Log("CameraControl:AddTarget");
		RestoreCameraPosition();
		isMoving = false;
		target = null;
		target = newTarget;
		
		if (target == null)
		{
			Debug.LogError("CameraControl:target Not Found");
			
		}
		else
		{
			zOffSet = transform.position.z - target.transform.position.z;
		}
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener(GameEvents.Ball_Rolled, StartMoving);	
		Messenger<GameObject>.RemoveListener(GameEvents.Ball_Respawned, AddTarget);
		
	}
	
	IEnumerator KickOff()
	{
		yield return new WaitForSeconds(0.01f);
		isMoving = true;
	}
}
