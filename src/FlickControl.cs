/*
 * Launches the ball with a mouse flick. A press that starts on the ball's own collider begins a
 * drag, and each frame of the drag records where the pointer ray meets the ground. Releasing after
 * a long enough upward move applies force, aimed along the averaged ground path when
 * directionalFlick is set. Flicks work only after Game_WaitingForPlayer sends true and while the
 * game is not paused.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class FlickControl : MonoBehaviour {
		
	public enum Axis {
		X,
		Y,
		Z
	};

	/// <summary>
	/// These two limits are fractions of Screen.height, not world units.
	/// </summary>
	public float flickMaxDistance = 0.5f;
	public float flickMinDistance = 0.1f;
	public float launchForceMin = 4000f;
	public float launchForceMax = 9000.0f;
	public float fixedFlickPower = 9000.0f;
	public bool doSpin = true;
	public float spinPower = 5000.0f;
	public GameObject marker;
	public GameObject marker2;
	public bool fixFlickPower;
	public GameObject ground;
	public GameObject aimPoint;
	public bool directionalFlick;
	
	
	private bool isDragging;
	public bool isFlicking;
	private Vector2 dragStartPos;
	private int sampleCount;
	private float xTotal;
	private RaycastHit hit;
	private Ray ray;
	private Vector3 lastHit;
	
	
	private bool readyToFlick;
	private bool isPaused;
	
	// Use this for initialization
	void Awake () {
		Messenger<bool>.AddListener(GameEvents.Game_WaitingForPlayer, ReadyForPlay);
		Messenger.AddListener(GameEvents.Game_Pause, PauseGame);
		Messenger.AddListener(GameEvents.Game_Resume, ResumeGame );
	}
		
	// Update is called once per frame
	void Update () {
		//Control with Mouse
		if( Input.GetMouseButton(0) )
		{ 
			if (!isDragging && checkForHit(Input.mousePosition))
			{
				OnDragStart(Input.mousePosition);	
			}
		}
		else if (isDragging)
		{
			OnDragEnd(Input.mousePosition);	
		}
		
		if (isDragging)
		{
			OnDrag(Input.mousePosition);
		}
	}
	
	void OnDestroy()
	{
		Messenger<bool>.RemoveListener(GameEvents.Game_WaitingForPlayer, ReadyForPlay);
		Messenger.RemoveListener(GameEvents.Game_Pause, PauseGame);
		Messenger.RemoveListener(GameEvents.Game_Resume, ResumeGame );
	}
	
	//Mouse and Touch Helpers
	//Before Move
	void OnDragStart( Vector2 position)
	{
		if (readyToFlick && !isPaused)
		{
			isDragging = true;
			dragStartPos = position;
		} 
	}
	
	//move
	void OnDrag( Vector2 position)
	{
		Ray newRay = Camera.main.ScreenPointToRay(position);
		RaycastHit hitInfo;
		
		if ( ground.collider.Raycast(newRay, out hitInfo, 100.0f))		
		{
			isFlicking = true;
			Vector3 hitPos = newRay.GetPoint(hitInfo.distance);
			sampleCount++;
			xTotal = xTotal + hitPos.x;
			lastHit = hitPos;
		}
	}
	
	// after move
	void OnDragEnd( Vector2 position)
	{	
		isDragging = false;
		
		// Only upward screen movement counts. For example, with flickMinDistance 0.1 on an
		// 800-pixel screen, the release must be more than 80 pixels above the start.
		if( readyToFlick && !isPaused && (position.y - dragStartPos.y) > (Screen.height*flickMinDistance) ) 
		{
			flick(position);
		}
		sampleCount = 0;
		xTotal = 0;
		isFlicking = false;
	}
	
	//check hit
	private bool checkForHit(Vector2 position)
	{
		ray = Camera.main.ScreenPointToRay(position);
		if (collider.Raycast (ray, out hit, 100.0f))
		{
			if( hit.transform == transform)
			{
				return true;
			}
		}
		return false;
	}
	
	//help methods
	void beginFlick( Vector2 position )
	{
			
	}
	
	void flick( Vector2 position)
	{
		//move based on flick movement
		Rigidbody ballBody = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
		//Allow balls to spin fast, needs to be set before launch (http://unity3d.com/support/documentation/ScriptReference/Rigidbody-maxAngularVelocity.html)
		ballBody.SetMaxAngularVelocity(1000);
		float flickPowerDelta = (position.y - dragStartPos.y);
		float cap =  (Screen.height*flickMaxDistance);
		float multi = 1.0f;


		// Below the cap, power scales linearly; at or above it, multi stays 1. For example, a cap
		// of 400 pixels and a move of 200 pixels give 0.5, which with the default range yields a
		// force of 6500.
		if (cap > flickPowerDelta)
		{
			multi = flickPowerDelta/cap;
		}
		if (fixFlickPower)
		{
			multi = 1.0f;
		}
		
		if (directionalFlick)
		{
			//average direction
			float lastx;
			if (xTotal == 0)
			{
				lastx = lastHit.x;
				Debug.LogError("No Total");
			}
			else
			{
				// Direction x is the mean x of all ground samples taken during the drag.
				lastx = xTotal/sampleCount;	
			}
			
			//only AimAssist of required
			float z = 0;
			if (aimPoint != null ) { 
				// If aimPoint lies beyond the last hit, z is set halfway between them: last hit 2
				// and aim 10 give 6.
				if (lastHit.z < aimPoint.transform.position.z)
				{
					//mid point between aim and lait hit.
					z = (aimPoint.transform.position.z - lastHit.z)/2 + lastHit.z;
				}
				else
				{
					z=lastHit.z;
				}
			}
			else
			{
				z = lastHit.z;
			}
			
			Vector3 newDirection = new Vector3(lastx, transform.position.y, z);
			if (marker2 != null )
			{
				marker2.transform.position = lastHit;
			}
			if (marker != null )
			{
				marker.transform.position = newDirection;
			}
			// Turning toward the target makes the ball's forward axis the launch direction used by
			// AddForce below.
			transform.LookAt(newDirection);

		}

        ballBody.isKinematic = false;
		float ballWieghtAmount = (launchForceMax - launchForceMin) * multi + launchForceMin;
        
        ballBody.AddForce(ballBody.transform.forward * ballWieghtAmount);
		if (doSpin) 
		{
			ballBody.AddTorque(Vector3.right * spinPower);
		}
		Messenger.Broadcast(GameEvents.Ball_Rolled);
		// Clearing this flag blocks further flicks until ReadyForPlay(true) arrives again.
		readyToFlick = false;
		cancelFlick();
	}
	
	void cancelFlick()
	{
	}
	
	//Game helper;
	public void ReadyForPlay( bool readyForPlay )
	{
		readyToFlick = readyForPlay;		
	}
	
	void PauseGame()
	{
		isPaused = true;
	}
	
	void ResumeGame()
	{
		isPaused = false;
	}
}
