/*
 * Checks what PrefsManager keeps in each test's own prefs file: lock lists, high scores, the last
 * game and the sound flag. Some values are set by direct calls, others through the booted game,
 * LockManager's ball unlocks and the strike achievement. Game builds the frame arrays that these
 * tests and the menu's score test save.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What PrefsManager keeps between runs, LockManager's unlocks and OpenFeintHelper's
/// achievements, through the game's own callers.
/// </summary>
public class PrefsTests : GameTest
{
	/// <summary>A game of ten frames with these scores.</summary>
	internal static FrameScore[] Game(params int[] scores)
	{
		// Frame numbers run 1 to 10 from the index and only Roll1Score is set; the totals saved
		// below equal the plain sum of the given numbers.
		return scores.Select((score, i) => new FrameScore(i + 1) { Roll1Score = score }).ToArray();
	}

	[Fact]
	public void LockListsGrowWithTheFirstItemFreeAndUnlock()
	{
		// Growing never shrinks and keeps existing entries: 3 gives true, false, false with the
		// first free, 2 changes nothing, and after index 2 is unlocked a grow to 4 appends one
		// locked entry.
		PrefsManager.ExpandBallLockList(3);
		PrefsManager.ExpandBallLockList(2);
		Assert.Equal(new[] { true, false, false }, PrefsManager.GetBallLockList());
		PrefsManager.UnlockBall(2);
		PrefsManager.ExpandBallLockList(4);
		Assert.Equal(new[] { true, false, true, false }, PrefsManager.GetBallLockList());
		PrefsManager.UnlockAlley(1);
		// Boot builds the alley list from the stored alley locks, so the unlocked second alley's
		// item appears at index 1.
		Player.Boot();
		Assert.Equal(new[] { true, true, false }, PrefsManager.GetAlleyLockList());
		Assert.Equal("Alley2Item(Clone)", GameObject.Find("AlleyList").GetComponent<UIScrollList>().GetItem(1).name);
		// Extensions.ToString splits on the separator and parses each part to the given type.
		Assert.Equal(new[] { 1, 2, 3 }, Extensions.ToString<int>("1;2;3", ";"));
	}

	[Fact]
	public void EndOfGameUnlocksEachBallReachedOnceAndNoneBeyondTheLiteLimit()
	{
		Player.Boot();
		Player.StartAlley();
		var unlocked = new List<int>();
		Messenger<int>.AddListener(GameEvents.UI_BallUnlocked, unlocked.Add);
		// UnlockBalls returns the ball index a score newly unlocks, or -1: 100 unlocks 1, 500
		// unlocks 2, 500 again finds nothing new, and 1200 unlocks nothing though it is higher.
		Assert.Equal(1, LockManager.Instance.UnlockBalls(100));
		Assert.Equal(2, LockManager.Instance.UnlockBalls(500));
		Assert.Equal(-1, LockManager.Instance.UnlockBalls(500));
		Assert.Equal(-1, LockManager.Instance.UnlockBalls(1200));
		Assert.Equal(new[] { 1, 2 }, unlocked);
		// Eight balls in all with the first free, so only indexes 0 to 2 end up unlocked.
		Assert.Equal(new[] { true, true, true, false, false, false, false, false }, PrefsManager.GetBallLockList());
	}

	[Fact]
	public void HighScoresStayBestFirstAndTenAtMost()
	{
		int[] saved = { 90, 210, 45, 300, 120, 77, 150, 180, 60, 99, 250, 130 };
		foreach (int score in saved) PrefsManager.SaveScore(score);
		// Twelve scores in mixed order: the list keeps the best ten, highest first, so 45 and 60
		// drop out.
		Assert.Equal(saved.OrderByDescending(s => s).Take(10), PrefsManager.GetScoreList());
	}

	[Fact]
	public void TheLastGameIsKeptWithItsTotalFirst()
	{
		PrefsManager.SaveGame(Game(5, 5, 5, 5, 5, 5, 5, 5, 5, 5));
		PrefsManager.SaveGame(Game(20, 17, 9, 8, 7, 7, 9, 14, 19, 10));
		// The last-game list is the total 120 followed by the ten frame scores, while the first
		// game's total, 50, stays among the high scores.
		Assert.Equal(new[] { 120, 20, 17, 9, 8, 7, 7, 9, 14, 19, 10 }, PrefsManager.GetLastGameScoreList());
		Assert.Equal(new[] { 120, 50 }, PrefsManager.GetScoreList());
	}

	[Fact]
	public void AnAchievementIsSubmittedOnce()
	{
		Player.Boot();
		Player.StartAlley();
		Messenger.Broadcast(GameEvents.Pin_Strike);
		Messenger.Broadcast(GameEvents.Pin_Strike);
		// The second strike submits nothing new.
		Assert.Equal(new[] { OFSettings.OF_Achievement_Strike }, OpenFeint.UnlockedAchievements);
	}

	[Fact]
	public void SoundIsOnUntilSetThenStoredAndMuted()
	{
		Player.Boot();
		// Sound starts on; each Prefs_SetSound broadcast stores the flag and sets the listener
		// volume to 0 or 1.
		Assert.True(PrefsManager.GetSound());
		Messenger<bool>.Broadcast(GameEvents.Prefs_SetSound, false);
		Assert.False(PrefsManager.GetSound());
		Assert.Equal(0f, AudioListener.volume);
		Messenger<bool>.Broadcast(GameEvents.Prefs_SetSound, true);
		Assert.True(PrefsManager.GetSound());
		Assert.Equal(1f, AudioListener.volume);
	}
}
