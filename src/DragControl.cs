using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]

public class DragControl : MonoBehaviour {
	
	//This script allows the player to manipulate the position of the ball vai Drag
	//the ball will be limited to the Drag Area (collider)
	//all functions are disabled in Disabled Mode 
	
	public enum Axis {
		X,
		Y,
		Z
	};
	//freeze axis
	public bool freezeXAxis;
	public bool freezeYAxis = true;
	public bool freezeZAxis = true;

	public Collider dragArea;
	
	public float dragSmoothing;
	public GameObject ground;

	
	private RaycastHit hit;
	private Ray ray;
	private bool isDragging;
	private Vector2 dragStartPos;
	private Vector2 dragLastPos;
	private float horizontalOffSet;
	private float elevationOffSet;
	private bool isDragStart=true;
	private bool canDrag;
	private bool isPaused;
	
	// Use this for initialization
	void Awake () {
		Messenger<bool>.AddListener(GameEvents.Game_WaitingForPlayer, ReadyForPlay);
		Messenger.AddListener(GameEvents.Game_Pause, PauseGame);
		Messenger.AddListener(GameEvents.Game_Resume, ResumeGame );
	}
	
	// Update is called once per frame
	void Update () {
		
		//touch controls
		if (Input.touchCount == 1)
		{
			Touch touch =  Input.touches[0];
			// A drag only begins when the touch starts on the ball itself.
			if (!isDragging && touch.phase == TouchPhase.Began && checkForHit(touch.position) )
			{
				OnDragStart(touch.position);	
			}
		
			if ( isDragging && touch.phase == TouchPhase.Moved)
			{
				 OnDrag(touch.position);
			}
			else if ((isDragging && touch.phase == TouchPhase.Ended)|| (isDragging && touch.phase == TouchPhase.Canceled))
			{
				OnDragEnd(touch.position);			
			}
		}
		
		
		//Mouse Controls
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

		// Mouse drags move the ball only while the pointer stays over it.
		if (isDragging && checkForHit(Input.mousePosition))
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
		if (canDrag && !isPaused) 
		{
			isDragging = true;
			// The rigidbody is kinematic while dragging so physics does not fight the direct
			// position changes.
			rigidbody.isKinematic = true;
			isDragStart = true;
			dragLastPos = position;
		} 
	}
	
	//move
	void OnDrag( Vector2 position)
	{
		// Moves only when the sideways change is larger than the upward change since the last
		// sample, so an upward flick does not move the ball sideways.
		if (Mathf.Abs(dragLastPos.x-position.x) > (position.y-dragLastPos.y))
		{
			Ray newRay = Camera.main.ScreenPointToRay(position);
			RaycastHit hitInfo;
			
	
			if ( ground.collider.Raycast(Camera.main.ScreenPointToRay(position), out hitInfo, 100.0f))		
			{
				//get Position on ground plane that is hit by the drag
				Debug.DrawLine(newRay.origin, hitInfo.transform.position);
				Vector3 hitPos = newRay.GetPoint(hitInfo.distance);
				
				// The offset between ball and pointer is taken on the first move of a drag, so the
				// ball keeps its distance from the finger instead of jumping under it.
				if (isDragStart)
				{
					isDragStart = false;
					horizontalOffSet = transform.position.x - hitPos.x;
					elevationOffSet = transform.position.y - hitPos.y;
				}
				
				//this could be simplified
				Vector3 goPos;
				float x, y;
				float z2=0;
				// Frozen axes keep the current position; z takes the ground hit directly, with no
				// offset.
				if(freezeXAxis){x = transform.position.x;}else{x = hitPos.x + horizontalOffSet;}
				if(freezeYAxis){y = transform.position.y;}else{y = hitPos.y + elevationOffSet;}
				if(freezeZAxis){z2 = transform.position.z;}else{z2 = hitPos.z;}
				goPos = new Vector3(x, y, z2);

				// A move that would leave the drag area is dropped rather than clamped, so the
				// ball stops at the edge.
				if (inRepositionSpace(goPos) )
				{
					//move base on the desired hitPos
					if (dragSmoothing > 0)
					{
						// dragSmoothing is used as a Lerp fraction; 0.5 closes half the gap each
						// move, and values of 1 or more jump straight there.
						transform.position = Vector3.Lerp(transform.position, goPos, dragSmoothing);
					}
					else
					{
						transform.position = goPos;
					}
				}
				// Only updated after a ground hit, so misses compare against the last good
				// position.
				dragLastPos = position;
			}
		}
	}
	
	// after move
	void OnDragEnd( Vector2 position)
	{	
		isDragging = false;
		rigidbody.isKinematic = false;
		isDragStart = false;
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
	
	private bool inRepositionSpace(Vector3 position)
	{
		// With no drag area set, any position is allowed.
		if (dragArea != null)
		{
			return dragArea.bounds.Contains(position);
		}
		else
			return true;
	}
	
	//Game Helper - only move when the system says to
	void ReadyForPlay(bool readyForPlay)
	{
		canDrag = readyForPlay;
	}
	
	void OnMouseDown()
	{
		if (!isDragging && checkForHit(Input.mousePosition))
		{
			OnDragStart(Input.mousePosition);	
		}
	}
	
	void OnMouseUp()
	{
		if (isDragging)
		{
			checkForHit(Input.mousePosition);
			OnDragEnd(Input.mousePosition);
		}
	}
	
	
	void OnMouseDrag() {
		if (isDragging) {
			checkForHit(Input.mousePosition);
			OnDrag(Input.mousePosition);	
		}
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
