// The start. It does the engine's part, on the stand-in in stubs/UnityEngine: builds the levels
// (Levels.cs), reads commands from standard input, one a line, feeds the mouse and keys, runs frames
// and prints what the scripts log and a status line after each run.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	const string NOT_UNDERSTOOD_MSG = "Not understood: ";

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Start(Levels.Build, 0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) {
				continue;
			}
			try {
				Command(words);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine(NOT_UNDERSTOOD_MSG + line);
			}
		}
	}

	static void Command(string[] words) {
		switch (words[0]) {
		case "mouse":
			Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
			break;
		case "press":
		case "release":
			Input.SetMouseButton(words[0] == "press");
			break;
		case "escape":
			Input.PressKey(KeyCode.Escape);
			break;
		case "level":
			int level = int.Parse(words[1]);
			if (level < 0 || level >= Levels.COUNT) {
				throw new FormatException();
			}
			Application.LoadLevel(level);
			break;
		case "run":
			for (int i = int.Parse(words[1]); i > 0; i--) {
				Engine.Frame();
			}
			Console.WriteLine(Status());
			break;
		default:
			throw new FormatException();
		}
	}

	static string Status() {
		string status = string.Format("t={0:F2} level {1}", Time.time, Application.loadedLevel);
		GameObject player = GameObject.Find("Player");
		if (player != null) {
			PlayerInfo info = player.GetComponent<PlayerInfo>();
			status += string.Format(" | player {0} speed {1:F2} target {2} | couple {3} joining {4} dance {5} fish {6} | boost {7:F2}",
				player.transform.position, player.rigidbody.velocity.magnitude,
				info.Target == null ? "none" : info.Target.name, info.Couple, info.Joining,
				info.GoingToDanceFloor, info.AnglerFish != null, info.GetSpeedBoost());
		}
		GameObject counter = GameObject.Find("WakeCounter");
		if (counter != null) {
			status += " | wakes " + counter.GetComponent<WakeCounterInfo>().GetWoken() + " asleep: "
				+ string.Join(",", UnityEngine.Object.FindObjectsOfType<Wakable>().Where(w => w.sleeping).Select(w => w.name));
		}
		status += " | camera " + Camera.main.transform.position + " | tracks "
			+ string.Join(" ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Select(a => a.volume.ToString("F2")));
		// The first copy of the background is the main tile.
		GameObject tile = GameObject.Find("background(Clone)");
		GameObject comet = GameObject.Find("comet");
		CameraFadeBehavior fade = Camera.main.GetComponent<CameraFadeBehavior>();
		if (tile != null) {
			status += string.Format(" | tile {0} comet {1} fade {2:F2}", tile.transform.position, comet.transform.position, fade.Alpha);
		}
		return status;
	}
}
