/// <summary>
/// The build: Lite shows ads and limits the unlocks, Deluxe does not.
/// </summary>
public enum ProductVersion { Lite, Deluxe }
