using UnityEngine;

public class TriggerScript : MonoBehaviour 
{
	//The tag of which the trigger collider should react
	public string Tag;
	//The name of the event to trigger
	public string EventName;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// A null Tag or EventName disables the trigger; an empty string is not rejected.
		if (Tag!=null && EventName!=null && other.gameObject.tag == Tag)
		{
			Messenger.Broadcast(EventName);
		}
	}
	
}
