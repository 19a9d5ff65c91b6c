// The host: plays Unity's part. It boots the game on the engine stand-in, then reads commands
// from standard input, one a line, and prints the scene and its labels after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Any first argument other than exactly "freemium" (case-sensitive), or no argument, gives
		// the premium model.
		bool freemium = args.Length > 0 && args[0] == "freemium";
		Scenes.Start(freemium ? gameINFO.paymentModel.FREEMIUM : gameINFO.paymentModel.PREMIUM);
		PrintScreen();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			// Blank and '#' lines are skipped before echoing, so they print neither the command
			// nor the screen.
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			Run(line);
			PrintScreen();
		}
	}

	static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// words[0] always exists here because the caller drops empty lines; rest is everything
		// after the command word.
		string rest = line.Substring(words[0].Length).Trim();
		float x, y;
		switch (words[0]) {
		case "wait":
			Host.Run(Number(rest));
			return;
		case "key":
			// A key name that KeyCode doesn't define makes Enum.Parse throw out of Run.
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
			Host.Frame();
			return;
		case "tap":
			// Two trailing numbers count as X Y only if a name remains: "tap big button 10 20"
			// moves the mouse and taps "big button".
			if (words.Length > 3 && float.TryParse(words[words.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				Host.SetMouse(x, y);
				rest = string.Join(" ", words.Skip(1).Take(words.Length - 3));
			}
			WithObject(rest, Host.Tap);
			return;
		case "touch":
			WithObject(rest, Host.TriggerEnter);
			return;
		case "send":
			if (words.Length < 3) {
				// Too few words falls through to the usage line.
				break;
			}
			WithObject(words[1], go => {
				// Without an argument the message is sent with null.
				go.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				Host.Frame();
			});
			return;
		}
		Console.WriteLine("commands: tap NAME [X Y] | send NAME MESSAGE [ARG] | key KEY | wait SECONDS | touch NAME");
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void WithObject(string name, Action<GameObject> action)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) {
			Console.WriteLine("no active object named " + name);
			return;
		}
		action(go);
	}

	/// <summary>The scene's name, then every active label that isn't faded out as name: text.</summary>
	static void PrintScreen()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) {
			// Labels faded to alpha 0 are left out.
			if (label.alpha > 0f) {
				Console.WriteLine("  " + label.name + ": " + label.text);
			}
		}
		GameObject player = GameObject.FindWithTag("Player");
		if (player != null) {
			Console.WriteLine("  (" + player.name + " at " + player.transform.position + ")");
		}
	}
}
