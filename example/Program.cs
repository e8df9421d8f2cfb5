/*
 * Boots the game into its menu, enters the first alley and plays each argument as one roll through
 * Player, printing the scoreboard, pops and sounds after every roll. Once the game has ended it
 * waits for the end screen and prints any unlock and the totals, then goes back to the menu and
 * prints the saved round scores. A bad argument ends the run with exit code 2 before that roll.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays a game from the menu: each argument is one roll, the number of pins it knocks down, or g
/// for a gutter ball. Prints what the screen shows after each roll, and the end of the game.
/// </summary>
public static class Program
{
	const string Usage = "usage: dotnet run --project example -- ROLL... (each ROLL a number of pins still standing, or g for a gutter ball)";

	public static int Main(string[] args)
	{
		Player.Boot();
		Console.WriteLine("Menu: " + UIPanelManager.instance.CurrentPanel.name);
		Player.StartAlley();
		Console.WriteLine(Application.loadedLevelName + ": " + Player.Board());
		for (int i = 0; i < args.Length; i++)
		{
			int pins = 0;
			bool gutter = args[i] == "g";
			// A roll is refused once the game has ended, or unless it is g or a whole number from
			// 0 up to the pins still standing; with 3 standing, "4" exits with code 2.
			if (Player.GameOver || !(gutter || int.TryParse(args[i], out pins) && pins >= 0 && pins <= Player.Standing().Count))
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			Player.Roll(gutter ? 0 : pins, gutter);
			Console.WriteLine(string.Format("Roll {0,2}: {1,-2} {2}", i + 1, args[i], Player.Board()));
			Console.WriteLine(string.Format("          pops: {0}; sounds: {1}", string.Join(", ", Player.Pops), string.Join(", ", Player.Sounds)));
		}
		if (Player.GameOver) EndOfGame();
		return 0;
	}

	static void EndOfGame()
	{
		UIPanelBase dialog = GameObject.Find("UnlockedDialog").GetComponent<UIPanelBase>();
		bool shown = false;
		// Steps until the end screen slides in; shown keeps the dialog's state from the frame
		// before, so the unlock is printed once each time the dialog turns from hidden to shown.
		Player.StepUntil(() =>
		{
			if (dialog.IsShowing && !shown) Console.WriteLine(string.Format("Unlocked {0}: {1}", Player.Text("UnlockItemTypeText"), Player.Text("UnlockItemText")));
			shown = dialog.IsShowing;
			return Player.EndScreenShown();
		});
		GameObject.Find("RunningTotal").SendMessage("SetPoints");
		Console.WriteLine(string.Format("Game over: {0} points. Running total {1} points, {2} games played.",
			Player.Text("TotalScoreNumber"), Player.Text("EndOfGameScreen/PointsText"), PlayerPrefs.GetInt("TotalGames")));
		Player.Tap("HUD", "Menu");
		Player.Step(2);
		var scores = new System.Collections.Generic.List<string>();
		for (int i = 1; i <= 10; i++) scores.Add(Player.Text(string.Format("Round{0:00}/RoundNumber", i)));
		Console.WriteLine("Menu: " + UIPanelManager.instance.CurrentPanel.name + "; " + Player.Text("ScoreText") + ": " + string.Join(" ", scores).Trim());
	}
}
