using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Everything the game keeps between runs, in PlayerPrefs; lists are stored comma-joined. As a
/// component on the persistent object it also applies and stores the sound setting.
/// </summary>
public class PrefsManager : MonoBehaviour {
	
	const string SoundKey = "Sound";
	const string TotalRunningPointsKey = "TotalRunningPoints";
	const string TotalGamesKey = "TotalGames";
	const string CurrentBallKey = "CurrentBall";
	const string CurrentAlleyKey = "CurrentAlley";
	const string BallLocksKey = "BallLocks";
	const string AlleyLocksKey = "AlleyLocks";
	const string HighScoresKey = "HighScores";
	const string LastGameKey = "LastGame";
	const string AchievementsKey = "Achievements";
	
	const int HighScoreCount = 10;
	
	void Awake() {
		Messenger<bool>.AddListener(GameEvents.Prefs_SetSound, SetSound);
		AudioListener.volume = GetSound() ? 1f : 0f;
	}
	
	void OnDestroy() {
		Messenger<bool>.RemoveListener(GameEvents.Prefs_SetSound, SetSound);
	}
	
	/// <summary>
	/// Stores the setting and mutes or unmutes at once.
	/// </summary>
	void SetSound(bool isSoundOn) {
		PlayerPrefs.SetInt(SoundKey, isSoundOn ? 1 : 0);
		AudioListener.volume = isSoundOn ? 1f : 0f;
	}
	
	/// <summary>
	/// On until set.
	/// </summary>
	public static bool GetSound() {
		return PlayerPrefs.GetInt(SoundKey, 1) == 1;
	}
	
	#region Totals
	public static int GetTotalRunningPoints() {
		return PlayerPrefs.GetInt(TotalRunningPointsKey, 0);
	}
	
	/// <summary>
	/// Returns the new total.
	/// </summary>
	public static int AddToTotalRunningPoints(int points) {
		int total = GetTotalRunningPoints() + points;
		PlayerPrefs.SetInt(TotalRunningPointsKey, total);
		return total;
	}
	
	/// <summary>
	/// Counts one more game played and returns the new count.
	/// </summary>
	public static int AddToTotalGames() {
		int games = PlayerPrefs.GetInt(TotalGamesKey, 0) + 1;
		PlayerPrefs.SetInt(TotalGamesKey, games);
		return games;
	}
	#endregion
	
	#region Current ball and alley
	public static int GetCurrentBall() {
		return PlayerPrefs.GetInt(CurrentBallKey, 0);
	}
	
	public static void SetCurrentBall(int ball) {
		PlayerPrefs.SetInt(CurrentBallKey, ball);
	}
	
	public static int GetCurrentAlley() {
		return PlayerPrefs.GetInt(CurrentAlleyKey, 0);
	}
	
	public static void SetCurrentAlley(int alley) {
		PlayerPrefs.SetInt(CurrentAlleyKey, alley);
	}
	#endregion
	
	#region Locks
	/// <summary>
	/// True = unlocked, by item index; empty until expanded.
	/// </summary>
	public static List<bool> GetBallLockList() {
		return GetList<bool>(BallLocksKey);
	}
	
	public static List<bool> GetAlleyLockList() {
		return GetList<bool>(AlleyLocksKey);
	}
	
	public static void ExpandBallLockList(int count) {
		ExpandLockList(BallLocksKey, count);
	}
	
	public static void ExpandAlleyLockList(int count) {
		ExpandLockList(AlleyLocksKey, count);
	}
	
	public static void UnlockBall(int index) {
		Unlock(BallLocksKey, index);
	}
	
	public static void UnlockAlley(int index) {
		Unlock(AlleyLocksKey, index);
	}
	
	/// <summary>
	/// Grows the stored list to count entries and never shrinks it; new entries are locked except
	/// the first item's, which is free.
	/// </summary>
	static void ExpandLockList(string key, int count) {
		List<bool> locks = GetList<bool>(key);
		if(locks.Count >= count){
			return;
		}
		while(locks.Count < count){
			locks.Add(locks.Count == 0);
		}
		SetList(key, locks);
	}
	
	static void Unlock(string key, int index) {
		ExpandLockList(key, index + 1);
		List<bool> locks = GetList<bool>(key);
		locks[index] = true;
		SetList(key, locks);
	}
	#endregion
	
	#region Scores
	/// <summary>
	/// The high scores, best first; empty when none.
	/// </summary>
	public static List<int> GetScoreList() {
		return GetList<int>(HighScoresKey);
	}
	
	/// <summary>
	/// The last game as [total, frame 1's score, ..., frame 10's]; empty when none.
	/// </summary>
	public static List<int> GetLastGameScoreList() {
		return GetList<int>(LastGameKey);
	}
	
	/// <summary>
	/// Puts a score into the high scores, best first, keeping ten.
	/// </summary>
	public static void SaveScore(int score) {
		List<int> scores = GetScoreList();
		scores.Add(score);
		scores.Sort((a, b) => b.CompareTo(a));
		if(scores.Count > HighScoreCount){
			scores.RemoveRange(HighScoreCount, scores.Count - HighScoreCount);
		}
		SetList(HighScoresKey, scores);
	}
	
	/// <summary>
	/// Keeps the game for GetLastGameScoreList and its total in the high scores.
	/// </summary>
	public static void SaveGame(FrameScore[] frames) {
		List<int> game = new List<int>();
		int total = 0;
		foreach(FrameScore frameScore in frames){
			game.Add(frameScore.Score);
			total += frameScore.Score;
		}
		game.Insert(0, total);
		SetList(LastGameKey, game);
		SaveScore(total);
	}
	#endregion
	
	/// <summary>
	/// Records the achievement and returns whether it was recorded already.
	/// </summary>
	public static bool SetAchievement(int achievementId) {
		List<int> achievements = GetList<int>(AchievementsKey);
		if(achievements.Contains(achievementId)){
			return true;
		}
		achievements.Add(achievementId);
		SetList(AchievementsKey, achievements);
		return false;
	}
	
	/// <summary>
	/// Reads a comma-joined list; empty when nothing is stored.
	/// </summary>
	static List<T> GetList<T>(string key) {
		string[] items = Extensions.ToString<string>(PlayerPrefs.GetString(key, string.Empty), ",");
		return items == null ? new List<T>() : Extensions.ConvertList<string, T>(items);
	}
	
	static void SetList<T>(string key, List<T> list) {
		PlayerPrefs.SetString(key, list.ToString(","));
	}
}
