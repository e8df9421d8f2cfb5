/*
 * Shows and hides an Android banner ad in response to Messenger events. ShowAd creates the banner
 * and sets bannerShown, and HideAd destroys it and clears the flag. A pause destroys a shown
 * banner but keeps the flag set, so the resume branch recreates it.
 */
using UnityEngine;

public class MobclixHelper : MonoBehaviour {
	
	public bool autorotateAds = true;
	public float refreshRate = 30;
    public bool isLandscape = false;

    bool bannerShown = false;
    bool bannerCreated = false;

    void Awake()
    {
        Messenger.AddListener(GameEvents.AD_HideAd, HideAd);
        Messenger.AddListener(GameEvents.AD_ShowAd, ShowAd);
    }

	void Start () {
	
	}

	//App Pause and Resume
	void OnApplicationPause(bool pause)
	{
		Debug.Log("OnApplicationPause");
		
		if (pause)
		{
            if (bannerShown)
            {
                MobclixAndroid.destroyBanner();
            }
		}
		else if (bannerShown)
		{
            CreateBanner();
		}
	}
	
	/*  ********** ANDROID OPERATIONS  *************** */
	
	bool isTablet()
	{
        return false;
	}
	
	void CreateBanner()
	{
        MobclixAndroidAd mcType = MobclixAndroidAd.BANNER;
        
        float density = MobclixAndroid.getScreenDensity();
        float yOffset = 0;
        // Screen.width / 2 is integer division. E.g. width 480 and density 1.5 give 240 - 240 = 0,
        // which centres a banner 320 × density wide.
        float xOffset = Screen.width /2 - 160f * density;
        
        MobclixAndroid.createBanner(mcType, xOffset, yOffset);
	}
	
	void ShowAd()
	{
        Debug.Log("ShowAd");
        CreateBanner();	
        bannerShown = true;
	}
	
	void HideAd()
	{
		Debug.Log("HideAd");
        MobclixAndroid.destroyBanner();
        bannerShown = false;
	}
}
