// The start: Unity's part for one player. Reads commands from standard input, one a line, passes each on to the
// level as Unity would (the player's input, the UI buttons' clicks, physics events) and prints a status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		// The culture is set to invariant so float.Parse in the wait and drive commands and the
		// floats joined into the status line read and print with a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Run(line);
			}
			catch (Exception e) {
				// Any failing command is printed and the loop goes on, whether it is an unknown
				// word, a missing argument (an IndexOutOfRangeException, also raised by an empty
				// line) or an unparsable number; the status line still follows it.
				Console.WriteLine("cannot " + line.Trim() + ": " + e.Message);
			}
			Console.WriteLine(Status());
		}
	}

	public static void Run(string line) {
		// Splitting with RemoveEmptyEntries makes repeated spaces harmless; the first word picks
		// the action and the rest are its arguments.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
		case "pref": PlayerPrefs.SetString(w[1], w[2]); break;
		case "signin": Social.localUser.authenticated = true; break;
		case "level": Scene.Load(w[1]); break;
		case "wait":
			// Seconds become whole frames at targetFrameRate: at 32 frames a second "wait 1" runs
			// 32 frames, and "wait 0.3" runs 10, since i counts while it is below 9.6.
			for (int i = 0; i < float.Parse(w[1]) * Application.targetFrameRate; i++)
				Application.RunFrame();
			break;
		// Moving the car carries its child objects along, because the Transform position setter
		// shifts every child by the same amount.
		case "drive": Find("Car").transform.position = new Vector3(float.Parse(w[1]), 0, float.Parse(w[2])); break;
		case "hit":
			GameObject other = Find(w[1]);
			// The single contact point sits at the struck object's position, so "hit Rock" reports
			// a contact at (-10, 0, 0); no frame is run.
			ContactPoint contact = new ContactPoint { point = other.transform.position };
			Find("Car").SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { contact } });
			break;
		case "enter": Find("Car").SendMessage("OnTriggerEnter", Find(w[1]).GetComponent<Collider>()); break;
		case "click": Find("Car").SendMessage(w[1]); break;
		case "key":
			// The frame runs right away because RunFrame clears the pressed key at its end, so
			// only that frame's Update sees it.
			Input.Press(Enum.Parse<KeyCode>(w[1]));
			Application.RunFrame();
			break;
		default: throw new ArgumentException("unknown command");
		}
	}

	/// <summary>
	/// GameObject.Find skips inactive and destroyed objects; throwing here turns a missing name
	/// into a "cannot" line instead of a null dereference later.
	/// </summary>
	static GameObject Find(string name) {
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	// What the player sees: a hidden label or button reads "-".
	static string Show<T>(string name, Func<T, object> read) where T : Component {
		GameObject shown = GameObject.Find(name);
		return shown == null ? "-" : read(shown.GetComponent<T>()).ToString();
	}

	static string Status() {
		string level = "[" + Application.loadedLevelName + "]";
		GameObject car = GameObject.Find("Car");
		// Before any level, and after a level change that builds no car, the line is just the
		// level name and "no level".
		if (car == null)
			return level + " no level";
		CarGameplay g = car.GetComponent<CarGameplay>();
		GameObject[] panels = { g.GameReady_Panel, g.GameScreen_Panel, g.Car_Control, g.LevelComplete_Panel, g.LevelFailed_Panel, g.Timeup_Panel, g.Pause_Panel, g.GameComplete_Panel };
		string labels = string.Join(" | ", new[] { "CountDown", "TotalEnemy", "Score", "LFScore" }.Select(n => n + " " + Show<UILabel>(n, l => l.text)));
		string buttons = string.Join(" ", Enumerable.Range(1, 3).Select(i => Show<UIButton>("Life" + i + "_Bttn", b => b.isEnabled)));
		string icons = string.Join(" ", CarGameplay.icon.Select(i => i.transform.GetChild(0).gameObject.GetComponent<TweenScale>().forward ? "forward" : "reverse"));
		return level + " shown " + string.Join(",", panels.Where(p => p.activeInHierarchy).Select(p => p.name)) + " | " + labels
			+ " | time " + (int)timer.timeLeft + " | life " + g.life + " buttons " + buttons
			+ " | CollisionSprite " + Show<UISprite>("CollisionSprite", s => s.enabled)
			+ " | explosion " + (GameObject.Find("explosion_asteroid 1(Clone)") != null) + " | TimerD copy " + (GameObject.Find("TimerD(Clone)") != null)
			+ " | car " + g.shader1.mainTexture?.name + " at " + car.transform.position + " angles " + car.transform.eulerAngles + " kinematic " + g.rigidbody.isKinematic
			+ " | arrow yaw " + g.arrow.transform.eulerAngles.y + " | icons " + icons + " | timeScale " + Time.timeScale
			+ " | TotalScore " + PlayerPrefs.GetInt("TotalScore") + " LevelCompleted " + PlayerPrefs.GetInt("LevelCompleted")
			+ " | volumes " + MasterAudio.MasterVolumeLevel + " " + MasterAudio.PlaylistMasterVolume
			+ " | flag " + GameObject.Find("Flag").GetComponent<Renderer>().material.mainTexture?.name;
	}
}
