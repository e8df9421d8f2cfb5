using UnityEngine;

/* 
Bowling Ball:

Exposes a method that is responsible for 'hiding' the ball from view when not in play

Handles Gutter Balls

Broadcasts Ball_FallOut so the Level objects (PinManager, ) can respawn them self.

*/
  
public class BowlingBall : MonoBehaviour
{
	bool hitFirstPin;
	bool didGutter;	
	public bool boom;
	
    Quaternion origRotation;
    Vector3 origPosition;
    Material origballMaterial;
	MeshRenderer ballRenderer;
	public Material[] ballMaterials;
	public int[] ballMaterialMap;
	public int debugSetSkin = -1;
	int ballTypeCount;
	public bool rotateSkins;

    private void Start()
    {
		Log.Message("BowlingBall::Start");
		hitFirstPin = false;
		ballRenderer = gameObject.GetComponent<MeshRenderer>();
		origballMaterial = ballRenderer.material;
		Messenger.AddListener(GameEvents.Ball_ResetSkin, SetDefaultSkin);		
		Messenger<int>.AddListener(GameEvents.Ball_ChangeSkin, ChangeSkin);
		
	}

    /// <summary>
    /// The start pose is captured in Awake, before anything can move the ball, so HideBall and
    /// PlaceBall always return to the spawn pose.
    /// </summary>
    private void Awake()
    {
        rigidbody.Sleep();
        origRotation = transform.localRotation;
        origPosition = transform.position;		
    }

    private void Update()
    { 
		//FOR DEBUG ONLY
		if (debugSetSkin != -1)
		{
			ChangeSkin(debugSetSkin);
			debugSetSkin = -1;
		}
    }

    private void OnDestroy()
    {
		Messenger.RemoveListener(GameEvents.Ball_ResetSkin, SetDefaultSkin);	
		Messenger<int>.RemoveListener(GameEvents.Ball_ChangeSkin, ChangeSkin);				
    }
	
    private void OnCollisionEnter(Collision collision)
    {
        //Ball falls out
        if (collision.gameObject.tag == "FallOut")
        {
			Messenger.Broadcast(GameEvents.Ball_FallOut);
			HideBall();
		}
		
		// Only the first pin contact per ball is broadcast; PlaceBall clears the flag for the next
		// ball.
		if (!hitFirstPin && collision.gameObject.tag == "Pin")
		{
			hitFirstPin = true;
			Messenger.Broadcast (GameEvents.Ball_HitFirstPin);

		}
		
		//check for gutter ball
		if (!hitFirstPin && !didGutter && collision.gameObject.tag == "Gutter")
		{	
			//make sure we only add score once per ball per frame
			didGutter = true;
			Messenger.Broadcast (GameEvents.Ball_GutterBall);
		}
		
		// With boom set, every pin contact triggers an explosion, not just the first.
		if (boom && collision.gameObject.tag == "Pin") {
			Explode ();
		}
    }

	/// <summary>
	/// Pushes every rigidbody within 4 units outward with an upward modifier of 3.
	/// </summary>
	void Explode() {
		float explosionRadius = 4f;
		float explosionPower = 3000f;
		Vector3 explosionLocation = transform.position;
		Collider[] colliders = Physics.OverlapSphere (explosionLocation, explosionRadius);
		foreach (Collider touching in colliders) {
			if (touching.rigidbody) {
				touching.rigidbody.AddExplosionForce (explosionPower, explosionLocation, explosionRadius, 3.0f);
			} 
		}
	}
	
	/// <summary>
	/// The ball is parked 10 units below the ground at its spawn x and z, and made kinematic so
	/// physics stops moving it.
	/// </summary>
	public void HideBall() {
		//stop physics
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
	
	
	public void SetDefaultSkin()
	{
		ballRenderer.material = origballMaterial;
	}
	
	/// <summary>
	/// ballNumber must be a valid index into ballMaterialMap when the map is non-empty; the
	/// material is left unchanged if the mapped index is beyond ballMaterials.
	/// </summary>
	public void ChangeSkin( int ballNumber )
	{
		int mapNumber = 0;
		if (ballMaterialMap.Length > 0)
		{
			mapNumber = ballMaterialMap[ballNumber];
		}
		
		if (ballMaterials.Length > mapNumber)
		{
			ballRenderer.material = ballMaterials[mapNumber];		
		}
	}

	
	
	public void PlaceBall()
	{
		//rotate skins
		if (rotateSkins)
		{
			// Wraps back to the first skin after the last, so skins cycle 0, 1, 2, 0 for three
			// materials.
			if (ballTypeCount >= ballMaterials.Length)
			{
				ballTypeCount = 0;	
			}

			if (ballMaterials.Length > ballTypeCount)
			{
				ChangeSkin(ballTypeCount);
				ballTypeCount++;
			}
		}
		
		//make sure hit pin flag and is reset so we get validate
		hitFirstPin = false;
		//make sure the ball can do a gutter too
		didGutter = false;
		
		
		//move to orign and activate propper physics
		transform.position = origPosition;
		transform.rotation = origRotation;
		rigidbody.isKinematic = false;
		rigidbody.Sleep();
		
	}
}
