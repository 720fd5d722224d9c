// The start: a console host that does Unity's part. It builds the game's scenes, loads the
// bootstrap scene "Application" and plays by the commands typed on standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	static void Main() {
		// PlayerPrefs are read from PlayerPrefs.txt in the working folder and rewritten on each
		// SetInt, so settings carry over to the next run.
		Engine.Reset("PlayerPrefs.txt");
		Scenes.Register();
		Engine.Load("Application");
		string line;
		// Stops at the end of input or once Application.Quit has set Engine.Quit, which also cuts
		// a running wait short.
		while (!Engine.Quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length == 3 && words[0] == "press") {
					Find(words[1]).SendMessage(words[2]);
				} else if (words.Length == 3 && words[0] == "touch") {
					Engine.Touch(Find(words[1]), Find(words[2]));
				} else if (words.Length == 2 && words[0] == "wait") {
					// InvariantCulture reads "0.5" the same in every locale. Run rounds to whole
					// 0.05 s frames, so "wait 0.12" plays 2 frames.
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				} else if (words.Length == 2 && words[0] == "key") {
					Engine.Press(Enum.Parse<KeyCode>(words[1]));
				} else if (words.Length == 1 && words[0] == "look") {
					// Only active roots are shown, and Look skips inactive children, so hidden
					// windows and despawned pool items stay out of the list.
					foreach (GameObject go in Engine.Objects.Where(go => go.transform.parent == null && go.activeSelf)) {
						Look(go, "");
					}
				} else if (words.Length > 0) {
					Console.WriteLine("commands: wait SECONDS | press OBJECT METHOD | key Escape | touch OBJECT OTHER | look");
				}
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	static GameObject Find(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) {
			throw new ArgumentException("no active object named " + name);
		}
		return go;
	}

	static void Look(GameObject go, string indent) {
		string shown = indent + go.name;
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) {
			shown += " text=\"" + label.text + "\"";
		}
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null) {
			shown += " value=" + bar.value.ToString(CultureInfo.InvariantCulture);
		}
		UITweener tween = go.GetComponent<UITweener>();
		if (tween != null) {
			shown += " tween=" + tween.direction;
		}
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) {
			shown += " clip=" + audio.clip.name + (audio.isPlaying ? " playing" : "");
		}
		Console.WriteLine(shown);
		foreach (Transform t in go.transform) {
			if (t.gameObject.activeSelf) {
				Look(t.gameObject, indent + "  ");
			}
		}
	}
}
