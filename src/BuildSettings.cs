/// <summary>
/// Build-wide product version; Lite turns on the ad objects and ad broadcasts.
/// </summary>
public static class BuildSettings {
	
    public static ProductVersion Version = ProductVersion.Lite;
}
