using UnityEngine;

public class GutterBall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Broadcasts on every ball contact, so one roll can raise several gutter events.
	/// </summary>
	void OnCollisionEnter( Collision collision )
	{		
		if (collision.gameObject.tag == "Ball")
		{
			Messenger.Broadcast(GameEvents.Ball_GutterBall);
			Debug.Log("Gutter Ball!");
		}
	}	
	
}
