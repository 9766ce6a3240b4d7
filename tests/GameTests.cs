/*
 * Runs the game through Program.Run commands and checks the scene, labels, PlayerPrefs and the
 * text printed to the console. All state lives in statics (PlayerPrefs, Time, the scene list,
 * Console), so the constructor resets what each test relies on, and every test loads a level,
 * which destroys the previous scene. Said reads and empties the captured output, letting a test
 * discard what earlier commands printed before asserting on the next ones. Each game second is 32
 * frames, and Time.time is never reset between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Plays the level scene that example/ builds, with the commands it passes on.
public class GameTests {
	/// <summary>
	/// Captures everything Console prints, including Debug.Log lines, for Said.
	/// </summary>
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every one; Carname
	/// "Car2" is the saved car the first test expects to see as texture car2.
	/// </summary>
	public GameTests() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("Carname", "Car2");
		Time.timeScale = 1;
		Social.localUser.authenticated = false;
		Console.SetOut(printed);
	}

	/// <summary>
	/// Returns null when no active Car is left, as after Escape loads the main menu.
	/// </summary>
	static CarGameplay Play(params string[] commands) {
		foreach (string command in commands)
			Program.Run(command);
		return GameObject.Find("Car")?.GetComponent<CarGameplay>();
	}

	string Said() {
		string said = printed.ToString();
		printed.GetStringBuilder().Clear();
		return said;
	}

	static string Text(string label) => GameObject.Find(label).GetComponent<UILabel>().text;
	static bool Lit(int life) => GameObject.Find("Life" + life + "_Bttn").GetComponent<UIButton>().isEnabled;
	static bool Forward(GameObject icon) => icon.transform.GetChild(0).gameObject.GetComponent<TweenScale>().forward;

	[Fact]
	public void LevelGetsReadyWithTheSavedCarAndVolumesThenStarts() {
		PlayerPrefs.SetString("SFXvoulme", "0.5");
		PlayerPrefs.SetString("Musicvoulme", "0.8");
		CarGameplay car = Play("level Level1");
		Assert.Equal("car2", car.shader1.mainTexture.name);
		Assert.Equal((0.5f, 0.8f), (MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistMasterVolume));
		// Each "wait 1" is 32 frames, so the countdown label is checked once per game second while
		// the car stays kinematic.
		foreach (string count in new[] { "3", "2", "1", "G O !" }) {
			Assert.Equal(count, Text("CountDown"));
			Assert.True(car.rigidbody.isKinematic);
			Play("wait 1");
		}
		Assert.False(car.GameReady_Panel.activeInHierarchy);
		Assert.True(car.GameScreen_Panel.activeInHierarchy && car.Car_Control.activeInHierarchy);
		Assert.False(car.rigidbody.isKinematic);
		Assert.Equal("P : 2", Text("TotalEnemy"));
	}

	[Fact]
	public void ArrowPointsAtTheClosestAreaLeft() {
		CarGameplay car = Play("level Level1", "wait 4");
		// The expected yaws are compass angles, Atan2(dx, dz), toward the nearest area still in
		// the scene: from the origin Parking1 at (20, 0) gives 90; from (0, -30) Parking2 is 10
		// away, giving 180; with it parked, Parking1 gives Atan2(20, 30), about 33.7.
		Assert.Equal(90, car.arrow.transform.eulerAngles.y);
		Play("drive 0 -30", "wait 0.3");
		Assert.Equal(180, car.arrow.transform.eulerAngles.y);
		Play("enter Parking2", "wait 0.1");
		Assert.Equal(33.7, car.arrow.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ParkingTakesTheAreaAway() {
		Play("level Level1", "wait 4", "enter Parking1");
		// GameObject.Find returns null once the area is destroyed or inactive.
		Assert.Null(GameObject.Find("Parking1"));
		Assert.Equal("P : 1", Text("TotalEnemy"));
	}

	[Fact]
	public void ParkingTheLastAreaScoresAndUnlocksTheNextLevel() {
		PlayerPrefs.SetInt("TotalScore", 1000);
		CarGameplay car = Play("level Level1", "wait 5");
		// Discards the load and countdown output so the final Contains sees only what finishing
		// the level printed.
		Said();
		Play("enter Parking1", "enter Parking2");
		Assert.Equal("Score:2490", Text("Score"));
		Assert.Equal(3490, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
		Assert.True(car.LevelComplete_Panel.activeInHierarchy);
		Assert.False(car.GameComplete_Panel.activeInHierarchy || car.GameScreen_Panel.activeInHierarchy);
		Assert.Contains("HandleInterstitialOpened", Said());
	}

	[Fact]
	public void WinningTheLastLevelSignedInReportsTheLevelAchievements() {
		// With 19 levels completed, winning Level20 is expected to raise LevelCompleted to 20 and
		// show the game-complete panel instead of level-complete.
		PlayerPrefs.SetInt("LevelCompleted", 19);
		CarGameplay car = Play("signin", "level Level20", "wait 4", "enter Parking1", "enter Parking2");
		Assert.True(car.GameComplete_Panel.activeInHierarchy);
		Assert.False(car.LevelComplete_Panel.activeInHierarchy);
		Assert.Equal(20, PlayerPrefs.GetInt("LevelCompleted"));
		string said = Said();
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_1 progress 100", said);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_2 progress 100", said);
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_3", said);
	}

	[Fact]
	public void CrashCostsALifeWithAnExplosionAndTheCollisionSprite() {
		CarGameplay car = Play("level Level1", "wait 4");
		Said();
		Play("hit Rock");
		Assert.Equal(2, car.life);
		// The explosion copy stands at the contact point, which hit places at the Rock's position.
		Assert.Equal("(-10.0, 0.0, 0.0)", GameObject.Find("explosion_asteroid 1(Clone)").transform.position.ToString());
		Assert.True(GameObject.Find("CollisionSprite").GetComponent<UISprite>().enabled);
		Assert.Equal((true, true, false), (Lit(1), Lit(2), Lit(3)));
		Assert.Contains("Handheld: vibrate", Said());
		// The sprite is expected off after 1.5 s, while the explosion copy lasts until somewhere
		// between 1.5 and 2 s.
		Play("wait 1.5");
		Assert.False(GameObject.Find("CollisionSprite").GetComponent<UISprite>().enabled);
		Assert.NotNull(GameObject.Find("explosion_asteroid 1(Clone)"));
		Play("wait 0.5");
		Assert.Null(GameObject.Find("explosion_asteroid 1(Clone)"));
		Play("hit Rock");
		Assert.Equal((true, false, false), (Lit(1), Lit(2), Lit(3)));
	}

	[Fact]
	public void LosingTheLastLifeFailsTheLevel() {
		CarGameplay car = Play("level Level1", "wait 4", "enter Parking1", "hit Rock", "hit Rock", "hit Rock");
		Assert.False(Lit(1));
		Assert.True(car.smoke.activeInHierarchy);
		Play("wait 0.2");
		Assert.Equal(4, car.rigidbody.drag);
		Play("wait 0.5");
		Assert.Equal(12, car.rigidbody.drag);
		Assert.False(car.LevelFailed_Panel.activeInHierarchy);
		Said();
		Play("wait 0.5");
		Assert.True(car.LevelFailed_Panel.activeInHierarchy);
		Assert.Equal("Score:500", Text("LFScore"));
		Assert.Contains("HandleInterstitialOpened", Said());
	}

	[Fact]
	public void TimeCutterTakesFiveSecondsAndFloatsATimerLabel() {
		CarGameplay car = Play("level Level1", "wait 4", "hit Cutter");
		// No game time is counted during the four-second countdown, so the cutter's five seconds
		// leave exactly 115.
		Assert.Equal(115, timer.timeLeft);
		Assert.Same(car.GameScreen_Panel.transform, GameObject.Find("TimerD(Clone)").transform.parent);
		Play("wait 2");
		Assert.Null(GameObject.Find("TimerD(Clone)"));
	}

	[Fact]
	public void WarningIconStandsOverTheCutterFacingTheCamera() {
		Play("level Level1");
		GameObject icon = Assert.Single(CarGameplay.icon);
		Assert.Null(GameObject.Find("Pointer"));
		Assert.Equal("(0.0, 0.7, 10.0) (0.0, 153.4, 0.0)", icon.transform.position + " " + icon.transform.eulerAngles);
		Assert.True(Forward(icon));
		Play("drive 0 -20", "wait 0.5");
		Assert.False(Forward(icon));
	}

	[Fact]
	public void TimerRunsOutToTimeUp() {
		CarGameplay car = Play("level Level1", "wait 64");
		// 64 s of frames less the 4 s countdown leaves 60 counted; 1/32 is exact in binary, so the
		// sum lands on 60 exactly.
		Assert.Equal(60, timer.timeLeft);
		Assert.False(car.Timeup_Panel.activeInHierarchy);
		Said();
		Play("wait 60");
		Assert.True(car.Timeup_Panel.activeInHierarchy);
		Assert.Contains("HandleInterstitialOpened", Said());
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeBringsTheGameBack() {
		CarGameplay car = Play("level Level1", "wait 4");
		Said();
		Play("click Pause");
		Assert.True(car.Pause_Panel.activeInHierarchy);
		Assert.False(car.GameScreen_Panel.activeInHierarchy || car.Car_Control.activeInHierarchy);
		// With timeScale 0 each frame's deltaTime is 0, which is what holds the timer and
		// countdown still while paused.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("HandleInterstitialOpened", Said());
		Play("click Resume");
		Assert.False(car.Pause_Panel.activeInHierarchy);
		Assert.True(car.GameScreen_Panel.activeInHierarchy && car.Car_Control.activeInHierarchy);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("HandleInterstitialLoaded", Said());
	}

	[Fact]
	public void CarResetStandsTheCarUprightAndLiftsIt() {
		CarGameplay car = Play("level Level1", "wait 4", "drive 5 5");
		car.transform.eulerAngles = new Vector3(30, 45, 10);
		car.rigidbody.velocity = car.rigidbody.angularVelocity = new Vector3(1, 2, 3);
		Play("click carReset");
		Assert.Equal("(5.0, 2.0, 5.0) (0.0, 45.0, 0.0)", car.transform.position + " " + car.transform.eulerAngles);
		Assert.Equal((Vector3.zero, Vector3.zero), (car.rigidbody.velocity, car.rigidbody.angularVelocity));
	}

	[Fact]
	public void BackKeyLoadsTheMainMenu() {
		Play("level Level1", "wait 4");
		Said();
		Assert.Null(Play("key Escape"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("HandleInterstitialOpened", Said());
	}

	[Fact]
	public void AdsAreRequestedShownAndSpent() {
		Play("level Level1");
		// Loading loads both ads; in the printed order the interstitial's loaded handler runs
		// before the banner's.
		Assert.Equal("HandleInterstitialLoaded event received.\nHandleAdLoaded event received.\n", Said());
		Play("wait 4");
		Assert.Equal("Banner ad YOUR_BANNER_AD_UNIT_ID shown at Top\nHandleInterstitialOpened event received\nHandleInterstitialClosing event received\n"
			+ "HandleInterstitialClosed event received\nHandleInterstitialLoaded event received.\n", Said());
		Play("click Pause", "click Resume");
		Said();
		// The first Pause shows and spends the interstitial, so the second finds it not loaded.
		Play("click Pause", "click Pause");
		Assert.EndsWith("HandleInterstitialClosed event received\nInterstitial is not ready yet.\n", Said());
	}

	[Fact]
	public void FlagStepsThroughItsTexturesAndWithoutThemDoesNothing() {
		Play("level Level1");
		Material material = GameObject.Find("Flag").GetComponent<Renderer>().material;
		ChangeTexture change = GameObject.Find("Flag").GetComponent<ChangeTexture>();
		for (int i = 0; i < 40; i++) {
			Play("wait 0.03");
			// Time.time carries over from earlier tests, so the expected texture is computed from
			// the absolute time rather than a fixed sequence.
			Assert.Same(change.textures[Mathf.FloorToInt(Time.time / change.changeInterval) % 3], material.mainTexture);
		}
		Texture last = material.mainTexture;
		// With no textures the flag keeps whatever texture it last showed.
		change.textures = new Texture[0];
		Play("wait 1");
		Assert.Same(last, material.mainTexture);
	}

	[Fact]
	public void ReplayingAnOlderLevelUnlocksNothing() {
		// LevelCompleted already above this level stays 3 when Level1 is won.
		PlayerPrefs.SetInt("LevelCompleted", 3);
		Play("level Level1", "wait 4", "enter Parking1", "enter Parking2");
		Assert.Equal(3, PlayerPrefs.GetInt("LevelCompleted"));
	}

	[Fact]
	public void ParkingEveryAreaBeforeGoCompletesNothing() {
		// Entering both areas during the countdown must not complete the level after it ends.
		CarGameplay car = Play("level Level1", "enter Parking1", "enter Parking2", "wait 5");
		Assert.False(car.LevelComplete_Panel.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleted"));
	}

	[Fact]
	public void AchievementsNeedSignInAndReportOnlyTheThresholdsReached() {
		PlayerPrefs.SetInt("TotalScore", 198000);
		Play("level Level1", "wait 4", "enter Parking1", "enter Parking2");
		// The same score reports nothing while signed out; the second run signs in first.
		Assert.DoesNotContain("achievement", Said());
		Play("signin", "level Level1", "wait 4", "enter Parking1", "enter Parking2");
		string said = Said();
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_2", said);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_3 progress 100", said);
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_4 progress 100", said);
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_5", said);
	}

	[Fact]
	public void HittingTheGroundChangesNothing() {
		CarGameplay car = Play("level Level1", "wait 4");
		Said();
		Play("hit Ground");
		// Hitting the Ground leaves lives and time alone and prints nothing.
		Assert.Equal((3, 120f, ""), (car.life, timer.timeLeft, Said()));
	}

	[Fact]
	public void WhilePausedNeitherTheCountdownNorTheTimerMoves() {
		// Pausing after one second freezes the countdown at "2"; four unpaused seconds then finish
		// the countdown, and the timer still reads 120 after the next pause.
		Play("level Level1", "wait 1", "click Pause", "wait 2");
		Assert.Equal("2", Text("CountDown"));
		Play("click Resume", "wait 3", "click Pause", "wait 2");
		Assert.Equal(120, timer.timeLeft);
	}
}
