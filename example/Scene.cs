// Unity's part: the level scene, built in code as Unity would load it from a level's scene file.
using UnityEngine;

public static class Scene {
	// Loads the level scene as levelName and runs its first frame.
	public static CarGameplay Load(string levelName) {
		// LoadLevel first destroys every object of the previous scene, so each load starts from an
		// empty scene; PlayerPrefs, Time and static fields such as timer.timeLeft carry over.
		Application.LoadLevel(levelName);
		GameObject car = new GameObject("Car");
		car.AddComponent<Rigidbody>();
		CarGameplay gameplay = car.AddComponent<CarGameplay>();
		car.AddComponent<timer>();
		gameplay.carTexture = Textures("car");
		gameplay.shader1 = new Material();
		// Arrow and Smoke are children of the car so they move with it.
		gameplay.arrow = Add("Arrow", car);
		gameplay.smoke = Add("Smoke", car);
		gameplay.smoke.SetActive(false);
		// The prefab lives in the scene itself; its copies get the "(Clone)" suffix that the
		// status line and tests look for.
		gameplay.partical_prefab = new GameObject("explosion_asteroid 1");

		// The labels below sit under these panels, so GameObject.Find, and the status line with
		// it, reaches a label only while its panel is active.
		GameObject screen = gameplay.GameScreen_Panel = new GameObject("GameScreen_Panel");
		gameplay.LevelComplete_Panel = new GameObject("LevelComplete_Panel");
		gameplay.LevelFailed_Panel = new GameObject("LevelFailed_Panel");
		gameplay.Timeup_Panel = new GameObject("Timeup_Panel");
		gameplay.Pause_Panel = new GameObject("Pause_Panel");
		gameplay.GameComplete_Panel = new GameObject("GameComplete_Panel");
		gameplay.GameReady_Panel = new GameObject("GameReady_Panel");
		gameplay.Car_Control = new GameObject("Car_Control");
		for (int i = 1; i <= 3; i++) {
			GameObject life = Add("Life" + i + "_Bttn", screen);
			life.AddComponent<UIButton>();
			life.AddComponent<TweenScale>();
		}
		GameObject timerD = Add("TimerD", screen);
		timerD.AddComponent<UILabel>();
		timerD.AddComponent<TweenPosition>();
		timerD.AddComponent<TweenAlpha>();
		Add("CollisionSprite", screen).AddComponent<UISprite>();
		Add("TotalEnemy", screen).AddComponent<UILabel>();
		Add("Score", gameplay.LevelComplete_Panel).AddComponent<UILabel>();
		Add("LFScore", gameplay.LevelFailed_Panel).AddComponent<UILabel>();
		Add("CountDown", gameplay.GameReady_Panel).AddComponent<UILabel>();

		GameObject cameraA = new GameObject("Main CameraA");
		cameraA.AddComponent<Camera>();
		cameraA.transform.position = new Vector3(10, 10, -10);
		new GameObject("Main CameraM").AddComponent<Camera>().enabled = false;
		GameObject icon = Add("Icon", new GameObject("Pointer"));
		icon.AddComponent<TweenScale>();
		icon.AddComponent<TweenPosition>();

		// Parking1 is 20 units from the car's starting origin and Parking2 is 40, so Parking1 is
		// the nearer one at the start.
		Place("Parking1", "ParkingArea", 20, 0);
		Place("Parking2", "ParkingArea", 0, -40);
		Place("Cutter", "CutTimer", 0, 10);
		Place("Rock", "Collision", -10, 0);
		Place("Ground", "ground", 0, 0);
		GameObject flag = Place("Flag", "Untagged", 0, 20);
		flag.AddComponent<Renderer>();
		flag.AddComponent<ChangeTexture>().textures = Textures("flag");
		// One frame runs here so Start is called on the new behaviours, which is where timer
		// resets timeLeft to levelTime.
		Application.RunFrame();
		return gameplay;
	}

	static GameObject Add(string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// Each placed object gets a Collider, which the enter command passes as the trigger argument.
	/// </summary>
	static GameObject Place(string name, string tag, float x, float z) {
		GameObject placed = new GameObject(name) { tag = tag };
		placed.transform.position = new Vector3(x, 0, z);
		placed.AddComponent<Collider>();
		return placed;
	}

	/// <summary>
	/// Three textures named after the prefix, for example car1, car2 and car3.
	/// </summary>
	static Texture[] Textures(string name) {
		return new[] { new Texture { name = name + "1" }, new Texture { name = name + "2" }, new Texture { name = name + "3" } };
	}
}
