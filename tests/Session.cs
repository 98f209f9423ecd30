using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started by the player, with preferences of its own and Debug.Log captured.
/// </summary>
public abstract class Session : IDisposable {
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter log = new StringWriter();

	protected Session() {
		Console.SetOut(log);
		Player.Start(prefs);
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	protected string Log => log.ToString();

	/// <summary>
	/// Starts the program again, on the same saved preferences.
	/// </summary>
	protected void Restart() {
		Player.Start(prefs);
	}

	/// <summary>
	/// Runs the commands; returns the last screen.
	/// </summary>
	protected static string Do(params string[] commands) {
		string screen = null;
		foreach (string command in commands)
			screen = Player.Do(command);
		return screen;
	}

	/// <summary>
	/// Saves the board (rows top first, a digit a tile, '.' empty, missing rows and cells empty)
	/// as the game's saved progress at that level, then continues it from the menu.
	/// </summary>
	protected static string Resume(int level, params string[] rows) {
		rows = Enumerable.Repeat("", 8 - rows.Length).Concat(rows).Reverse().ToArray();
		PlayerPrefs.SetString("DataMap", string.Concat(rows.Select(row => string.Concat(row.PadRight(11, '.').Select(c => c == '.' ? "-1 " : c + " ")))));
		PlayerPrefs.SetInt("PassLevel", level);
		foreach (string key in new[] { "Mode", "Search", "Swap" }) {
			if (!PlayerPrefs.HasKey(key))
				PlayerPrefs.SetInt(key, key == "Mode" ? 1 : 5);
		}
		return Do("wait 3.1", "click Continue", "wait 3.1");
	}

	/// <summary>
	/// The board on the screen, rows top first, as Resume takes it.
	/// </summary>
	protected static string[] Board(string screen) {
		return Regex.Matches(screen, @"row \d+:(.*)").Select(m => string.Concat(m.Groups[1].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries))).ToArray();
	}

	/// <summary>
	/// The type of each tile on the screen's board.
	/// </summary>
	protected static int[] Tiles(string screen) {
		return Regex.Matches(screen, @"row \d+:(.*)").SelectMany(m => Regex.Matches(m.Groups[1].Value, @"\d+")).Select(m => int.Parse(m.Value)).ToArray();
	}

	protected static string Line(string screen, string name) {
		return Regex.Match(screen, "^" + name + ": (.*)$", RegexOptions.Multiline).Groups[1].Value;
	}
}
