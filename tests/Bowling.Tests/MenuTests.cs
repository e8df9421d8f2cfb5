/*
 * Drives the menu scenes the way a player would. Player.Boot and Player.StartAlley load the
 * example's scenes, and Player.Tap and Player.TapItem call a named handler on a named object.
 * Player.Step and EngineHost.PressKey then advance frames so coroutines, scene loads and key
 * handlers get to run. Results are read back from the engine host's scene objects, the
 * UIPanelManager singleton, the prefs, and the calls recorded on the Android bridge, analytics, ad
 * and OpenFeint classes. Two tests build their own small scene with EngineHost.Build instead of
 * booting, and the last test does both in turn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 15 to 29: the menu and the parts around it, each from the message or handler the
/// engine calls, in the example's scenes or in the few objects a job needs.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Name of the panel the UIPanelManager singleton holds as current; the tests compare it with
	/// panel object names such as MainPanel.
	/// </summary>
	static string CurrentPanel()
	{
		return UIPanelManager.instance.CurrentPanel.name;
	}

	/// <summary>The one scene object of that name, active or not.</summary>
	static GameObject Named(string name)
	{
		// Single throws unless exactly one object has the name, so a duplicated or missing object
		// fails the test here instead of one being picked silently.
		return EngineHost.SceneObjects.Single(go => go.name == name);
	}

	/// <summary>
	/// The page given to the most recent ShowWebPage call on the Android bridge, read from its
	/// second argument; Last throws if no page was opened, so the upgrade dialog test checks Calls
	/// directly where it expects none.
	/// </summary>
	static string WebPage()
	{
		return (string)AndroidJavaObject.Calls.Last(c => c.methodName == "ShowWebPage").args[1];
	}

	/// <summary>
	/// Reads the ten score rows Round01 to Round10; the {0:00} format pads to two digits, so i=1
	/// gives Round01 and i=10 gives Round10.
	/// </summary>
	static string[] Rounds()
	{
		return Enumerable.Range(1, 10).Select(i => Player.Text(string.Format("Round{0:00}/RoundNumber", i))).ToArray();
	}

	/// <summary>
	/// Taps the HUD's Menu button in the alley and steps two frames, which the tests then treat as
	/// enough for the Menu scene to be loaded.
	/// </summary>
	static void BackToMenu()
	{
		Player.Tap("HUD", "Menu");
		Player.Step(2);
	}

	// Boot

	[Fact]
	public void BootCreatesThePersistentObjectsOnceAndStartsTheServices()
	{
		Player.Boot();
		Player.StartAlley();
		BackToMenu();
		Assert.Equal("Menu", Application.loadedLevelName);
		// Going to the alley and back enters the Menu scene a second time, so one object of each
		// name shows the boot objects are not created again.
		foreach (string name in new[] { "PersistentObjects", "OpenFeint", "Mobclix" })
		{
			Assert.Single(EngineHost.SceneObjects, go => go.name == name);
		}
		// Each service is started once: one analytics session with this key, one tracker event and
		// one AppStart page view.
		Assert.Equal(new[] { "YOUR_FLURRY_KEY_LITE_ANDROID" }, FlurryAgent.Instance.Sessions);
		Assert.Equal(new[] { "lead" }, GATrackerFacade.Events);
		Assert.Equal(new[] { "/AppStart" }, GATrackerFacade.PageViews);
		Assert.False(iPhoneKeyboard.autorotateToPortrait);
	}

	// Main panel

	[Fact]
	public void LiteMenuShowsNewLanesHidesTheAdAndEscapeGoesBackThenQuits()
	{
		Player.Boot();
		Player.StartAlley();
		// The ad banner exists while in the alley and is gone once the menu has loaded.
		Assert.NotNull(MobclixAndroid.Banner);
		BackToMenu();
		Assert.Null(MobclixAndroid.Banner);
		// The lite main panel: no deluxe logo, the new-lanes button active and rendered, and the
		// fuzzy background drawn.
		Assert.False(Named("DeluxeLogo").active);
		Assert.True(Named("NewLanesButton").active && Named("NewLanesButton").renderer.enabled);
		Assert.True(Named("MainBackFuzzy").renderer.enabled);
		Player.Tap("MorePanel", "OnHelpClick");
		// Escape on the help screen returns to MainPanel without quitting; only a second Escape on
		// MainPanel requests the quit.
		EngineHost.PressKey(KeyCode.Escape);
		Player.Step();
		Assert.Equal("MainPanel", CurrentPanel());
		Assert.False(Application.quitRequested);
		EngineHost.PressKey(KeyCode.Escape);
		Player.Step();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SoundButtonTurnsTheSoundOffAndTheNextStartKeepsItOff()
	{
		Player.Boot();
		// ToggleSound from the default on state mutes at once; the second Boot starts the menu
		// again and has to read the stored off setting to stay muted and show the same icons.
		Player.Tap("SoundButton", "ToggleSound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Named("SoundOff").active);
		Assert.False(Named("SoundOn").active);
		Player.Boot();
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Named("SoundOff").active);
		Assert.False(Named("SoundOn").active);
	}

	[Fact]
	public void OpenFeintButtonOpensTheDashboard()
	{
		Player.Boot();
		Player.Tap("MenuController", "OpenFeintClicked");
		Assert.Equal(1, OpenFeint.DashboardLaunches);
	}

	[Fact]
	public void DebugScoreButtonsChangeTheRunningTotalShown()
	{
		Player.Boot();
		// Each AddScore adds 20 to the running total shown on the debug button, so two taps give
		// 40 and one DeleteScore brings it back to 20, the same value PrefsManager stores.
		Player.Tap("MenuController", "AddScore");
		Player.Tap("MenuController", "AddScore");
		Assert.Equal("40", GameObject.Find("Debug_AddScore").GetComponent<UIButton>().Text);
		Player.Tap("MenuController", "DeleteScore");
		Assert.Equal("20", GameObject.Find("Debug_AddScore").GetComponent<UIButton>().Text);
		Assert.Equal(20, PrefsManager.GetTotalRunningPoints());
		// SetPoints copies the stored running total into the main panel's points text.
		Player.Tap("RunningTotal", "SetPoints");
		Assert.Equal("20", Player.Text("MainPanel/PointsText"));
	}

	// Alley select

	[Fact]
	public void PickingAnUnlockedAlleyLoadsItAndSavesIt()
	{
		// Alley 1 is unlocked before boot so the list item at index 1 can be picked; item indexes
		// start at 0 while scene names start at Alley_1, so index 1 loads Alley_2 and saves 1 as
		// the current alley.
		PrefsManager.UnlockAlley(1);
		Player.Boot();
		Player.Tap("MenuController", "PickAlley");
		Assert.Equal("AlleySelectPanel", CurrentPanel());
		Player.TapItem("AlleyList", 1, "AlleySelectPanel", "SetAlley");
		Player.Step();
		Assert.Equal("Alley_2", Application.loadedLevelName);
		Assert.Equal(1, PrefsManager.GetCurrentAlley());
	}

	[Fact]
	public void ALockedAlleyOpensTheUpgradePageAndTheNeedPointsDialogReturns()
	{
		Player.Boot();
		Player.Tap("MenuController", "PickAlley");
		// Index 2 is still locked in a fresh prefs file, so SetAlley opens the upgrade page and
		// the Menu scene stays loaded.
		Player.TapItem("AlleyList", 2, "AlleySelectPanel", "SetAlley");
		Assert.Equal(UpgradePage(), WebPage());
		Assert.Equal("Menu", Application.loadedLevelName);
		// The Deluxe branch of SetAlley: NeedPointsController's dialog.
		List<string> heard = Record(GameEvents.Game_Pause, GameEvents.Game_Resume);
		// Points_Required is broadcast directly; after a step the dialog is showing, its OK
		// returns to the alley list, and one pause then one resume are heard around it.
		Messenger.Broadcast(GameEvents.Points_Required);
		Player.Step();
		Assert.Equal("MorePointsPanel", CurrentPanel());
		Player.Tap("NeedPointsController", "OnOK");
		Assert.Equal("AlleySelectPanel", CurrentPanel());
		Assert.Equal(new[] { GameEvents.Game_Pause, GameEvents.Game_Resume }, heard);
	}

	// Scores

	[Fact]
	public void ScoresPanelShowsTheHighScoresAndTheEndScreenTheLastGame()
	{
		// The saved game's frames add up to 120 (20+17+9+8+7+7+9+14+19+10) and SaveGame also files
		// that total as a high score, so the rows read 250, 120, 90 and the seven unused rows are
		// blank.
		PrefsManager.SaveScore(250);
		PrefsManager.SaveScore(90);
		PrefsManager.SaveGame(PrefsTests.Game(20, 17, 9, 8, 7, 7, 9, 14, 19, 10));
		Player.Boot();
		Assert.Equal("High Scores", Player.Text("ScoreText"));
		Assert.Equal(new[] { "250", "120", "90", "", "", "", "", "", "", "" }, Rounds());
		// Quit is hidden on the menu's score panel and Back on the end screen, so each screen
		// offers only its own exit.
		Assert.True(GameObject.Find("ScoresPanel/Quit").GetComponent<UIButton>().IsHidden());
		// OpenEndScreen runs as a coroutine and is given two steps to load EndOfGame, where the
		// same rows show the last game's ten frames instead of the high scores.
		LevelManager.Instance.StartCoroutine(LevelManager.Instance.OpenEndScreen());
		Player.Step(2);
		Assert.Equal("EndOfGame", Application.loadedLevelName);
		Assert.Equal("Score: 120", Player.Text("ScoreText"));
		Assert.Equal(new[] { "20", "17", "9", "8", "7", "7", "9", "14", "19", "10" }, Rounds());
		Assert.True(GameObject.Find("Back").GetComponent<UIButton>().IsHidden());
		Player.Tap("EndScreen", "Quit");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	// Help and the More panel

	[Fact]
	public void HelpComesInAndAPressGoesBackToTheMainPanel()
	{
		Player.Boot();
		Player.Tap("MorePanel", "OnHelpClick");
		Player.Step();
		Assert.Equal("HelpScreen", CurrentPanel());
		// A pressed mouse at this screen point, seen on the next step, closes the help screen back
		// to MainPanel.
		EngineHost.SetMouse(new Vector3(400f, 240f, 0f), true);
		Player.Step();
		Assert.Equal("MainPanel", CurrentPanel());
	}

	[Fact]
	public void MorePanelSendsTheSupportEmailAndOpensTheCompanyAndUpgradePages()
	{
		Player.Boot();
		Player.Tap("MorePanel", "OnSupportClick");
		// Single also proves support sends exactly one email; its first argument is the bridge
		// object for the current activity, and the subject and body are checked only at their
		// edges: the subject's prefix and version suffix, and the troubleshooting block that
		// closes the body.
		AndroidJavaObject.Call email = Assert.Single(AndroidJavaObject.Calls, c => c.methodName == "SendEmail");
		Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity", ((AndroidJavaObject)email.args[0]).className);
		Assert.Equal("support@mobilegames.example", email.args[1]);
		Assert.StartsWith("Support for ", (string)email.args[2]);
		Assert.EndsWith("  V 1.0 (Android)", (string)email.args[2]);
		Assert.EndsWith("---The following information is to help with troubleshooting---\nModel: Stand-in phone\nAndroid: 2.3\nVersion: 1.0", (string)email.args[3]);
		// About opens the company page, and Upgrade opens the same page CommunicationHelper keeps
		// for upgrades.
		Player.Tap("MorePanel", "OnAboutClick");
		Assert.Equal("http://m.mobilegames.example", WebPage());
		Player.Tap("MorePanel", "OnUpgradeClick");
		Assert.Equal(UpgradePage(), WebPage());
	}

	[Fact]
	public void UpgradeDialogPausesAndNoReturnsWhileYesOpensTheUpgradePage()
	{
		Player.Boot();
		// Listeners are added before the first broadcast so both dialog rounds are heard: No
		// closes the dialog with no bridge call, Yes closes it and opens the upgrade page, and
		// each round adds one pause followed by one resume.
		List<string> heard = Record(GameEvents.Game_Pause, GameEvents.Game_Resume);
		Messenger.Broadcast(GameEvents.Version_RequiresDeluxe);
		Player.Step();
		Assert.Equal("UpgradePanel", CurrentPanel());
		Player.Tap("UpgradeController", "OnUpgradeNo");
		Assert.Equal("MainPanel", CurrentPanel());
		Assert.Empty(AndroidJavaObject.Calls);
		Messenger.Broadcast(GameEvents.Version_RequiresDeluxe);
		Player.Tap("UpgradeController", "OnUpgradeYes");
		Assert.Equal("MainPanel", CurrentPanel());
		Assert.Equal(UpgradePage(), WebPage());
		Assert.Equal(new[] { GameEvents.Game_Pause, GameEvents.Game_Resume, GameEvents.Game_Pause, GameEvents.Game_Resume }, heard);
	}

	// The lab

	[Fact]
	public void LabShowsAPopSavesAScoreDeletesThePrefsAndEndsTheGame()
	{
		// Builds a scene holding only the lab and its pop-text template, without booting the game.
		LabController lab = null;
		EngineHost.Build(() =>
		{
			lab = Scenes.Add<LabController>("Lab", null);
			lab.spriteTextRef = Scenes.Obj("PopText", null, typeof(SpriteText), typeof(MeshRenderer));
		});
		Player.Step();
		// ShowPop takes a few steps to spawn a clone of the template reading Strike!, and forty
		// steps later the clone is gone from the scene.
		lab.SendMessage("ShowPop");
		Player.Step(3);
		Assert.Equal("Strike!", Named("PopText(Clone)").GetComponent<SpriteText>().Text);
		Player.Step(40);
		Assert.DoesNotContain(EngineHost.SceneObjects, go => go.name == "PopText(Clone)");
		// SaveScore stores one score in the range 10 to 299, DeleteAllPlayerPrefs empties the
		// score list, and Test broadcasts exactly one end of game.
		lab.SendMessage("SaveScore");
		Assert.InRange(Assert.Single(PrefsManager.GetScoreList()), 10, 299);
		lab.SendMessage("DeleteAllPlayerPrefs");
		Assert.Empty(PrefsManager.GetScoreList());
		List<string> heard = Record(GameEvents.Game_EndGame);
		lab.SendMessage("Test");
		Assert.Equal(new[] { GameEvents.Game_EndGame }, heard);
	}

	// In the alley

	[Fact]
	public void DebugReadoutsFollowTheRolls()
	{
		Player.Boot();
		Player.StartAlley();
		// A strike then a 7: frame 1 holds 10 plus the one bonus ball so far, 17, and the total 24
		// adds frame 2's 7; frame 2 still waits on its second ball, so the readouts show Frame:2
		// and Roll:2.
		Player.Roll(10);
		Player.Roll(7);
		Assert.Equal("Frame:2", GameObject.Find("DebugFrameStatus").guiText.text);
		Assert.Equal("Roll:2", GameObject.Find("DebugRollStatus").guiText.text);
		Assert.Equal(":X_:7_:_:_:_:_:_:_:_:_:24", GameObject.Find("DebugGameScore").guiText.text);
		Assert.Equal(":7:_:_:_:_:_:_:_:_:_", GameObject.Find("DebugGameScoreLine2").guiText.text);
	}

	[Fact]
	public void LevelManagerLoadsEachSceneByItsWay()
	{
		Player.Boot();
		LevelManager levels = LevelManager.Instance;
		// Levels assigned before Start, as in the editor, are kept.
		LevelManager assigned = new GameObject("AssignedLevels").AddComponent<LevelManager>();
		assigned.Levels = new List<GameLevel> { new GameLevel("Alley_1", "Basic Alley"), new GameLevel("Alley_3", "Awesome Austin") };
		Player.Step();
		// OpenLevel looks the scene up by name in the assigned list; one step lets the load
		// complete.
		assigned.StartCoroutine(assigned.OpenLevel("Alley_3"));
		Player.Step();
		Assert.Equal("Alley_3", Application.loadedLevelName);
		// Quitting the current game returns to Menu, and a new game loads Alley_1 with
		// CurrentLevel 0.
		Messenger.Broadcast(GameEvents.Game_QuitCurrent);
		Player.Step();
		Assert.Equal("Menu", Application.loadedLevelName);
		Messenger.Broadcast(GameEvents.Game_LoadNewGame);
		Player.Step();
		Assert.Equal("Alley_1", Application.loadedLevelName);
		Assert.Equal(0, levels.CurrentLevel);
		levels.StartCoroutine(levels.OpenEndScreen());
		Player.Step();
		GameObject endScreen = GameObject.Find("EndScreen");
		Assert.NotNull(endScreen);
		// ReloadScene loads EndOfGame again: the old EndScreen compares equal to null because
		// Unity's equality treats a destroyed object that way, and a new EndScreen takes its
		// place.
		levels.StartCoroutine(levels.ReloadScene());
		Player.Step();
		Assert.Equal("EndOfGame", Application.loadedLevelName);
		Assert.True(endScreen == null);
		Assert.NotNull(GameObject.Find("EndScreen"));
	}

	// Small behaviours

	[Fact]
	public void SmallBehavioursDoTheirPart()
	{
		// The first half builds one object per small behaviour and checks each in isolation; the
		// second half boots the game for the checks that need its scenes.
		GameObject target = null, follower = null, lamp = null, crate = null;
		ListController balls = null;
		EngineHost.Build(() =>
		{
			target = Scenes.Obj("Target", null);
			follower = Scenes.Obj("Follower", null, typeof(MarkerLines));
			follower.AddComponent<Follow>().target = target;
			follower.transform.position = new Vector3(0f, 2f, 0f);
			lamp = Scenes.Obj("Lamp", null, typeof(Light));
			lamp.AddComponent<BlinkingLight>().timer = 0.1f;
			crate = Scenes.Obj("Crate", null, typeof(CollisionManager));
			crate.GetComponent<CollisionManager>().damagedMaterial = new Material("Dented");
			crate.GetComponent<CollisionManager>().explosion = EngineHost.Template(Scenes.Obj("Explosion", null));
			balls = Scenes.Add<ListController>("Balls", null);
			balls.list = Scenes.Add<UIScrollList>("List", balls.transform);
			balls.listItemPrefab = EngineHost.Template(Scenes.Obj("Item", null, typeof(UIListItem)));
			Scenes.Obj("Settings", null, typeof(MobileBuildSettings));
		});
		var scored = new List<int>();
		Messenger<int>.AddListener(GameEvents.Score_DidScore, scored.Add);
		// The follower starts at height 2, and after one step it has the target's x and z while
		// keeping its own y.
		target.transform.position = new Vector3(1f, 0f, 5f);
		Player.Step();
		Assert.Equal(new Vector3(1f, 2f, 5f), follower.transform.position);
		// With a 0.1 timer the lamp is off after the first step and on again after two more.
		Assert.False(lamp.light.enabled);
		Player.Step(2);
		Assert.True(lamp.light.enabled);
		Assert.False(iPhoneKeyboard.autorotateToPortrait || iPhoneKeyboard.autorotateToLandscapeRight);
		// The first hit, with a force of 7, swaps in the damaged material; the second, 5, destroys
		// the crate and leaves one explosion clone, and each hit broadcasts its force's size as a
		// score, so 7 then 5 are heard.
		crate.SendMessage("OnCollisionEnter", new Collision { impactForceSum = new Vector3(0f, 7f, 0f) });
		Player.Step(2);
		Assert.Equal("Dented", crate.renderer.material.name);
		crate.SendMessage("OnCollisionEnter", new Collision { impactForceSum = new Vector3(0f, 5f, 0f) });
		Player.Step();
		Assert.Equal(new[] { 7, 5 }, scored);
		Assert.True(crate == null);
		Assert.Single(EngineHost.SceneObjects, go => go.name == "Explosion(Clone)");
		// AddBalls fills the list with ten items, the last labelled Ball 10 with data 10.
		balls.SendMessage("AddBalls");
		Assert.Equal(10, balls.list.Count);
		Assert.Equal("Ball 10", balls.list.GetItem(9).Text);
		Assert.Equal(10, balls.list.GetItem(9).Data);

		Player.Boot();
		Player.StartAlley();
		// In the alley the UI items sit two units lower, the time bomb has not expired, and a
		// further step leaves Alley_1 loaded.
		Assert.Equal(new Vector3(0f, -2f, 0f), GameObject.Find("UIItems").transform.localPosition);
		Assert.False(TimeBomb.IsExpired());
		Player.Step();
		Assert.Equal("Alley_1", Application.loadedLevelName);
	}
}
