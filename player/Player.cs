using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: it does the part of Unity's player. It boots the scenes, reads one command a line,
/// turns it into input and frames, and prints the screen after each.
/// </summary>
public static class Player {
	const float FrameTime = 1f / 30;
	const string Usage = "commands: tap ROW COL | click NAME | back | wait SECONDS";

	public static void Main() {
		Start(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Console.WriteLine(Usage);
		Console.WriteLine(Screen());
		string line;
		while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line));
	}

	/// <summary>
	/// Loads the first scene, with the saved preferences kept in prefsPath.
	/// </summary>
	public static void Start(string prefsPath) {
		Engine.Boot(prefsPath, Scenes.All);
	}

	/// <summary>
	/// Runs one command, then one frame, or the frames of a wait; returns the screen.
	/// </summary>
	public static string Do(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (words.Length > 0 ? words[0] : "") {
			case "tap" when words.Length == 3 && int.TryParse(words[1], out int row) && int.TryParse(words[2], out int col):
				ItemScript tile = Object.FindObjectsOfType<ItemScript>().FirstOrDefault(t => t.GetPos().x == row && t.GetPos().y == col);
				if (!tile)
					return "no tile at " + row + " " + col;
				Press(tile.gameObject);
				break;
			case "click" when words.Length == 2:
				UIButtonMessage button = Object.FindObjectsOfType<UIButtonMessage>().FirstOrDefault(b => b.name == words[1]);
				if (!button)
					return "no button " + words[1] + " on screen";
				Press(button.gameObject);
				break;
			case "back" when words.Length == 1:
				Engine.keyUp = KeyCode.Escape;
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				frames = (int)Math.Round(seconds / FrameTime);
				break;
			default:
				return Usage;
		}
		string scene = Application.loadedLevelName;
		for (int i = 0; i < frames && !Engine.hasQuit; i++) {
			scene = Application.loadedLevelName;
			Engine.Frame(FrameTime);
		}
		// A scene that the last frame loaded is shown once it has started, as Unity first draws it.
		if (scene != Application.loadedLevelName && !Engine.hasQuit)
			Engine.Frame(FrameTime);
		return Engine.hasQuit ? "the game quit" : Screen();
	}

	/// <summary>
	/// A touch as NGUI delivers it: pressed, released, clicked.
	/// </summary>
	static void Press(GameObject target) {
		target.SendMessage("OnPress", true);
		target.SendMessage("OnPress", false);
		target.SendMessage("OnClick");
	}

	/// <summary>
	/// The scene, the active labels, sliders and buttons, and the board, top row first.
	/// </summary>
	public static string Screen() {
		var screen = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
			screen.Append(label.name + ": " + string.Join(" | ", label.text.Split('\n').Select(l => l.Trim()).Where(l => l != "")) + "\n");
		foreach (UISlider slider in Object.FindObjectsOfType<UISlider>())
			screen.Append(slider.name + ": " + slider.value.ToString("0.###", CultureInfo.InvariantCulture) + "\n");
		screen.Append("buttons: " + string.Join(" ", Object.FindObjectsOfType<UIButtonMessage>().Select(b => b.name)) + "\n");
		GamePlay game = Object.FindObjectsOfType<GamePlay>().FirstOrDefault();
		if (game && game.hudGame.hudWindow.activeInHierarchy) {
			LevelDetail level = game.listLevel[game.idxTestLevel];
			var tiles = new Dictionary<(float, float), ItemScript>();
			foreach (ItemScript tile in Object.FindObjectsOfType<ItemScript>())
				tiles[(tile.GetPos().x, tile.GetPos().y)] = tile;
			for (int row = level.row; row >= 1; row--) {
				screen.Append("row " + row + ":");
				for (int col = 1; col <= level.col; col++)
					screen.Append(" " + (tiles.TryGetValue((row, col), out ItemScript tile) ? Cell(tile) : ".").PadLeft(3));
				screen.Append("\n");
			}
		}
		return screen.ToString().TrimEnd();
	}

	/// <summary>
	/// The tile's type, '*' while blinking hides it, '!' while it is selected.
	/// </summary>
	static string Cell(ItemScript tile) {
		return tile.name + (tile.GetComponent<UISprite>().enabled ? "" : "*") + (tile.selectedObj.activeSelf ? "!" : "");
	}
}
