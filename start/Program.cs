using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start program: it does the engine's part. It builds the scene named as its argument ("Main"
/// when none), runs frames and reads one command a line from standard input until its end or
/// Application.Quit. PlayerPrefs live in the file that BUTIFARRA_PREFS names (butifarra-prefs.txt
/// by default), so a second run finds the first run's choices.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		PlayerPrefs.path = Environment.GetEnvironmentVariable("BUTIFARRA_PREFS") ?? "butifarra-prefs.txt";
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "Main");
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line.Trim());
			} catch (Exception e) {
				Console.WriteLine("error: " + e);
			}
		}
		Engine.Shutdown();
	}

	/// <summary>
	/// frames N | wait SECONDS | show | click TEXT | click #K | click X Y | type N TEXT |
	/// type PATH TEXT | touch X Y began|moved|ended | press PATH | key NAME. Each input takes one
	/// frame.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split(' ');
		string rest = words.Length > 1 ? line.Substring(words[0].Length + 1) : string.Empty;
		float x, y;
		int field;
		switch (words[0]) {
		case "":
			return;
		case "frames":
			for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--) {
				Engine.Frame();
			}
			return;
		case "wait":
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		case "show":
			Console.Write(Engine.Show());
			return;
		case "click":
			if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				Engine.Click(x, y);
			} else if (rest.StartsWith("#")) {
				Engine.ClickControl(int.Parse(rest.Substring(1)));
			} else {
				Engine.Click(rest);
			}
			break;
		case "type":
			string text = words.Length > 2 ? rest.Substring(words[1].Length + 1) : string.Empty;
			if (int.TryParse(words[1], out field)) {
				Engine.Type(field, text);
			} else if (!Engine.Write(words[1], text)) {
				Console.WriteLine("no input field " + words[1]);
			}
			break;
		case "touch":
			Engine.Touch(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture),
				(TouchPhase) Enum.Parse(typeof(TouchPhase), words[3], true));
			break;
		case "press":
			if (!Engine.Press(rest)) {
				Console.WriteLine("no button " + rest);
			}
			break;
		case "key":
			Engine.Key((KeyCode) Enum.Parse(typeof(KeyCode), rest, true));
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return;
		}
		Engine.Frame();
	}
}
