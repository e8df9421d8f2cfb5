/*
 * Builds the ten-pin rack and resets pins and ball for each frame or roll. A new game creates the
 * pins from pinTemplate in a triangle anchored at pin1Marker. A new frame re-places every pin and
 * the ball, and a new roll re-places only the ball. Both then broadcast Lane_Ready, which
 * GameManager takes as the signal to wait for the player.
 */
using UnityEngine;

public class LaneManager : MonoBehaviour {
	
	public Transform pin1Marker;
	public Transform ballStartMarker;
	public GameObject ball;
	public GameObject pinTemplate;
	private GameObject[] pins;
	/// <summary>
	/// Set once the rack is built, so later Game_NewGame events reuse the same pins instead of
	/// creating another set.
	/// </summary>
	private bool pinsCreated;

    public float pinDistance = .8f;

	void Awake() {
		Messenger.AddListener(GameEvents.Game_NewFrame, NewFrame);
        Messenger.AddListener(GameEvents.Game_NewGame, InitPins);
		Messenger.AddListener(GameEvents.Game_NewRoll, NewRoll);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void CreateBall() {
		
	}
	
	void PlaceBall() {
		
		BowlingBall b = ball.GetComponent<BowlingBall>();
		if( b != null) {
			b.PlaceBall();
		}
		
	 	// Broadcast even when the ball has no BowlingBall component, passing the ball object to
	 	// listeners.
	 	Messenger<GameObject>.Broadcast(GameEvents.Ball_Respawned, ball);
	}

	void InitPins() {
		if( !pinsCreated) { 
		    if(pins == null) {
				pins = new GameObject[10];
			}
			// Rows are spaced by the height of an equilateral triangle, since 0.866 is about sin
			// 60°. With the default 0.8 spacing, each row sits about 0.69 further along z, and
			// neighbouring pins in a row are 0.8 apart in x.
			float deltaZ = .866f * pinDistance;
			
			// Pin numbers are array index plus one: pin 1 in the front row, then pins 2–3, 4–6 and
			// 7–10, each row ordered by increasing x.
			pins[0] = CreatePin(1,new Vector3(pin1Marker.position.x, pin1Marker.position.y, pin1Marker.position.z));
			
			pins[1] = CreatePin(2,new Vector3(pin1Marker.position.x - pinDistance*.5f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ));
			
			pins[2] = CreatePin(3,new Vector3(pin1Marker.position.x + pinDistance*.5f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ));
			
			pins[3] = CreatePin(4,new Vector3(pin1Marker.position.x - pinDistance * 1.0f  , pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ*2f));
			
			pins[4] = CreatePin(5, new Vector3(pin1Marker.position.x, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ *2f));
			
			pins[5] = CreatePin(6, new Vector3(pin1Marker.position.x + pinDistance * 1.0f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ *2f));
			
			pins[6] = CreatePin( 7, new Vector3(pin1Marker.position.x - pinDistance * 1.5f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ *3f));
			
			pins[7] = CreatePin(8, new Vector3(pin1Marker.position.x - pinDistance * .5f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ *3f));
			
			pins[8] = CreatePin(9, new Vector3(pin1Marker.position.x + pinDistance * .5f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ *3f));
			
			pins[9] = CreatePin( 10, new Vector3(pin1Marker.position.x + pinDistance * 1.50f, pin1Marker.position.y, 
						pin1Marker.position.z + deltaZ *3f));
						
			pinsCreated = true;
		}
	}
	
	void PlacePins() {
		if(pins != null) {
			// Null entries are skipped, and a null array does nothing, so calling this before
			// InitPins has no effect.
			foreach(GameObject pin in pins) {
				if(pin != null) {
					Pin p = pin.GetComponent<Pin>();
					p.PlacePin();
				}
			}
		}
	}
	
	GameObject CreatePin(int pinNumber, Vector3 position) {
		GameObject pin;
		// Each pin takes the template's rotation, so pins differ only in position and number.
		pin = Instantiate(pinTemplate, position, pinTemplate.transform.rotation) as GameObject;
		Pin p = pin.GetComponent<Pin>();
		if(p != null) {
			p.pinNumber = pinNumber;
		}
		
		return pin;
	}
	
	void OnDestroy() {
        Messenger.RemoveListener(GameEvents.Game_NewFrame, NewFrame);
		Messenger.RemoveListener(GameEvents.Game_NewRoll, NewRoll);
        Messenger.RemoveListener(GameEvents.Game_NewGame, InitPins);
    }
	
	public void NewFrame() {
		PlacePins();
		PlaceBall();
		
		Messenger.Broadcast(GameEvents.Lane_Ready);
	}
	public void NewRoll() {
		PlaceBall();
		
		Messenger.Broadcast(GameEvents.Lane_Ready);
	}
	
}
