// Stand-in for the Mobclix Android ad plugin: keeps the banner it was asked to show instead of
// showing an ad.
using System;

/// <summary>Ad kinds; the game only uses BANNER.</summary>
public enum MobclixAndroidAd { BANNER }

public static class MobclixAndroid
{
    /// <summary>A banner on screen: its kind and where it was placed.</summary>
    public class BannerInfo
    {
        public MobclixAndroidAd Type;
        public float X;
        public float Y;
    }

    /// <summary>Density getScreenDensity answers for the stand-in device.</summary>
    public static float ScreenDensity = 1.5f;

    /// <summary>The banner showing, or null when none.</summary>
    public static BannerInfo Banner { get; private set; }

    /// <summary>Shows a banner at (x, y), replacing any banner showing.</summary>
    public static void createBanner(MobclixAndroidAd type, float x, float y)
    {
        BannerInfo banner = new BannerInfo();
        banner.Type = type;
        banner.X = x;
        banner.Y = y;
        Banner = banner;
    }

    public static void destroyBanner()
    {
        Banner = null;
    }

    public static float getScreenDensity()
    {
        return ScreenDensity;
    }

    /// <summary>Removes the banner and restores the default density.</summary>
    public static void Reset()
    {
        Banner = null;
        ScreenDensity = 1.5f;
    }
}
