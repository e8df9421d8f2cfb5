/*
 * Lets the player aim by pressing on this object's own collider. While a touch or mouse press is
 * held, a ray from the main camera through the pointer is tested against that collider. A hit
 * stores its point in hitPostion and, if a marker is assigned, moves the marker there and sets
 * aimed. Each new press clears aimed and resets hitPostion to the object's position, so these
 * public fields reflect only the latest press.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class BallAim : MonoBehaviour {
	
	private bool isDragging;
	private bool didHit;
	private RaycastHit hit;
	private Ray ray;
	public Vector3 hitPostion;
	public GameObject marker;
	public bool aimed;
	
	// Use this for initialization
	void Start () {	
		hitPostion = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//touch controls
		if (Input.touchCount == 1)
		{
			Touch touch =  Input.touches[0];
			if (!isDragging && touch.phase == TouchPhase.Began )
			{
				OnDragStart(touch.position);	
			}
		
			if ( isDragging && touch.phase == TouchPhase.Moved && checkForHit(touch.position))
			{
				 OnDrag(touch.position);
			}
			else if ((isDragging && touch.phase == TouchPhase.Ended) || (isDragging && touch.phase == TouchPhase.Canceled))
			{	
				OnDragEnd(touch.position);	
			}
		}
		
		//Mouse Controls
		if( Input.GetMouseButton(0) )
		{ 
			if (!isDragging)
			{
				OnDragStart(Input.mousePosition);	
			}
		}
		else if (isDragging)
		{
			OnDragEnd(Input.mousePosition);	
		}
		
		// For the mouse, the ray is tested only until the first hit of a press, because didHit
		// stays true until OnDragEnd clears it. Touches are tested on every Moved phase.
		if ( isDragging && !didHit && checkForHit(Input.mousePosition))
		{
			OnDrag(Input.mousePosition);
		}
	}
	
	void OnDragStart( Vector2 position)
	{
		isDragging = true;
		didHit = false;
		aimed = false;
		hitPostion = transform.position;
	}
	
	void OnDragEnd( Vector2 position)
	{
		isDragging = false;
		didHit = false;
	}
	
	void OnDrag( Vector2 position)
	{

	}
	
	private bool checkForHit(Vector2 position)
	{
		ray = Camera.main.ScreenPointToRay(position);
		// The cast reaches at most 100 units.
		if (collider.Raycast (ray, out hit, 100.0f))
		{
			if( hit.transform == transform)
			{
				didHit = true;
				hitPostion = ray.GetPoint(hit.distance);
				if (marker != null)
				{
					// The marker is held at height 1 and takes only x and z from the hit point.
					marker.transform.position = new Vector3(hitPostion.x, 1, hitPostion.z);
					aimed = true;
				}
				Debug.Log("Hit Dat");
				return true;
			}
		}
		return false;
	}
}
