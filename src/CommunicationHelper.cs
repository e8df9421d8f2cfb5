/*
 * Handles contact, support and web-page requests raised through Messenger by calling static
 * methods on Android Java classes. Awake registers one handler per event and OnDestroy removes the
 * same handlers. The email handlers build a subject and body from the product name, the app
 * version and, for support, device information fetched from Java, then pass them to SendEmail. The
 * page handlers pass a URL to VisitWeb. Every Java call reaches the current activity through
 * UnityPlayer, so it only works in an Android player.
 */
using System;
using UnityEngine;

public class CommunicationHelper : MonoBehaviour
{
    public string SupportEmail ="support@mobilegames.example";
    public string ContactUsEmail = "contact@mobilegames.example";
    public string CompanyPage = "http://m.mobilegames.example";

    public string AndroidUpgradePage = "http://market.android.com/details?id=com.dordetra.letsbowldeluxe&referrer=utm_source%3Dlite%26utm_medium%3Dphone%26utm_campaign%3Dupgrade";
    public string iOSUpgradePage = "http://itunes.apple.com/us/app/infinity-blade/id387428400?mt=8";

    void Awake()
    {
        // Awake runs before any Start, so events broadcast from other objects' Start methods
        // already reach these handlers.
        Messenger.AddListener(GameEvents.Communication_SupportEmail,        SendSupportEmail);
        Messenger.AddListener(GameEvents.Communication_ContactEmail,        SendContactEmail);
        Messenger.AddListener(GameEvents.Communication_ShowCompanyPage,     ShowCompanyPage);
        Messenger.AddListener(GameEvents.Communication_ShowUpgradePage,     ShowUpgradePage);

        Messenger<string>.AddListener(GameEvents.Communication_ShowWebPage, VisitWeb);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        Messenger.RemoveListener(GameEvents.Communication_SupportEmail, SendSupportEmail);
        Messenger.RemoveListener(GameEvents.Communication_ContactEmail, SendContactEmail);
        Messenger.RemoveListener(GameEvents.Communication_ShowCompanyPage, ShowCompanyPage);
        Messenger.RemoveListener(GameEvents.Communication_ShowUpgradePage, ShowUpgradePage);

        Messenger<string>.RemoveListener(GameEvents.Communication_ShowWebPage, VisitWeb);
    }

    private void ShowCompanyPage()
    {
        VisitWeb(CompanyPage);
    }

    /// <summary>
    /// The Android upgrade page is always the one opened.
    /// </summary>
    private void ShowUpgradePage()
    {
        VisitWeb(this.AndroidUpgradePage);
    }

    private void SendContactEmail()
    {
        string subject = "Contact ValnoVo Studios ";
        // The body begins with a block of empty lines, and the product and version line sits below
        // them.
        string body = String.Format("\n\n\n\n\n\n\n\n\n\n\n{0} Version: {1}", GetProductName(), GetVersion());

        SendEmail(ContactUsEmail, subject, body);
    }

    private void SendSupportEmail()
    {
        string subject = String.Format("Support for {0}  V {1}",GetProductName(), GetVersion());
        // The troubleshooting text from GetSupportInfo is appended after this marker line.
        string body = "\n\n\n\n\n\n\n\n---The following information is to help with troubleshooting---\n";
        var supportInfo = GetSupportInfo();
        SendEmail(SupportEmail, subject, body + supportInfo);
    }
    
    /// <summary>
    /// Native Call to Java method that creates an implicit email intent
    /// </summary>
    /// <param name="toEmail">Destination Email as a string</param>
    /// <param name="subject">Email Subject as a string</param>
    /// <param name="body">Email Body as a string</param>
    void SendEmail(string toEmail, string subject, string body)
    {
        // Each Java handle sits in a using block so its reference is released when the call
        // returns; the activity goes in as the first argument of the static call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject DALTETECEmailObj = new AndroidJavaClass("com.dordetra.unity.ad.SBSEMail"))
                {
                    DALTETECEmailObj.CallStatic("SendEmail", jo, toEmail, subject, body);
                }
            }
        }
    }

    void VisitWeb(string url)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject DALTETECWebObj = new AndroidJavaClass("com.dordetra.unity.ad.DALTETECWeb"))
                {
                    DALTETECWebObj.CallStatic("ShowWebPage", jo, url);
                }
            }
        }
    }

    string GetVersion()
    {   
        string version = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject DALTETECAppInfoObj = new AndroidJavaClass("com.dordetra.unity.ad.DALTETECAppInfo"))
                {
                    // The Java version string gets an " (Android)" suffix; e.g. a returned 1.2
                    // becomes "1.2 (Android)".
                    version = String.Format("{0} (Android)",DALTETECAppInfoObj.CallStatic<string>("GetVersion", jo));
                }
            }
        }

        return version;
    }

    string GetSupportInfo()
    {
        string supportInfo;
        
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject DALTETECAppInfoObj = new AndroidJavaClass("com.dordetra.unity.ad.DALTETECAppInfo"))
                {
                    supportInfo = DALTETECAppInfoObj.CallStatic<string>("GetSupportInfo", jo);
                }
            }
        }
        
        return supportInfo;
    }

    string GetProductName()
    {
        string product;

        // Only the Deluxe build has its own name; Lite and any other value fall to the default.
        switch (BuildSettings.Version)
        {
            case ProductVersion.Deluxe:
                product = "Let's Bowl Deluxe";
                break;

            default:
                product = "Let's Bowl";
                break;
        }

        return product;
    }
}
