/*
 * Creates the objects a scene needs at startup, but only when no object with the same name already
 * exists: persistThis, of, and, in Lite builds, Mobclix. Each clone is renamed to its template's
 * name, dropping the "(Clone)" suffix that Instantiate adds, so GameObject.Find detects it when
 * this runs again in a later scene.
 */
using UnityEngine;

public class BootStrapper : MonoBehaviour {
	
	public GameObject persistThis;
	public GameObject of;
	public GameObject Mobclix;
	public GameObject MobclixAndroid;
	// Use this for initialization
	void Start () {
		if (GameObject.Find(persistThis.name) == null) {
            GameObject temp = Instantiate(persistThis) as GameObject;
            temp.name = persistThis.name;
            iPhoneKeyboard.autorotateToPortrait = false;
            iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
            iPhoneKeyboard.autorotateToLandscapeLeft = false;
            iPhoneKeyboard.autorotateToLandscapeRight = false;
        }
		if (GameObject.Find(of.name) == null) {
			GameObject temp = Instantiate(of) as GameObject;
            temp.name = of.name;
            DontDestroyOnLoad(temp);
		}
		if (BuildSettings.Version == ProductVersion.Lite) {
			if (GameObject.Find(Mobclix.name) == null) {
				GameObject temp = Instantiate(Mobclix) as GameObject;
	            temp.name = Mobclix.name;
	            DontDestroyOnLoad(temp);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
