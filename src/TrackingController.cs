/*
 * Keeps one tracking object alive across scenes and records the app start. Instance finds an
 * existing component or adds one to a new GameObject. Awake marks it to survive scene loads, and
 * Start records a lead and an /AppStart page view.
 */
using UnityEngine;

public class TrackingController : MonoBehaviour {
    private GATrackerFacade tracker;
	
	private static TrackingController _instance;
	
	public static TrackingController Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(TrackingController)) as TrackingController;
				if (!_instance)
				{
					var container = new GameObject("TrackingController_Container");
					
					_instance = container.AddComponent(typeof(TrackingController)) as TrackingController;
				}
            }

            return _instance;
		}
	}
	
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
        tracker = new GATrackerFacade();
        tracker.Record("lead");
		tracker.GAPageView("/AppStart");
	}

	void Update () { }
}
