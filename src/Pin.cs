using UnityEngine;

/* 
Pin:
	determine weather or not a pin has been knocked over
	determine weather or not a pin has be hit with a ball (and do score)

	Listens to: 	
		Game_NewRoll  (clears pin 'if needed'

	Transmits:  
		GameEvents.Pin_Fell (if knocked over)


 */
 
 
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]

public class Pin : MonoBehaviour {
	
	public int pinNumber;
	public bool knockedOver; 
	public bool beenHit; 
	//values to determine if pin was hit
	public float xEuler,zEuler,yEuler;
	
	Quaternion origRotation;
	Vector3 origPosition;
	
	
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener(GameEvents.Game_NewRoll, NewRoll );
	}
	
	void Awake()
	{
		rigidbody.Sleep();
		origRotation = transform.localRotation;
		origPosition = transform.position;
	}
 
	void OnDestroy()
	{
		Messenger.RemoveListener(GameEvents.Game_NewRoll, NewRoll );
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Tilt is checked only after a collision, so a pin settling at spawn is not counted.
		if (beenHit && !knockedOver && CheckForKnockOver())
		{
			KnockedOver();	
		}
	}

	// Listener - hide if needed
	void NewRoll()
	{

		if (knockedOver)
		{
			HidePin();
		}
	}

	// trigger an event so the ScoreManager can update 'score'
	void KnockedOver()
	{
		// Setting the flag first makes the broadcast happen once per pin until PlacePin.
		knockedOver = true; // will stop this from being a really long event
		Messenger<int>.Broadcast(GameEvents.Pin_Fell, pinNumber);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Any contact, even with the lane, marks the pin as hit.
		beenHit = true;	
		
		//Pin awas off the side 
		if (collision.gameObject.tag == "FallOut")
		{			
			if (!knockedOver)
			{
				KnockedOver();
			}
			HidePin();
		}
	}
	
	/// <summary>
	/// A pin counts as down once it tilts more than 30 degrees about x or z from its starting
	/// angle; spin about y is ignored.
	/// </summary>
	bool CheckForKnockOver()
	{
		float xDiff = Mathf.Abs(Mathf.DeltaAngle(origRotation.eulerAngles.x,transform.localEulerAngles.x));
		float zDiff = Mathf.Abs(Mathf.DeltaAngle(origRotation.eulerAngles.z,transform.localEulerAngles.z));
		
		return xDiff > 30 || zDiff > 30;
	}
	
	public void HidePin() 
	{		
		//stop it's inertia
		if (!rigidbody.isKinematic && !rigidbody.IsSleeping())
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
		
		//move away and deactivate physics
		transform.position = new Vector3( origPosition.x, -10, origPosition.z);
		transform.rotation = origRotation;
		rigidbody.isKinematic = true;
		rigidbody.Sleep();
		
	}
	
	public void PlacePin()
	{
		knockedOver = false;
		beenHit = false;
		
		transform.position = origPosition;
		transform.rotation = origRotation;
		rigidbody.isKinematic = false;
		rigidbody.Sleep();
		
	}
	
}
