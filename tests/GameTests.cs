/*
 * Plays scenes as a player would. Each test loads a scene by index, then sends command lines
 * through Program.Command, so clicks, touches and frames follow the console's path. Engine state
 * is static and outlives a test, so the constructor resets it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test loads a scene through the start's build settings and plays it by the start's commands.
public class GameTests {
	public GameTests () {
		// xUnit builds a new instance for each test, so this reset runs before every one.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		Input.acceleration = Vector3.zero;
		PlayerLoop.quit = false;
		Scenes.BuildSettings ();
	}

	static void Start (int scene, params string[] commands) {
		// Loads at once instead of through the pending index; each later command then ends with
		// LoadPending.
		PlayerLoop.Load (scene);
		Play (commands);
	}

	static void Play (params string[] commands) {
		foreach (string c in commands)
			Program.Command (c);
	}

	/// <summary>
	/// Finds the first object of that name in the current scene; objects from an earlier scene are
	/// no longer in the list.
	/// </summary>
	static GameObject Obj (string name) => PlayerLoop.objects.First (o => o.name == name);
	static T Get<T> (string name) where T : Component => Obj (name).GetComponent<T> ();
	static CarController Car => Get<CarController> ("car");
	static int Level => Application.loadedLevel;

	[Fact]
	public void MainMenuButtonsOpenTheirScenesAndExit () {
		Start (0, "click mainmenu.levelselection");
		Assert.Equal (1, Level);
		Play ("click mainmenu.back", "click mainmenu.carselection");
		Assert.Equal (2, Level);
		Play ("click mainmenu.back", "click mainmenu.controls");
		Assert.Equal ("carcontrols", PlayerLoop.scenes [Level].name);
		Play ("click controls.back", "click mainmenu.exitscreen");
		Assert.Equal (0, Level);
		// Quit only raises the flag, so the menu scene stays loaded.
		Assert.True (PlayerLoop.quit);
	}

	[Fact]
	public void TapOnPlayTriggerOpensLevelSelectionButTapBesideItDoesNot () {
		// (400, 240) is the centre of the 800 × 480 screen, and its ray hits the playtrigger;
		// (100, 100) points well off to one side.
		Start (0, "touch 100 100", "frames 1");
		Assert.Equal (0, Level);
		Play ("touch 400 240", "frames 1");
		Assert.Equal (1, Level);
	}

	[Fact]
	public void LevelOneShowsLoadingTextAndLockedLevelsNeedExactly100 () {
		Start (1);
		// Called directly, so no LoadPending has run yet and the loading text can be checked while
		// scene 1 is still loaded.
		Obj ("levelmenu").GetComponent<loadinglevel> ().level1 ();
		Assert.True (Obj ("loadingtext").activeSelf);
		PlayerLoop.LoadPending ();
		Assert.Equal (4, Level);
		// Only exactly 100 unlocks a level, so 101 leaves level 3 locked and both clicks stay in
		// scene 1.
		PlayerPrefs.SetInt ("Level3", 101);
		Start (1, "click loadinglevel.level2", "click loadinglevel.level3");
		Assert.Equal (1, Level);
		Assert.False (Obj ("loadingtext").activeSelf);
		PlayerPrefs.SetInt ("Level2", 100);
		Play ("click loadinglevel.level2");
		Assert.Equal (5, Level);
		PlayerPrefs.SetInt ("Level3", 100);
		Start (1, "click loadinglevel.level3");
		Assert.Equal (6, Level);
	}

	[Fact]
	public void LockColoursAreReadEveryFrame () {
		// One frame runs first, because the colours are set while a frame runs.
		Start (1, "frames 1");
		Assert.Equal (Color.blue, Get<Text> ("level1button").color);
		Assert.Equal (Color.gray, Get<Text> ("level2button").color);
		Assert.Equal (Color.gray, Get<Text> ("level3button").color);
		PlayerPrefs.SetInt ("Level2", 100);
		Play ("frames 1");
		Assert.Equal (Color.blue, Get<Text> ("level2button").color);
	}

	[Fact]
	public void SelectedColourPaintsPreviewAndLevelCar () {
		Start (2, "frames 1", "click carselection.SelectCarColor");
		Assert.NotEqual (Vector3.zero, Obj ("turntable").transform.eulerAngles);
		Color picked = Get<Renderer> ("carbody").material.color;
		Assert.Equal (picked.g, PlayerPrefs.GetFloat ("carcolorG"));
		// Prefs outlive a load, which clears only objects and coroutines, so the level's car body
		// gets the same colour.
		Start (4);
		Assert.Equal (picked, Get<Renderer> ("carbody").material.color);
	}

	[Fact]
	public void ControlModeHidesOrShowsButtonPanel () {
		Start (3, "click Buttoncontrols.touchmove");
		Assert.Equal (1, Level);
		Start (4);
		Assert.False (Obj ("buttonpanel").activeSelf);
		Start (3, "click Buttoncontrols.buttonsmove");
		Start (4);
		Assert.True (Obj ("buttonpanel").activeSelf);
	}

	[Fact]
	public void TouchZonesSetTorquesForOneSecondAndNoFingerBrakes () {
		Start (4, "touch 600 300", "frames 1");
		Assert.All (new[] { Car.wc1, Car.wc2, Car.wc3, Car.wc4 }, w => Assert.Equal (0, w.motorTorque + w.brakeTorque));
		Play ("touch 500 50", "frames 1");
		Assert.Equal (1000, Car.wc2.motorTorque);
		// A bare touch lifts the finger, and 55 frames last 1.1 s, past the one second a zone's
		// torque is expected to last.
		Play ("touch", "frames 55");
		Assert.Equal (0, Car.wc2.motorTorque);
		Play ("touch 380 50", "frames 1");
		Assert.Equal (3000, Car.wc4.brakeTorque);
		Play ("touch", "frames 55");
		Assert.Equal (0, Car.wc4.brakeTorque);
		Play ("touch 250 50", "frames 1");
		Assert.Equal (-1000, Car.wc1.motorTorque);
		Play ("touch", "frames 55");
		Assert.Equal (0, Car.wc1.motorTorque);
		Play ("velocity 0 0 10", "frames 1");
		// With no finger and a forward speed of 10, braking is expected.
		Assert.Equal (3000, Car.wc1.brakeTorque);
	}

	[Fact]
	public void TiltSteersFrontWheelsOutsideDeadZone () {
		Start (4, "tilt 0.5", "frames 1");
		Assert.Equal (2, Car.wc3.steerAngle);
		Play ("velocity 0 0 10", "tilt -0.5", "frames 1");
		Assert.Equal (-1, Car.wc4.steerAngle);
		Play ("tilt 0.005", "frames 1");
		Assert.Equal (-1, Car.wc3.steerAngle);
	}

	[Fact]
	public void SpeedTurnsWheelsSetsEngineSoundAndSavesPeak () {
		Start (4, "velocity 0 0 22", "frames 1");
		// At radius 0.4, 22 units a second is ≈ 525.2 rpm. Over one 0.02 s frame that turns 525.2
		// × 6 × 0.02 ≈ 63 degrees.
		Assert.Equal (63, Obj ("wheel1").transform.eulerAngles.x, 0);
		Assert.Equal (1.15, Get<AudioSource> ("enginesound").pitch, 3);
		Assert.Equal (0.53, Get<AudioSource> ("enginesound").volume, 3);
		Play ("velocity 0 0 5", "frames 1");
		Assert.Equal (22, PlayerPrefs.GetFloat ("HighestSpeed"));
	}

	[Fact]
	public void PauseZoneOnTouchDownResumeRetryAndPanelButtons () {
		Start (4, "touch 40 200", "frames 1");
		// At time scale 0 a frame adds no scaled time, so no FixedUpdate runs and timed coroutines
		// wait, while Update and OnGUI still run.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Obj ("pausepanel").activeSelf);
		Play ("click Buttoncontrols.OnUnPause", "frames 1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Obj ("pausepanel").activeSelf);
		int loads = PlayerLoop.loads;
		Play ("touch 40 140", "frames 1", "touch", "click Buttoncontrols.retry");
		Assert.Equal (loads + 2, PlayerLoop.loads);
		Play ("click Buttoncontrols.levelselection");
		Assert.Equal (1, Level);
		Start (4, "click Buttoncontrols.mainmenu");
		Assert.Equal (0, Level);
		Start (4, "click Buttoncontrols.exitscreen");
		Assert.True (PlayerLoop.quit);
	}

	[Fact]
	public void PickupSpawnsAheadCountsWhenEnteredAndGoesAfter20Seconds () {
		// 500 frames are 10 s, and the pickup is expected 40 to 59 units ahead along z.
		Start (4, "frames 500");
		GameObject pickup = Obj ("pickup");
		Assert.InRange (pickup.transform.position.z, 40, 59);
		Play ("enter pickup");
		Assert.False (pickup.activeSelf);
		Assert.Equal ("Coins: 1", Get<Text> ("cointext").text);
		Assert.Equal (1, PlayerPrefs.GetInt ("coins"));
		Play ("frames 1");
		int frames = 0;
		for (; pickup.activeSelf && frames < 2000; frames++)
			Play ("frames 1");
		// 20 s at 0.02 s a frame is 1000 frames, and one frame either way is allowed.
		Assert.InRange (frames, 999, 1001);
	}

	[Fact]
	public void FinishShowsWinUnlocksNextAndContinues () {
		Start (4, "enter finish");
		Assert.Equal ("Hurray,You've Completed Level1", Get<Text> ("wintext").text);
		Assert.True (Obj ("winpanel").activeSelf);
		Assert.Equal (100, PlayerPrefs.GetInt ("Level2"));
		Assert.Equal (Color.blue, Get<Light> ("directionallight").color);
		Assert.False (Get<AudioSource> ("enginesound").isPlaying);
		Assert.True (Get<AudioSource> ("winsound").isPlaying);
		Play ("click Buttoncontrols.continuebutton", "enter finish");
		Assert.Equal (5, Level);
		Assert.Equal (100, PlayerPrefs.GetInt ("Level3"));
		// Continuing after the last level is expected to open scene 0 and set Level4.
		Start (6, "enter finish", "click Buttoncontrols.continuebutton");
		Assert.Equal (1, PlayerPrefs.GetInt ("Level4"));
		Assert.Equal (0, Level);
		Start (4, "enter finish", "click Buttoncontrols.continuebutton");
		Assert.Equal (5, Level);
	}

	[Fact]
	public void FlippingIsGameOverUnlessWon () {
		Start (4, "flip", "frames 1");
		Assert.True (Obj ("gameover").activeSelf);
		Start (4, "enter finish", "flip", "frames 2600");
		Assert.False (Obj ("gameover").activeSelf);
	}

	[Fact]
	public void SpeedometerNeedleTurnsWithSpeed () {
		Start (4, "frames 1");
		// GUI.drawn is cleared before each OnGUI pass, so it holds only the last frame's textures,
		// in drawing order.
		Assert.Equal (new[] { "speedDial", "speedNeedle" }, GUI.drawn.Select (d => d.texture.name));
		// The needle's angle is the sum of the rotations set before it was drawn: -35 at rest and
		// 155 at a speed of 300.
		Assert.Equal (-35, GUI.drawn [1].angle);
		Play ("velocity 0 0 300", "frames 1");
		Assert.Equal (155, GUI.drawn [1].angle);
	}

	[Fact]
	public void FollowCameraTurnsWhenReversingAndMapCameraTapsMoveIt () {
		Start (4, "frames 1");
		Transform follow = Obj ("followcamera").transform, map = Obj ("mapcamera").transform;
		Assert.Equal (-20, follow.position.z, 3);
		Assert.Equal (90, map.eulerAngles.x, 1);
		Play ("velocity 0 0 -5", "frames 200");
		// After 200 frames (4 s) of reversing, the camera is expected to have swung from z -20 to
		// z 20.
		Assert.Equal (20, follow.position.z, 1);
		Play ("touch 100 100", "frames 1");
		Assert.Equal (80, map.position.y, 3);
		// These taps are expected to move the map camera from height 100 to 80, then to 234.
		Play ("touch 100 30", "frames 1");
		Assert.Equal (234, map.position.y, 3);
	}

	[Fact]
	public void LightTurnsEveryFrame () {
		Start (4, "frames 1");
		Vector3 angles = Obj ("directionallight").transform.eulerAngles;
		Play ("frames 1");
		Assert.NotEqual (angles, Obj ("directionallight").transform.eulerAngles);
	}
}
