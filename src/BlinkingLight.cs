using UnityEngine;
using System.Collections;

public class BlinkingLight : MonoBehaviour {

	
	public float timer = 1f;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(BlinkLights(timer));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Runs until the object is disabled, toggling the light every time seconds, so one full on-off
	/// cycle takes twice the timer.
	/// </summary>
	IEnumerator BlinkLights(float time)
	{
		while (true)
		{
			light.enabled = !light.enabled;
			yield return new WaitForSeconds(time);
			
		}
	}
}
