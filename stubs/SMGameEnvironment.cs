// Stand-in for the SMGameEnvironment scene manager plug-in: LoadScreen loads the scene with Application.LoadLevel.
using UnityEngine;

public class SMGameEnvironment {
	public static readonly SMGameEnvironment Instance = new SMGameEnvironment();
	public readonly SMSceneManager SceneManager = new SMSceneManager();
}

public class SMSceneManager {
	public void LoadScreen(string screenName) {
		Application.LoadLevel(screenName);
	}
}
