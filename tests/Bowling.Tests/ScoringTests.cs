/*
 * Exercises ScoreManager without scenes: each test builds an engine holding only that component,
 * records the events it broadcasts, and feeds it Pin_Fell numbers followed by Roll_Complete. Rolls
 * picks which pins fall from the manager's own pinKDStatus, so the tests rely on the manager
 * clearing that array whenever it racks the pins again. Results are read from frameScores, frame,
 * roll, CurrentTotal and the order of the recorded events.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>ScoreManager alone, joined as the game joins it: new game, pins falling, rolls ending.</summary>
public class ScoringTests : GameTest
{
	/// <summary>
	/// Set by NewGame, which every test calls first.
	/// </summary>
	ScoreManager score;
	List<string> heard;

	void NewGame()
	{
		// Listeners are added before the Game_NewGame broadcast so the new game's own events are
		// recorded too.
		EngineHost.Build(() => new GameObject("ScoreManager").AddComponent<ScoreManager>());
		score = ScoreManager.Instance;
		heard = Record(GameEvents.Pin_Strike, GameEvents.Pin_Spare, GameEvents.Pin_Turkey, GameEvents.Game_NewRoll,
			GameEvents.Game_NewFrame, GameEvents.Game_EndGame, GameEvents.Score_Updated);
		Messenger.Broadcast(GameEvents.Game_NewGame);
	}

	/// <summary>Each roll knocks down that many of the pins standing, lowest numbers first.</summary>
	void Rolls(params int[] rolls)
	{
		foreach (int pins in rolls)
		{
			// Pins already down are skipped, so Rolls(7) after pins 1 to 3 fell takes pins 4 to
			// 10; asking for more pins than stand knocks down only those left.
			int left = pins;
			for (int n = 1; n <= 10 && left > 0; n++)
			{
				if (score.pinKDStatus[n - 1]) continue;
				Messenger<int>.Broadcast(GameEvents.Pin_Fell, n);
				left--;
			}
			Messenger.Broadcast(GameEvents.Roll_Complete);
		}
	}

	void Gutters(int balls)
	{
		// A new int array is all zeros, so each ball completes a roll with no pin fallen.
		Rolls(new int[balls]);
	}

	List<string> Heard(params string[] events)
	{
		// Keeps only the given events from the recording, in the order they were heard.
		return heard.Where(events.Contains).ToList();
	}

	[Fact]
	public void PerfectGameIs300WithATurkeyOnEveryThirdStrikeInARow()
	{
		NewGame();
		// Twelve strikes: ten frames plus the tenth frame's two bonus balls, each frame 10 plus
		// its next two balls, 30.
		Rolls(10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10);

		Assert.Equal(300, score.CurrentTotal());
		Assert.All(score.frameScores, f => Assert.Equal(30, f.Score));
		string s = GameEvents.Pin_Strike, t = GameEvents.Pin_Turkey;
		// The third strike of each run of three is heard as a turkey rather than a strike and the
		// run starts over, giving s, s, t four times.
		Assert.Equal(new[] { s, s, t, s, s, t, s, s, t, s, s, t }, Heard(s, t));
		Assert.Single(Heard(GameEvents.Game_EndGame));
		Assert.Equal(GameEvents.Game_EndGame, heard.Last());
	}

	[Fact]
	public void AllGuttersScoreNothingAndEndTheGameAfterTwentyBalls()
	{
		NewGame();
		Gutters(19);
		Assert.Empty(Heard(GameEvents.Game_EndGame));
		// After 19 balls the tenth frame waits on its second ball and the twentieth ends the game;
		// the ten NewFrame events are the one from the new game plus nine frame changes, and the
		// ten NewRoll events one per frame's second ball.
		Assert.Equal(10, score.frame);
		Assert.Equal(2, score.roll);

		Gutters(1);
		Assert.Equal(GameEvents.Game_EndGame, heard.Last());
		Assert.Equal(0, score.CurrentTotal());
		Assert.Equal(10, Heard(GameEvents.Game_NewFrame).Count);
		Assert.Equal(10, Heard(GameEvents.Game_NewRoll).Count);
	}

	[Fact]
	public void SpareTakesTheNextBallAndStrikeTheNextTwo()
	{
		NewGame();
		Rolls(7);
		Assert.Equal(GameEvents.Game_NewRoll, heard.Last());
		Assert.Equal(2, score.roll);

		// Frame 1's spare 7+3 takes the next ball, 10, for 20; frame 2's strike takes 4 and 2 for
		// 16 after using one ball of its own; frame 3 is 4+2=6; 20+16+6=42, and with frame 3 done
		// the manager sits on frame 4.
		Rolls(3, 10, 4, 2);
		FrameScore spare = score.frameScores[0], strike = score.frameScores[1];
		Assert.True(spare.IsSpare);
		Assert.Equal(new[] { 7, 3, 10, 20 }, new[] { spare.Roll1Score, spare.Roll2Score, spare.SpareScore, spare.Score });
		Assert.True(strike.IsStrike);
		Assert.Equal(new[] { 10, 4, 2, 16 }, new[] { strike.Roll1Score, strike.StrikeScore1, strike.StrikeScore2, strike.Score });
		Assert.Equal(1, strike.LastBallPlayed);
		Assert.Equal(42, score.CurrentTotal());
		Assert.Equal(new[] { GameEvents.Pin_Spare, GameEvents.Pin_Strike }, Heard(GameEvents.Pin_Spare, GameEvents.Pin_Strike));
		Assert.Equal(4, score.frame);
		Assert.Equal(GameEvents.Game_NewFrame, heard.Last());
	}

	[Fact]
	public void TenthFrameStrikeThenSpareRacksAgainAndTakesThreeBalls()
	{
		NewGame();
		Gutters(18);
		// A tenth-frame strike racks all ten pins again with a NewFrame event and moves to roll 2
		// instead of ending the game.
		Rolls(10);
		Assert.Equal(GameEvents.Game_NewFrame, heard.Last());
		Assert.Equal(2, score.roll);
		Assert.DoesNotContain(true, score.pinKDStatus);

		Rolls(3);
		Assert.Equal(GameEvents.Game_NewRoll, heard.Last());
		// With pins 1 to 3 down, 7 takes the rest, so the last two balls make a spare; the frame
		// scores 10+3+7=20 over three balls.
		Rolls(7);
		FrameScore tenth = score.frameScores[9];
		Assert.True(tenth.IsStrike);
		Assert.Equal(new[] { 10, 3, 7, 3, 20 },
			new[] { tenth.Roll1Score, tenth.StrikeScore1, tenth.StrikeScore2, tenth.LastBallPlayed, tenth.Score });
		Assert.Equal(GameEvents.Pin_Spare, Heard(GameEvents.Pin_Strike, GameEvents.Pin_Spare).Last());
		Assert.Equal(GameEvents.Game_EndGame, heard.Last());
		Assert.Equal(20, score.CurrentTotal());
	}

	[Fact]
	public void OpenTenthFrameEndsTheGameAfterItsSecondBall()
	{
		NewGame();
		Gutters(18);
		Rolls(4, 5);

		FrameScore tenth = score.frameScores[9];
		Assert.Equal(new[] { 4, 5, 2, 9 }, new[] { tenth.Roll1Score, tenth.Roll2Score, tenth.LastBallPlayed, tenth.Score });
		// An open tenth frame, 4+5=9, ends on its second ball: NewRoll after the first ball, then
		// Score_Updated and Game_EndGame.
		Assert.Equal(new[] { GameEvents.Game_NewRoll, GameEvents.Score_Updated, GameEvents.Game_EndGame }, heard.Skip(heard.Count - 3));
	}

	[Fact]
	public void PinReportedTwiceCountsOnce()
	{
		NewGame();
		// Pin 1 reported twice counts once, and Rolls(1) then takes pin 2, giving 2.
		Messenger<int>.Broadcast(GameEvents.Pin_Fell, 1);
		Messenger<int>.Broadcast(GameEvents.Pin_Fell, 1);
		Rolls(1);
		Assert.Equal(2, score.frameScores[0].Roll1Score);

		// Pin 1 is already down and pin 10 counts once, so with 7 more pins the second roll is 8,
		// which makes a spare with the 2.
		Messenger<int>.Broadcast(GameEvents.Pin_Fell, 1);
		Messenger<int>.Broadcast(GameEvents.Pin_Fell, 10);
		Messenger<int>.Broadcast(GameEvents.Pin_Fell, 10);
		Rolls(7);
		Assert.Equal(8, score.frameScores[0].Roll2Score);
		Assert.True(score.frameScores[0].IsSpare);
		Assert.Single(Heard(GameEvents.Pin_Spare));
	}

	[Fact]
	public void NewGameClearsTheBoard()
	{
		NewGame();
		FrameScore[] frames = score.frameScores;
		Rolls(3, 0, 10, 10);
		// The earlier events are cleared so only the new game's broadcasts are compared.
		heard.Clear();

		// A new game broadcasts Score_Updated then Game_NewFrame, reuses the same frame array with
		// every frame zeroed, and goes back to frame 1, roll 1.
		Messenger.Broadcast(GameEvents.Game_NewGame);
		Assert.Equal(new[] { GameEvents.Score_Updated, GameEvents.Game_NewFrame }, heard);
		Assert.Same(frames, score.frameScores);
		Assert.All(score.frameScores, f => Assert.Equal((0, 0, false), (f.Score, f.LastBallPlayed, f.IsStrike)));
		Assert.Equal(0, score.CurrentTotal());
		Assert.Equal((1, 1), (score.frame, score.roll));

		// The two strikes from before do not carry over, so the next strike is heard as a plain
		// strike, not a turkey.
		Rolls(10);
		Assert.Equal(GameEvents.Pin_Strike, Heard(GameEvents.Pin_Strike, GameEvents.Pin_Turkey).Single());
	}
}
