/// <summary>
/// Leaderboard identifiers as strings and achievement identifiers as ints. EventDirector passes the
/// strike and turkey ids to PrefsManager and broadcasts them with OF_SubmitAchievement.
/// </summary>
public static class OFSettings {

	public static string OF_Leaberboard_HighScore = "717927";
	public static string OF_Leaberboard_RunningTotalScore = "719357";
	public static string OF_Leaberboard_TopiPhone = "719367";
	public static string OF_Leaberboard_TopAndroid = "719377";
    public static string OF_Leaberboard_TotalGames  = "723397";
	
    public static int OF_Achievement_Strike = 933492;
	public static int OF_Achievement_7_10_Split = 933502;
	public static int OF_Achievement_Turkey = 933512;
	public static int OF_Achievement_200 = 933522;
	public static int OF_Achievement_Perfection = 933532;
	
}
