using UnityEngine;

[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(Collider))]

public class CollisionManager : MonoBehaviour {

	public float impactThreshold = 0.2f;
	public float currentDamage = 0;
	public float isDamagedThreshold = 6;
	public float destroyedThreshold = 10;
	private float lastDamageSnapShot;
	public Material unDamagedMaterial;
	public Material  damagedMaterial ;
	public bool isDamaged;
	public GameObject explosion;
	public bool debug;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isDamaged)
		{
			HandleScore();
		}
		if (!isDamaged && currentDamage >= isDamagedThreshold)
		{
			DoDamage();			
		}
		else if (currentDamage >= destroyedThreshold)
		{
			DoDestroy();
		}
	}

	void OnCollisionEnter( Collision collision )
	{		
		#if UNITY_EDITOR
		if (debug)
		{
			Debug.Log(string.Format("Collision:{0} hit {1} with impactForceSum {2}",name, collision.gameObject.name, collision.impactForceSum.magnitude));
		}
		#endif
		if ( collision.impactForceSum.magnitude > impactThreshold)
		{
			currentDamage = currentDamage + collision.impactForceSum.magnitude;
		}
	}
	
	void DoDamage() 
	{
		renderer.material = damagedMaterial;
		isDamaged = true;
	}
	
	void DoDestroy()
	{
		if (explosion != null)
		{
			explosion = Instantiate(explosion, gameObject.transform.position, Quaternion.identity) as GameObject;
		}
		Destroy(gameObject);
	}

	void HandleScore()
	{
		float amount = currentDamage - lastDamageSnapShot;
		if (amount > 0)
		{
			lastDamageSnapShot = currentDamage;
			Messenger<int>.Broadcast(GameEvents.Score_DidScore, (int)amount);
			lastDamageSnapShot = currentDamage;
		}
	}
}
