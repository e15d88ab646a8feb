/*
 * Turns one typed line into player input or elapsed time. The stick command sets the two movement
 * axes; press, release and tap drive Grab, Interact or Dash; key presses F1 or F2; anim calls one
 * of three animation-event methods; wait steps frames; state prints a report. Only tap, key and
 * wait advance time, each in frames of 0.02 s, so stick and press changes act on the next stepped
 * frame. A command with an unknown word, a wrong word count or a bad argument prints "unknown
 * command".
 */
using System;
using System.Globalization;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Typed commands, one a line, that feed the player's input and step frames of 0.02 s.
/// </summary>
public static class Session
{
	public const float FrameTime = 0.02f;
	private static readonly string[] Buttons = { "Grab", "Interact", "Dash" };

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		Player input = ReInput.players.GetPlayer(0);
		// A name exists only when the line has exactly two words.
		string name = words.Length == 2 ? words[1] : null;
		float x = 0f, y = 0f;
		// Parsing uses the invariant culture, so "0.5" parses in any locale; any other word count
		// or a non-number makes stick false.
		bool stick = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);
		switch (words[0])
		{
			case "stick" when stick:
				input.SetAxis("MoveHor", x);
				input.SetAxis("MoveVer", y);
				break;
			case "press" when Buttons.Contains(name):
			case "release" when Buttons.Contains(name):
				// One shared body serves press and release; the command word picks the button
				// state.
				input.SetButton(name, words[0] == "press");
				break;
			case "tap" when Buttons.Contains(name):
				input.SetButton(name, true);
				// The button is down for exactly one stepped frame, then released.
				Engine.Step(FrameTime);
				input.SetButton(name, false);
				break;
			case "key" when name == "F1" || name == "F2":
				// The guard admits only F1 or F2, so the parse cannot fail; the key counts as down
				// for the one frame stepped, since each step clears pressed keys.
				Engine.PressKey(Enum.Parse<KeyCode>(name));
				Engine.Step(FrameTime);
				break;
			case "anim" when name == "LockInputs" || name == "UseAction" || name == "UnlockInputs":
				PlayerAnimationEvents events = Garden.Player.GetComponent<PlayerAnimationEvents>();
				// Calls the named method by reflection, as an animation event would, without
				// stepping a frame.
				events.GetType().GetMethod(name).Invoke(events, null);
				break;
			case "wait" when name != null && Number(name, out float seconds):
				Wait(seconds);
				break;
			case "state" when words.Length == 1:
				PrintState();
				break;
			default:
				Console.WriteLine($"unknown command: {line}");
				break;
		}
	}

	public static void Wait(float seconds)
	{
		// For example, 1 s gives 50 frames; a negative time, or one under half a frame, steps
		// none.
		double frames = Math.Round(seconds / FrameTime);
		for (int frame = 0; frame < frames; frame++)
		{
			Engine.Step(FrameTime);
		}
	}

	private static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	private static void PrintState()
	{
		PlayerActor player = Garden.Player;
		Console.WriteLine($"scene {SceneManager.GetActiveScene().name}");
		Console.WriteLine($"player {player.transform.position} facing {player.transform.forward}");
		InteractableItem held = player.Inventory.HoldingItem;
		Console.WriteLine($"holding {(held == null ? "nothing" : held.ItemType.ToString())}");
		GridTile target = player.TargetTile.CurrentTile;
		// Any colour other than pure red prints as white.
		string marker = player.TargetTile.TargetTileGameObject.material.color.Equals(Color.red) ? "red" : "white";
		Console.WriteLine($"target {(target == null ? "none" : target.gameObject.name)} marker {marker}");
		foreach (GridTile tile in Garden.Tiles)
		{
			// Only occupied tiles get a line.
			if (!tile.IsFree)
			{
				string item = tile.Interactable == null ? "none" : tile.Interactable.ItemType.ToString();
				string hole = tile.Hole == null ? "none" : tile.Hole.alreadyGrounded ? "covered" : "open";
				Console.WriteLine($"{tile.gameObject.name} item {item} hole {hole}");
			}
			// Plant lines do not depend on IsFree; any tile whose hole holds a plant gets one.
			if (tile.Hole != null && tile.Hole.ThisPlant != null)
			{
				UIPlantStats stats = tile.Hole.ThisPlant.PlantStats;
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "plant on {0} {1} progress {2:F2} water {3:F2} warning {4}",
					tile.gameObject.name, tile.Hole.ThisPlant.LifePhase, stats.ProgressBarSlider.value, stats.WaterBarSlider.value, stats.WaterWarningIcon.enabled ? "on" : "off"));
			}
		}
		// Counts every active PoolableObject, smoke puffs included.
		Console.WriteLine($"dirt puffs active {UnityEngine.Object.FindObjectsOfType<PoolableObject>().Length}");
		// Card and timer lines appear only while a mission manager exists.
		if (MissionManager.Instance != null)
		{
			foreach (MissionTaskStatus status in MissionManager.Instance.TaskStatuses)
			{
				Console.WriteLine($"card {status.UICard.CounterText.text} check {(status.UICard.Check.activeSelf ? "on" : "off")}");
			}
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time left {0:F1}", MissionManager.Instance.TimeLeft));
		}
		Console.WriteLine($"camera {Garden.Camera.transform.position} forward {Garden.Camera.transform.forward} fov {Garden.Camera.fieldOfView}");
	}
}
