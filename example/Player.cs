using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part in the alley: steps frames, flicks the ball with the mouse and plays the
/// physics of a roll (the ball's touches, the pins tilting over, the end-of-lane trigger), and
/// reads back what the screen shows: the scoreboard, the pops and the sounds.
/// </summary>
public static class Player
{
	static bool laneReady, rollComplete;
	static readonly HashSet<Object> seen = new HashSet<Object>();

	public static bool GameOver;
	/// <summary>The pops and sounds since the last roll began.</summary>
	public static readonly List<string> Pops = new List<string>(), Sounds = new List<string>();

	/// <summary>Boots the engine into Menu and listens, as a player watches, for the lane and the game.</summary>
	public static void Boot()
	{
		Scenes.Boot();
		laneReady = rollComplete = GameOver = false;
		seen.Clear();
		Messenger<bool>.AddListener(GameEvents.Game_WaitingForPlayer, ready => laneReady = ready);
		Messenger.AddListener(GameEvents.Roll_Complete, () => rollComplete = true);
		Messenger.AddListener(GameEvents.Game_EndGame, () => GameOver = true);
		Messenger.AddListener(GameEvents.Game_NewGame, () => GameOver = false);
		Step(2);
	}

	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			EngineHost.Step();
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				SpriteText text = go.GetComponent<SpriteText>();
				AudioSource source = go.GetComponent<AudioSource>();
				if (text != null && go.name == "PopText(Clone)" && seen.Add(go)) Pops.Add(text.Text);
				if (source != null && source.isPlaying && seen.Add(source)) Sounds.Add(source.clip.name);
			}
		}
	}

	public static bool StepUntil(System.Func<bool> done, int maxFrames = 600)
	{
		for (int i = 0; i < maxFrames && !done(); i++) Step();
		return done();
	}

	/// <summary>Taps a button: its handler is called by name on the object that holds it.</summary>
	public static void Tap(string objectName, string handler)
	{
		GameObject.Find(objectName).SendMessage(handler);
		Step();
	}

	/// <summary>Taps item index of a scroll list whose handler sits on the named object.</summary>
	public static void TapItem(string listName, int index, string ownerName, string handler)
	{
		UIScrollList list = GameObject.Find(listName).GetComponent<UIScrollList>();
		list.SelectedItem = list.GetItem(index);
		Tap(ownerName, handler);
	}

	/// <summary>From the menu, picks the first alley and waits for its lane.</summary>
	public static void StartAlley()
	{
		Tap("MenuController", "PickAlley");
		TapItem("AlleyList", 0, "AlleySelectPanel", "SetAlley");
		StepUntil(() => laneReady);
	}

	/// <summary>The pins of the rack still standing, in pin order.</summary>
	public static List<Pin> Standing()
	{
		return EngineHost.SceneObjects.Select(go => go.GetComponent<Pin>())
			.Where(p => p != null && !p.knockedOver).OrderBy(p => p.pinNumber).ToList();
	}

	/// <summary>Presses on the ball, drags up a third of the screen and lets go.</summary>
	public static void Flick()
	{
		Flick(Screen.height / 3f);
	}

	/// <summary>Presses on the ball, drags up by up pixels and lets go.</summary>
	public static void Flick(float up)
	{
		Vector3 start = Camera.main.WorldToScreenPoint(GameObject.Find("Ball").transform.position);
		Vector3 end = start + new Vector3(0f, up, 0f);
		EngineHost.SetMouse(start, true);
		Step();
		EngineHost.SetMouse(end, true);
		Step();
		EngineHost.SetMouse(end, false);
		Step();
	}

	/// <summary>One roll knocking down the first pins standing (or, with gutter, into the gutter), until the game moves on.</summary>
	public static void Roll(int pins, bool gutter = false)
	{
		StepUntil(() => laneReady);
		Pops.Clear();
		Sounds.Clear();
		rollComplete = false;
		Flick();
		GameObject ball = GameObject.Find("Ball");
		for (float z = 2f; z <= 16f; z += 2f)
		{
			ball.transform.position = new Vector3(0f, 0.5f, z);
			Step();
		}
		List<Pin> standing = Standing();
		if (gutter)
		{
			EngineHost.Collide(ball, GameObject.Find("GutterLeft"));
		}
		else if (pins > 0)
		{
			EngineHost.Collide(ball, standing[0].gameObject);
			foreach (Pin pin in standing.Take(pins))
			{
				if (pin != standing[0]) EngineHost.Collide(standing[0].gameObject, pin.gameObject);
				pin.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			}
		}
		Step();
		ball.transform.position = new Vector3(0f, 0.5f, 22f);
		EngineHost.Trigger(GameObject.Find("EndOfLane"), ball);
		StepUntil(() => rollComplete);
		Step();
	}

	/// <summary>Whether HUDController has moved the end-of-game screen in.</summary>
	public static bool EndScreenShown()
	{
		return GameObject.Find("EndOfGameScreen").transform.localPosition.x == -15f;
	}

	public static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<SpriteText>().Text;
	}

	/// <summary>Each frame's boxes and score, as "[ball1 ball2 (ball3) | score]", and the total.</summary>
	public static string Board()
	{
		var frames = new List<string>();
		for (int i = 1; i <= 10; i++)
		{
			string f = string.Format("Frame{0:00}/Scores/", i);
			var boxes = (i == 10 ? new[] { "Ball1", "Ball2", "Ball3" } : new[] { "Ball1", "Ball2" })
				.Select(b => Text(f + b)).Select(t => t == "" ? "." : t);
			frames.Add(string.Format("[{0} |{1,4}]", string.Join(" ", boxes), Text(f + "Frame")));
		}
		return string.Join(" ", frames) + "  Total " + Text("TotalScoreNumber");
	}
}
