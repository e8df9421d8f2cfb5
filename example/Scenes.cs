/*
 * Builds each scene the game loads in code and registers each builder with EngineHost under the
 * scene's name, for EngineHost.LoadScene to run. Obj, Add, Shown and At are the small builders the
 * scene methods compose: create and parent a named object, add components, give it a renderer,
 * place it with a collider. Names and paths matter as much as components, since the game's scripts
 * and Player reach objects through GameObject.Find and SendMessage by name. Boot calls Reset first
 * because Reset is where the scenes are registered.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the scenes the game loads, as Unity would load them from its scene files: Menu, the
/// alleys Alley_1 to Alley_3 (one layout) and EndOfGame, the last game's scores. Objects, names,
/// components and the fields a scene sets. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>The ball skins, one per unlock threshold, named "number_name" as ItemManager reads them.</summary>
	public static readonly string[] BallMaterials = { "0_Blue", "1_Red", "2_Green", "3_Gold", "4_Silver", "5_Stripes", "6_Stars", "7_Flames" };

	/// <summary>A fresh engine and messenger, the scenes registered, and Menu loaded.</summary>
	public static void Boot()
	{
		Reset();
		EngineHost.LoadScene("Menu");
	}

	/// <summary>A fresh engine, messenger and stand-ins, with the scenes registered.</summary>
	public static void Reset()
	{
		EngineHost.Reset();
		Messenger.Cleanup();
		MobclixAndroid.Reset();
		FlurryAgent.Reset();
		GATrackerFacade.Reset();
		OpenFeint.Reset();
		EngineHost.RegisterScene("Menu", Menu);
		// Alley_1 to Alley_3 share the one Alley builder, so they are built alike; EndOfGame is
		// only a scores panel, named EndScreen and marked as the end-of-game screen.
		for (int i = 1; i <= 3; i++) EngineHost.RegisterScene("Alley_" + i, Alley);
		EngineHost.RegisterScene("EndOfGame", () => ScoresPanel("EndScreen", true));
	}

	/// <summary>
	/// A null parent leaves the object at the root; the components are added in the order given.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Returns the single component so a caller can wire it in one expression, as with
	/// RunningTotal's pointsText.
	/// </summary>
	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// Adds a MeshRenderer to what Obj builds, for objects whose renderer the game skins, shows or
	/// hides.
	/// </summary>
	static GameObject Shown(string name, Transform parent, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// Sets the world position and a Collider of the given full size, and returns go so the call
	/// can wrap Obj or Shown; Ground at y -0.1 with height 0.2 thus has its top at y 0.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z, float sx, float sy, float sz)
	{
		go.transform.position = new Vector3(x, y, z);
		go.AddComponent<Collider>().size = new Vector3(sx, sy, sz);
		return go;
	}

	static UIPanel Panel(string name, Transform parent)
	{
		return Add<UIPanel>(name, parent);
	}

	/// <summary>
	/// Item templates have no parent; the list controllers hold what EngineHost.Template returns.
	/// </summary>
	static GameObject ListItem(string name)
	{
		return EngineHost.Template(Shown(name, null, typeof(UIListItem)));
	}

	/// <summary>The ball, its skins, and ItemManager that reads them.</summary>
	static GameObject Ball()
	{
		// Tagged Ball, the tag EndOfLane's trigger checks; its collider spans y 0.25 to 0.75,
		// above the ground's top.
		GameObject ball = Shown("Ball", null);
		ball.tag = "Ball";
		At(ball, 0f, 0.5f, 0f, 0.5f, 0.5f, 0.5f);
		ball.AddComponent<Rigidbody>();
		ball.renderer.material = new Material("Default");
		BowlingBall bb = ball.AddComponent<BowlingBall>();
		// One material per BallMaterials entry, in the same order, so skin i is named
		// BallMaterials[i].
		bb.ballMaterials = Array.ConvertAll(BallMaterials, n => new Material(n));
		Obj("ItemManager", null, typeof(ItemManager));
		return ball;
	}

	/// <summary>The ball list with its three item templates.</summary>
	static void BallList(GameObject owner)
	{
		// The controller sits on owner with the list and name as its children, so the menu's
		// BallSelect and the HUD's BallPanel carry lists of the same shape; only the unlocked
		// template gets a BallDisplay child.
		BallListController c = owner.AddComponent<BallListController>();
		c.list = Add<UIScrollList>("BallList", owner.transform);
		c.ballName = Add<SpriteText>("BallName", owner.transform);
		c.ballListItem = ListItem("BallItem");
		Shown("BallDisplay", c.ballListItem.transform);
		c.ballListItemLocked = ListItem("BallItemLocked");
		c.ballListItemDeluxe = ListItem("BallItemDeluxe");
	}

	/// <summary>A scores panel: the high scores, or the last game on the end-of-game screen.</summary>
	public static void ScoresPanel(string name, bool endOfGame)
	{
		UIPanel scores = Panel(name, null);
		ScoreScreenManager manager = scores.gameObject.AddComponent<ScoreScreenManager>();
		manager.ScorePanel = scores;
		manager.IsEndGameScreen = endOfGame;
		Add<UIButton>("Back", scores.transform);
		Add<UIButton>("Quit", scores.transform);
		// Top holds ScoreText and Rounds/Round01 to Round10, each with a RoundNumber text, the
		// paths Program reads back after a game.
		Transform top = Obj("Top", Obj("Screen", scores.transform).transform).transform;
		Add<SpriteText>("ScoreText", top);
		Transform rounds = Obj("Rounds", top).transform;
		for (int i = 1; i <= 10; i++)
		{
			Add<SpriteText>("RoundNumber", Obj(string.Format("Round{0:00}", i), rounds).transform);
		}
	}

	static void Menu()
	{
		// BootStrapper is given templates, not live objects: the persistent services, the
		// OpenFeint helper and the Mobclix helper.
		BootStrapper boot = Add<BootStrapper>("BootStrapper", null);
		boot.persistThis = EngineHost.Template(Obj("PersistentObjects", null, typeof(LevelManager), typeof(PrefsManager),
			typeof(TrackingController), typeof(CommunicationHelper), typeof(FlurryHelper)));
		boot.of = EngineHost.Template(Obj("OpenFeint", null, typeof(OpenFeintHelper)));
		boot.Mobclix = EngineHost.Template(Obj("Mobclix", null, typeof(MobclixHelper)));

		Obj("AlleyManager", null, typeof(AlleyManager));
		Ball();

		// MainPanel is the initial panel, whose name Program prints after boot.
		UIPanelManager panels = Add<UIPanelManager>("UIPanelManager", null);
		UIPanel main = Panel("MainPanel", null);
		panels.initialPanel = main;
		Shown("DeluxeLogo", main.transform);
		Shown("NewLanesButton", main.transform, typeof(UIButton));
		Shown("OpenFeintButton", main.transform, typeof(UIButton));
		Shown("MainBackFuzzy", main.transform).renderer.enabled = false;
		Shown("PlayScene", main.transform);
		Add<UIButton>("Debug_AddScore", main.transform);
		Add<RunningTotalManager>("RunningTotal", main.transform).pointsText = Add<SpriteText>("PointsText", main.transform);
		GameObject sound = Obj("SoundButton", main.transform, typeof(SoundButtonHandler));
		sound.GetComponent<SoundButtonHandler>().showBack = true;
		Shown("SoundOn", sound.transform, typeof(UIButton));
		Shown("SoundOff", sound.transform, typeof(UIButton));
		Shown("SoundBack", sound.transform);
		BallList(Obj("BallSelect", main.transform));

		UIPanel help = Panel("HelpScreen", null);
		help.gameObject.AddComponent<HelpSceneController>().helpPanel = help;
		Obj("MorePanel", null, typeof(UIPanel), typeof(MorePanelManager));

		ScoresPanel("ScoresPanel", false);

		// The controller sits on AlleySelectPanel itself, so SetAlley, sent to that name by Player
		// after selecting AlleyList item 0, reaches it. Alley 1 has one template; alleys 2 and 3
		// each have plain, locked and deluxe ones.
		UIPanel alleySelect = Panel("AlleySelectPanel", null);
		AlleyListController alleys = alleySelect.gameObject.AddComponent<AlleyListController>();
		alleys.list = Add<UIScrollList>("AlleyList", alleySelect.transform);
		alleys.alley1ListItem = ListItem("Alley1Item");
		alleys.alley2ListItem = ListItem("Alley2Item");
		alleys.alley2LockedListItem = ListItem("Alley2LockedItem");
		alleys.alley2DeluxeListItem = ListItem("Alley2DeluxeItem");
		alleys.alley3ListItem = ListItem("Alley3Item");
		alleys.alley3LockedListItem = ListItem("Alley3LockedItem");
		alleys.alley3DeluxeListItem = ListItem("Alley3DeluxeItem");

		Add<UpgradeController>("UpgradeController", null).upgradePanel = Panel("UpgradePanel", null);
		Add<NeedPointsController>("NeedPointsController", null).morePointsPanel = Panel("MorePointsPanel", null);

		MenuController menu = Add<MenuController>("MenuController", null);
		menu.loadingPanel = Panel("LoadingPanel", null);
		menu.alleySelectPanel = alleySelect;
	}

	static void Alley()
	{
		Obj("UIPanelManager", null, typeof(UIPanelManager));

		// The lane: z runs from the ball to the pins, the ground's top is at y 0.
		At(Obj("Ground", null), 0f, -0.1f, 10f, 4f, 0.2f, 30f);
		// A trigger box 3 wide around the ball's start that DragControl takes as its drag area;
		// FlickControl and DragControl share Ground.
		GameObject dragArea = At(Obj("DragArea", null), 0f, 0.5f, 0f, 3f, 2f, 1f);
		dragArea.collider.isTrigger = true;
		GameObject ball = Ball();
		FlickControl flick = ball.AddComponent<FlickControl>();
		flick.ground = GameObject.Find("Ground");
		DragControl drag = ball.AddComponent<DragControl>();
		drag.ground = flick.ground;
		drag.dragArea = dragArea.collider;
		ball.AddComponent<BallAim>();
		// The head pin's marker is at z 18; Player.Roll pushes the ball from z 2 to 16, short of
		// it. The marker and the pin template go to LaneManager below.
		Transform pin1 = Obj("Pin1Marker", null).transform;
		pin1.position = new Vector3(0f, 0.5f, 18f);
		GameObject pin = EngineHost.Template(At(Shown("Pin", null), 0f, 0f, 0f, 0.3f, 1f, 0.3f));
		pin.tag = "Pin";
		pin.AddComponent<Pin>();
		foreach (float x in new[] { -2.2f, 2.2f })
		{
			// 0.4 wide at x -2.2 and 2.2, just outside the ground's edges at x -2 and 2;
			// Player.Roll sends a gutter ball into GutterLeft.
			At(Obj(x < 0 ? "GutterLeft" : "GutterRight", null, typeof(GutterBall)), x, 0f, 10f, 0.4f, 0.4f, 30f).tag = "Gutter";
		}
		// At z 22, 4 past the head pin; TriggerScript fires Ball_EndOfLane only for an object
		// tagged Ball.
		GameObject end = At(Obj("EndOfLane", null), 0f, 0.5f, 22f, 4f, 2f, 1f);
		end.collider.isTrigger = true;
		TriggerScript trigger = end.AddComponent<TriggerScript>();
		trigger.Tag = "Ball";
		trigger.EventName = GameEvents.Ball_EndOfLane;

		// The MainCamera tag makes this Camera.main, which Player.Flick uses to find the ball on
		// screen.
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 3f, -5f);
		cam.transform.rotation = Quaternion.Euler(20f, 0f, 0f);
		cam.AddComponent<CameraControl>().endPosition = Obj("CameraEnd", null);
		cam.GetComponent<CameraControl>().endPosition.transform.position = new Vector3(0f, 3f, 12f);

		// The HUD, seen through the orthographic UI camera.
		Obj("UICamera", null, typeof(Camera)).camera.orthographic = true;
		Transform items = Obj("UIItems", null, typeof(UIItemsManager)).transform;
		GameObject board = Obj("Scoreboard", items, typeof(ScoreboardController));
		Transform frames = Obj("Frames", board.transform).transform;
		for (int i = 1; i <= 10; i++)
		{
			// Player.Board reads FrameNN/Scores/Ball1, Ball2 and Frame; only the tenth has Ball3
			// and a mesh 1.5 wide for the third box.
			GameObject frame = Obj(string.Format("Frame{0:00}", i), frames, typeof(MeshFilter));
			if (i == 10) frame.GetComponent<MeshFilter>().mesh.bounds.size = new Vector3(1.5f, 1f, 1f);
			Add<SpriteText>("FrameNumber", frame.transform);
			Transform scores = Obj("Scores", frame.transform).transform;
			foreach (string box in i == 10 ? new[] { "Ball1", "Ball2", "Ball3", "Frame" } : new[] { "Ball1", "Ball2", "Frame" })
			{
				Add<SpriteText>(box, scores);
			}
			frame.AddComponent<FrameScoreManager>()._thisFrame = i;
		}
		Add<SpriteText>("TotalScoreNumber", board.transform).Text = "0";
		GameObject pins = Obj("Pins", items, typeof(PinStatusManager));
		for (int i = 1; i <= 10; i++) Shown(string.Format("Pin{0:00}", i), pins.transform, typeof(PackedSprite));
		// Player.Step counts a pop for each object named PopText(Clone) that carries a SpriteText.
		GameObject popText = Shown("PopText", items, typeof(SpriteText));

		// Found by name: Program taps Menu on HUD, and Player takes EndOfGameScreen at local x -15
		// as the end screen being in.
		HUDController hud = Add<HUDController>("HUD", null);
		hud.dimBackground = Shown("DimBackground", hud.transform);
		hud.dimBackground.renderer.enabled = false;
		hud.pauseScreen = Obj("PauseScreen", hud.transform);
		hud.pauseButton = Add<UIButton>("PauseButton", hud.transform);
		hud.ballButton = Add<UIButton>("BallButton", hud.transform);
		hud.endOfGameScreen = Obj("EndOfGameScreen", hud.transform);
		Add<RunningTotalManager>("RunningTotal", hud.endOfGameScreen.transform).pointsText =
			Add<SpriteText>("PointsText", hud.endOfGameScreen.transform);
		hud.scoreBoard = board;
		hud.pinStatus = pins;
		hud.ballPanel = Panel("BallPanel", hud.transform);
		BallList(hud.ballPanel.gameObject);
		hud.ballLight = Add<Light>("BallLight", hud.transform);
		hud.unlockedDialog = Panel("UnlockedDialog", hud.transform);
		hud.unlockItemText = Add<SpriteText>("UnlockItemText", hud.unlockedDialog.transform);
		hud.unlockItemTypeText = Add<SpriteText>("UnlockItemTypeText", hud.unlockedDialog.transform);

		// The game's managers; LaneManager hears a new game before ScoreManager racks it, and
		// GameManager, last, starts the game once the others have started.
		Obj("AlleyManager", null, typeof(AlleyManager));
		Obj("LockManager", null, typeof(LockManager));
		LaneManager lane = Add<LaneManager>("LaneManager", null);
		lane.pin1Marker = pin1;
		lane.ballStartMarker = ball.transform;
		lane.ball = ball;
		lane.pinTemplate = pin;
		Obj("ScoreManager", null, typeof(ScoreManager));
		Obj("EventDirector", null, typeof(EventDirector));
		Add<PopController>("PopController", null).spriteTextRef = popText;
		SoundController sounds = Add<SoundController>("SoundController", null);
		// Each clip's name is what Player records in Sounds when its source plays.
		sounds.ballRollingSound = new AudioClip("Rolling", 1f);
		sounds.strikeSound = new AudioClip("StrikeHit", 1f);
		sounds.spareSound = new AudioClip("SpareHit", 1f);
		sounds.pinSound = new AudioClip("PinHit", 1f);
		sounds.noPinSound = new AudioClip("NoPins", 1f);
		sounds.missSound = new AudioClip("Miss", 1f);
		sounds.turkeySound = new AudioClip("Turkey", 1f);
		sounds.strikeCheers = new[] { new AudioClip("Cheer", 1f) };
		sounds.spareCheers = new[] { new AudioClip("Applause", 1f) };
		sounds.gutterSounds = new[] { new AudioClip("Groan", 1f) };
		Obj("DebugFrameStatus", null, typeof(DebugFrameStatus));
		Obj("DebugRollStatus", null, typeof(DebugRollStatus));
		Obj("DebugGameScore", null, typeof(DebugGameScore));
		Obj("DebugGameScoreLine2", null, typeof(DebugGameScoreLine2));
		for (int row = 1; row <= 4; row++) Add<DebugPinStatus>("DebugPinStatus" + row, null).row = row;
		Obj("GameManager", null, typeof(GameManager));
	}
}
