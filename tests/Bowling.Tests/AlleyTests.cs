/*
 * Tests that play the alley the way the host does: each test boots, starts the alley, then rolls,
 * flicks, steps frames or taps UI handlers through Player, and checks scene objects, recorded
 * events, score state and saved preferences. The helpers at the top wrap the common steps. Alley
 * boots and starts a game, Pops and Sounds roll and gather what Player reports, and PerfectGame
 * bowls a full game of strikes. Lists from Record collect events in the order they are raised, so
 * asserts can compare whole sequences after each action.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The alley's jobs (JOBS.md 1 to 14), played from the menu as the host plays them.</summary>
public class AlleyTests : GameTest
{
	/// <summary>
	/// Looked up by name on every read, so it gives whichever active object named Ball is in the
	/// scene at that moment, or null if there is none.
	/// </summary>
	static GameObject Ball
	{
		get { return GameObject.Find("Ball"); }
	}

	static void Alley()
	{
		Player.Boot();
		Player.StartAlley();
	}

	/// <summary>
	/// Compares the distance between the two points, so want (0, .5, 0) and got (0, .505, 0) pass,
	/// while an error of .01 or more in any direction fails.
	/// </summary>
	static void Near(Vector3 want, Vector3 got)
	{
		Assert.True((want - got).magnitude < 0.01f, "want " + want + ", got " + got);
	}

	/// <summary>
	/// Gathers Player.Pops after each roll in order. Pops(10, 10, 10, 7, 3) gives four entries: the
	/// 7 pops nothing and the 3 that completes the spare pops once.
	/// </summary>
	static List<string> Pops(params int[] rolls)
	{
		var pops = new List<string>();
		foreach (int pins in rolls)
		{
			Player.Roll(pins);
			pops.AddRange(Player.Pops);
		}
		return pops;
	}

	/// <summary>
	/// The asserts treat the result as the sounds of this one roll. Two calls of Sounds(5) in a row
	/// give a first-ball hit and then a spare hit.
	/// </summary>
	static string[] Sounds(int pins, bool gutter = false)
	{
		Player.Roll(pins, gutter);
		return Player.Sounds.ToArray();
	}

	/// <summary>
	/// Twelve strikes fill ten frames plus the tenth frame's two bonus balls, a 300 game.
	/// </summary>
	static void PerfectGame()
	{
		for (int i = 0; i < 12; i++) Player.Roll(10);
	}

	[Fact]
	public void NewGameRacksThePinsPlacesTheBallAndReadiesTheControls()
	{
		Player.Boot();
		// Recording starts after Boot, so only events raised by StartAlley and later are heard.
		// Ball_Rolled must stay unheard until the flick.
		List<string> heard = Record(GameEvents.Game_NewGame, GameEvents.Lane_Ready, GameEvents.Ball_Rolled);
		Player.StartAlley();

		Assert.Equal(new[] { GameEvents.Game_NewGame, GameEvents.Lane_Ready }, heard);
		Vector3 pin1 = GameObject.Find("Pin1Marker").transform.position;
		// x is in pin spacings and row counts rows back from pin 1. Both are scaled by .8, and
		// rows are also scaled by .866. Pin 5 (index 4) is expected at pin1 + (0, 0, 2 × .866 ×
		// .8) = pin1 + (0, 0, 1.3856).
		float[] x = { 0f, -.5f, .5f, -1f, 0f, 1f, -1.5f, -.5f, .5f, 1.5f };
		int[] row = { 0, 1, 1, 2, 2, 2, 3, 3, 3, 3 };
		List<Pin> pins = Player.Standing();
		Assert.Equal(Enumerable.Range(1, 10), pins.Select(p => p.pinNumber));
		for (int i = 0; i < 10; i++) Near(pin1 + new Vector3(x[i] * .8f, 0f, row[i] * .866f * .8f), pins[i].transform.position);
		Near(new Vector3(0f, .5f, 0f), Ball.transform.position);
		Assert.Equal((1, 1), (ScoreManager.Instance.frame, ScoreManager.Instance.roll));
		Assert.NotNull(MobclixAndroid.Banner);

		Player.Flick();
		Assert.Equal(GameEvents.Ball_Rolled, heard.Last());
	}

	[Fact]
	public void DraggingTheBallMovesItSidewaysInsideTheDragAreaAndAims()
	{
		Alley();
		BallAim aim = Ball.GetComponent<BallAim>();
		aim.marker = new GameObject("AimMarker");
		// The press starts on the ball's own screen point, so the first frame sets aim and later
		// moves drag the ball.
		Vector3 start = Camera.main.WorldToScreenPoint(Ball.transform.position);
		EngineHost.SetMouse(start, true);
		Player.Step();
		Assert.True(aim.aimed);
		Assert.Equal(1f, aim.marker.transform.position.y);

		// Four 8-pixel moves (32 px in all) must carry the ball past x .3 with y and z unchanged.
		// Dragging on to 160 px leaves x between 1.3 and 1.5, so the ball stops at the edge of the
		// drag area.
		for (int i = 1; i <= 4; i++)
		{
			EngineHost.SetMouse(start + new Vector3(8f * i, 0f, 0f), true);
			Player.Step();
		}
		Vector3 moved = Ball.transform.position;
		Assert.True(moved.x > .3f, "moved to " + moved);
		Assert.Equal((.5f, 0f), (moved.y, moved.z));
		for (int i = 5; i <= 20; i++)
		{
			EngineHost.SetMouse(start + new Vector3(8f * i, 0f, 0f), true);
			Player.Step();
		}
		Assert.InRange(Ball.transform.position.x, 1.3f, 1.5f);
	}

	[Fact]
	public void FlickLaunchesTheBallByTheDragTheCameraFollowsAndTheRollTimesOut()
	{
		Alley();
		List<string> heard = Record(GameEvents.Ball_Rolled, GameEvents.Roll_Complete);
		Player.Flick(120f);
		// A 120-pixel flick gives a forward force of 6500 and a 280-pixel one gives 15500, so the
		// extra 160 pixels add 9000.
		Near(new Vector3(0f, 0f, 6500f), Ball.rigidbody.force);
		Assert.Equal(new[] { GameEvents.Ball_Rolled }, heard);

		// With the ball moved to z 6, the camera is expected at z 1 after one frame.
		Ball.transform.position = new Vector3(0f, .5f, 6f);
		Player.Step();
		Assert.Equal(1f, Camera.main.transform.position.z, 3);
		// No Roll_Complete comes 101 frames after the move, but one has come by frame 131, so the
		// roll times out between those counts.
		Player.Step(100);
		Assert.Single(heard);
		Player.Step(30);
		Assert.Equal(new[] { GameEvents.Ball_Rolled, GameEvents.Roll_Complete }, heard);

		Player.Flick(280f);
		Near(new Vector3(0f, 0f, 6500f + 9000f), Ball.rigidbody.force);
	}

	[Fact]
	public void PinsReportOnceWhenTippedOverOrOffTheDeckAndTheHudShowsThem()
	{
		Alley();
		var fell = new List<int>();
		Messenger<int>.AddListener(GameEvents.Pin_Fell, fell.Add);
		List<Pin> pins = Player.Standing();
		// Pin 1 is hit by the ball and tilted 40°. Pin 2 is hit by pin 1 but tilted only 20°. Pin
		// 3 touches an object tagged FallOut, and pin 4 is left alone. Only pins 3 and 1 report,
		// in that order, each once in five frames.
		EngineHost.Collide(Ball, pins[0].gameObject);
		EngineHost.Collide(pins[0].gameObject, pins[1].gameObject);
		pins[0].transform.rotation = Quaternion.Euler(40f, 0f, 0f);
		pins[1].transform.rotation = Quaternion.Euler(0f, 0f, 20f);
		EngineHost.Collide(pins[2].gameObject, new GameObject("Pit") { tag = "FallOut" });
		Player.Step(5);

		Assert.Equal(new[] { 3, 1 }, fell);
		Assert.Equal(-10f, pins[2].transform.position.y);
		Assert.True(pins[2].rigidbody.isKinematic);
		// HUD icons Pin01 to Pin04 are hidden for the fallen pins 1 and 3 and shown for the
		// standing pins 2 and 4.
		Assert.Equal(new[] { false, true, false, true },
			new[] { 1, 2, 3, 4 }.Select(n => GameObject.Find("Pins/Pin0" + n).renderer.enabled));
		Assert.Equal("X", GameObject.Find("DebugPinStatus1").guiText.text);
		Assert.Equal("2 X", GameObject.Find("DebugPinStatus2").guiText.text);
	}

	[Fact]
	public void ScoreboardLaysOutTheFramesAndShowsMarksScoresAndTotal()
	{
		Alley();
		Assert.Equal(.9f, GameObject.Find("Frames/Frame02").transform.localPosition.x, 3);
		Assert.Equal(8.3f, GameObject.Find("Frames/Frame10").transform.localPosition.x, 3);

		// The rolls are a strike, 7 then 3, fourteen zeros for frames 3 to 9, then 10, 3, 7 in the
		// tenth frame. Frame 1 scores 10 + 7 + 3 = 20, frame 2 scores 10 + 0 = 10, frame 10 scores
		// 20, and the total is 50.
		foreach (int pins in new[] { 10, 7, 3 }.Concat(new int[14]).Concat(new[] { 10, 3, 7 })) Player.Roll(pins);
		Assert.Equal("[. X |  20] [7 / |  10]" + string.Concat(Enumerable.Repeat(" [- - |   0]", 7)) + " [X 3 / |  20]  Total 50",
			Player.Board());
	}

	[Fact]
	public void PopsShowStrikeTurkeySpareAndGutterballThenGo()
	{
		Alley();
		// Three strikes in a row pop STRIKE!, STRIKE! and then TURKEY!.
		Assert.Equal(new[] { "STRIKE!", "STRIKE!", "TURKEY!", "Spare!" }, Pops(10, 10, 10, 7, 3));
		Player.Step(40);
		// After forty frames, every pop clone is gone from the scene.
		Assert.DoesNotContain(EngineHost.SceneObjects, go => go.name == "PopText(Clone)");

		// The ball and the gutter both report a gutter contact, and each report pops.
		Player.Roll(0, true);
		Assert.Equal(new[] { "Gutterball", "Gutterball" }, Player.Pops);

		// A Scale entrance grows the clone to full size.
		TextAnimator scaled = new TextAnimator(GameObject.Find("PopText"));
		scaled.Set("Grow", TextAnimator.PopTransition.Scale, TextAnimator.PopAnimation.PunchPosition, TextAnimator.PopTransition.Position);
		scaled.Play();
		Player.Step(6);
		Assert.Equal(Vector3.one, EngineHost.SceneObjects.Last(go => go.name == "PopText(Clone)").transform.localScale);
	}

	[Fact]
	public void SoundsPlayForTheRollThePinsTheCheersTheGutterAndTheMiss()
	{
		Alley();
		Assert.Equal(new[] { "Rolling", "StrikeHit", "Cheer" }, Sounds(10));
		Assert.Equal(new[] { "Rolling", "StrikeHit" }, Sounds(5));
		Assert.Equal(new[] { "Rolling", "SpareHit", "Applause" }, Sounds(5));
		Assert.Equal(new[] { "Rolling", "Groan" }, Sounds(0, true));
		Assert.Equal(new[] { "Rolling", "NoPins", "Miss" }, Sounds(0));
	}

	[Fact]
	public void GutterBallAndMissedBallAreToldApart()
	{
		Alley();
		List<string> heard = Record(GameEvents.RollResult_GutterBall, GameEvents.Ball_MissedAllPins);
		Player.Roll(0, true);
		Assert.Equal(new[] { GameEvents.RollResult_GutterBall }, heard);
		Player.Roll(0);
		Assert.Equal(new[] { GameEvents.RollResult_GutterBall, GameEvents.Ball_MissedAllPins }, heard);
		Player.Roll(3);
		Assert.Equal(2, heard.Count);
	}

	[Fact]
	public void FirstStrikeAndFirstTurkeyAreRecordedAndSubmittedOnce()
	{
		Alley();
		for (int i = 0; i < 6; i++) Player.Roll(10);

		// Six strikes hold four turkeys, yet each achievement is unlocked only once, in the order
		// the strike and the turkey first happen.
		Assert.Equal(new[] { OFSettings.OF_Achievement_Strike, OFSettings.OF_Achievement_Turkey }, OpenFeint.UnlockedAchievements);
		// SetAchievement answers true for an achievement recorded already.
		Assert.True(PrefsManager.SetAchievement(OFSettings.OF_Achievement_Strike));
		Assert.True(PrefsManager.SetAchievement(OFSettings.OF_Achievement_Turkey));
	}

	[Fact]
	public void EscapeAndTheAppPausingFreezeTheGameAndEscapeResumes()
	{
		Alley();
		List<string> heard = Record(GameEvents.Ball_Rolled);
		EngineHost.PressKey(KeyCode.Escape);
		Player.Step();
		// One frame after Escape, time is stopped and audio paused, and a flick raises no
		// Ball_Rolled.
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
		Player.Flick();
		Assert.Empty(heard);

		EngineHost.PressKey(KeyCode.Escape);
		Player.Step();
		Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
		Player.Flick();
		Assert.Single(heard);

		// Pausing the app freezes the game at once, with no frame stepped.
		EngineHost.SendApplicationPause(true);
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
	}

	[Fact]
	public void BallButtonOpensTheBallsWhereAnUnlockedOneIsWornAndLockedOnesTellTheWay()
	{
		Player.Boot();
		// Ball 1 is unlocked before the alley starts. Ball 2 stays locked and shows its points
		// target, and tapping ball 3 asks the Android side to open a web page.
		PrefsManager.UnlockBall(1);
		Player.StartAlley();
		Player.Step(2);
		Player.Tap("HUD", "OnBallButtonClicked");
		UIPanelBase panel = GameObject.Find("BallPanel").GetComponent<UIPanelBase>();
		Assert.True(panel.IsShowing);
		Assert.Same(panel, UIPanelManager.instance.CurrentPanel);

		Player.TapItem("BallList", 2, "BallPanel", "OnBallClicked");
		Assert.Equal("Score 500 points\r\nto unlock!", Player.Text("BallPanel/BallName"));
		Player.TapItem("BallList", 3, "BallPanel", "OnBallClicked");
		AndroidJavaObject.Call page = AndroidJavaObject.Calls.Single();
		Assert.Equal("ShowWebPage", page.methodName);
		Assert.Equal(UpgradePage(), page.args[1]);

		Player.TapItem("BallList", 1, "BallPanel", "OnBallClicked");
		// Picking an unlocked ball swaps the ball's material, saves the choice and closes the
		// panel.
		Assert.Equal("1_Red", Ball.renderer.material.name);
		Assert.Equal(1, PrefsManager.GetCurrentBall());
		Assert.Equal("Red", Player.Text("BallPanel/BallName"));
		Assert.False(panel.IsShowing);
	}

	[Fact]
	public void EndOfGameAddsUpUnlocksBallsShowsTheDialogAndTheEndScreenAndSaves()
	{
		Player.Boot();
		// 750 saved points plus the 300 game make 1050. The one saved game plus this one make 2,
		// and balls 1 and 2 unlock in that order, with the dialog naming Green.
		PrefsManager.AddToTotalRunningPoints(750);
		PrefsManager.AddToTotalGames();
		Player.StartAlley();
		var unlocked = new List<int>();
		Messenger<int>.AddListener(GameEvents.UI_BallUnlocked, unlocked.Add);
		PerfectGame();

		UIPanelBase dialog = GameObject.Find("UnlockedDialog").GetComponent<UIPanelBase>();
		Assert.True(dialog.IsShowing);
		Assert.Equal(("Ball", "Green"), (Player.Text("UnlockItemTypeText"), Player.Text("UnlockItemText")));
		Assert.True(Player.StepUntil(Player.EndScreenShown));
		Assert.False(dialog.IsShowing);
		Assert.Equal(new[] { 1, 2 }, unlocked);
		Assert.Equal(1050, PrefsManager.GetTotalRunningPoints());
		Assert.Equal(2, PlayerPrefs.GetInt("TotalGames"));
		// Balls 0 to 2 are unlocked and ball 3 is still locked.
		Assert.Equal(new[] { true, true, true, false }, PrefsManager.GetBallLockList().Take(4));
		Assert.Equal(new[] { true, false, false }, PrefsManager.GetAlleyLockList());
		// The last game's list holds the total 300 followed by the ten frame scores of 30 each.
		Assert.Equal(new[] { 300 }.Concat(Enumerable.Repeat(30, 10)), PrefsManager.GetLastGameScoreList());
		Assert.Equal(new[] { 300 }, PrefsManager.GetScoreList());
	}

	[Fact]
	public void PlayAgainStartsANewGameAndMenuGoesBackToTheMenu()
	{
		Alley();
		PerfectGame();
		Player.StepUntil(Player.EndScreenShown);

		// Play Again restarts time and resets the frame and roll. It clears the board and racks
		// all ten pins, and the next roll shows in frame 1 again.
		Player.Tap("HUD", "PlayAgain");
		Assert.False(Player.EndScreenShown());
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal((1, 1), (ScoreManager.Instance.frame, ScoreManager.Instance.roll));
		Assert.Equal(("0", "", ""), (Player.Text("TotalScoreNumber"), Player.Text("Frame01/Scores/Ball2"), Player.Text("Frame10/Scores/Ball3")));
		Assert.Equal(10, Player.Standing().Count);
		Player.Roll(4);
		Assert.Equal("4", Player.Text("Frame01/Scores/Ball1"));

		// Menu loads the Menu level within two frames and opens on MainPanel.
		Player.Tap("HUD", "Menu");
		Player.Step(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("MainPanel", UIPanelManager.instance.CurrentPanel.name);
	}
}
