/*
 * Builds every scene in code. BuildSettings pairs each scene name with a builder, in index order,
 * and PlayerLoop.Load runs that builder after clearing the old objects. A new GameObject registers
 * itself when it is made, so a builder only creates objects, adds components and fills script
 * fields. Awake and Start come after the builder returns, so every field is set before a script
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The build settings, and each scene built as its Unity scene would create and join the scripts.
public static class Scenes {
	public static void BuildSettings () {
		// Positions in this list are the indexes used by loadedLevel and LoadLevel: menus are 0 to
		// 3 and levels are 4 to 6.
		PlayerLoop.scenes = new List<(string, Action)> {
			("MainMenu", MainMenu), ("levelselection", LevelSelection), ("carselection", CarSelection), ("carcontrols", CarControls),
			("level1", () => Level ("UpCollider1")), ("level2", () => Level ("UpCollider2")), ("level3", () => Level ("UpCollider3"))
		};
	}

	static GameObject Obj (string name, GameObject parent = null) {
		GameObject o = new GameObject (name);
		// A null parent leaves a root object. The link decides only activeInHierarchy and child
		// lookups, because positions here are world positions.
		o.transform.parent = parent?.transform;
		return o;
	}

	static GameObject Tagged (string name, string tag, Vector3 position) {
		GameObject o = Obj (name);
		o.tag = tag;
		o.transform.position = position;
		return o;
	}

	static Text Label (string name, GameObject parent, string text) {
		Text t = Obj (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static void MainMenu () {
		Obj ("menu").AddComponent<mainmenu> ();
		// This camera sits at z -10 facing +z, so a ray from the screen centre runs straight
		// through the playtrigger sphere at the origin.
		Tagged ("camera", "MainCamera", new Vector3 (0, 0, -10)).AddComponent<Camera> ();
		Tagged ("playtrigger", "playtrigger", Vector3.zero).AddComponent<Collider> ();
		Obj ("touchinput").AddComponent<maintestscript> ();
	}

	static void LevelSelection () {
		GameObject menu = Obj ("levelmenu");
		loadinglevel loading = menu.AddComponent<loadinglevel> ();
		loading.all = menu;
		// The loading text has no parent, so hiding levelmenu doesn't hide it.
		loading.t = Label ("loadingtext", null, "Loading...").gameObject;
		// It stays hidden at first; choosing level 1 is expected to show it.
		loading.t.SetActive (false);
		levelchangerscript locks = menu.AddComponent<levelchangerscript> ();
		locks.l1 = Label ("level1button", menu, "Level 1").gameObject;
		locks.l2 = Label ("level2button", menu, "Level 2").gameObject;
		locks.l3 = Label ("level3button", menu, "Level 3").gameObject;
		menu.AddComponent<mainmenu> ();
	}

	static void CarSelection () {
		GameObject menu = Obj ("carmenu");
		carselection selection = menu.AddComponent<carselection> ();
		selection.a2 = Obj ("turntable");
		selection.a1 = Obj ("carbody", selection.a2);
		selection.a1.AddComponent<Renderer> ();
		menu.AddComponent<mainmenu> ();
	}

	static void CarControls () {
		GameObject menu = Obj ("controlsmenu");
		menu.AddComponent<controls> ();
		// The controls menu also gets Buttoncontrols, so the mode buttons can be clicked in this
		// scene.
		Buttoncontrols buttons = menu.AddComponent<Buttoncontrols> ();
		buttons.pauseButton = Obj ("pausebutton", menu);
		buttons.pausePanel = Obj ("pausepanel", menu);
	}

	static void Level (string finish) {
		GameObject car = Obj ("car");
		car.AddComponent<Rigidbody> ();
		CarController cc = car.AddComponent<CarController> ();
		cc.carbody = Obj ("carbody", car);
		cc.carbody.AddComponent<Renderer> ();
		WheelCollider[] wc = new WheelCollider[4];
		Transform[] t = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// Wheels 0 and 1 sit at z -1.5 and wheels 2 and 3 at z 1.5; even i goes to x -1 and
			// odd i to x 1. So wc1 is at (-1, 0.4, -1.5) and wc4 is at (1, 0.4, 1.5).
			Vector3 at = new Vector3 (i % 2 == 0 ? -1 : 1, 0.4f, i < 2 ? -1.5f : 1.5f);
			wc [i] = Obj ("wheelcollider" + (i + 1), car).AddComponent<WheelCollider> ();
			wc [i].transform.position = at;
			// Program's velocity command divides by this radius to turn speed into rpm.
			wc [i].radius = 0.4f;
			wc [i].suspensionDistance = 0.2f;
			t [i] = Obj ("wheel" + (i + 1), car).transform;
			t [i].position = at;
		}
		cc.wc1 = wc [0]; cc.wc2 = wc [1]; cc.wc3 = wc [2]; cc.wc4 = wc [3];
		cc.t1 = t [0]; cc.t2 = t [1]; cc.t3 = t [2]; cc.t4 = t [3];
		cc.a1 = Obj ("enginesound", car).AddComponent<AudioSource> ();
		// Only the engine sound starts playing; the win sound is expected to start at the finish.
		cc.a1.Play ();
		cc.a2 = Obj ("winsound", car).AddComponent<AudioSource> ();
		cc.speedDial = new Texture2D { name = "speedDial" };
		cc.speedNeedle = new Texture2D { name = "speedNeedle" };

		GameObject hud = Obj ("hud");
		Buttoncontrols buttons = hud.AddComponent<Buttoncontrols> ();
		// This chained assignment gives the car script and the pause buttons the same two objects.
		cc.pauseButton = buttons.pauseButton = Obj ("pausebutton", hud);
		cc.pausePanel = buttons.pausePanel = Obj ("pausepanel", hud);
		// The pause panel's buttons are its children, so hiding the panel also makes them inactive
		// in the hierarchy.
		buttons.Retry = Obj ("retry", buttons.pausePanel);
		buttons.MainMenu = Obj ("mainmenu", buttons.pausePanel);
		buttons.Exitbutton = Obj ("exit", buttons.pausePanel);
		cc.GameOver = buttons.GameOverPanel = Obj ("gameover", hud);
		cc.buttoncontrols = Obj ("buttonpanel", hud);
		cc.WinPanel = Obj ("winpanel", hud);
		cc.wintext = Label ("wintext", cc.WinPanel, "");
		cc.countText = Label ("cointext", hud, "");

		cc.directionlight = Obj ("directionallight");
		Light light = cc.directionlight.AddComponent<Light> ();
		light.intensity = 1;
		light.color = Color.white;
		cc.directionlight.AddComponent<directionlightrotator> ();

		// Tagged MainCamera, so Camera.main finds this camera, while the Untagged map camera is
		// not found.
		GameObject follow = Tagged ("followcamera", "MainCamera", new Vector3 (0, 10, -20));
		follow.AddComponent<Camera> ();
		follow.AddComponent<CameraControllerdown> ().player = car;
		GameObject map = Tagged ("mapcamera", "Untagged", new Vector3 (0, 100, 0));
		map.AddComponent<Camera> ();
		map.AddComponent<CameraController> ().carbody = car;

		// The spawner gets this single pickup object; the tests watch this same object move and
		// reappear.
		GameObject pickup = Tagged ("pickup", "PickUp", Vector3.zero);
		pickup.AddComponent<Renderer> ();
		pickup.AddComponent<Collider> ();
		PickUProtators spawner = Obj ("pickupspawner").AddComponent<PickUProtators> ();
		spawner.car = car;
		spawner.pickup = pickup;
		// The finish sits 500 units along z. Only this tag tells the three levels apart.
		Tagged ("finish", finish, new Vector3 (0, 0, 500)).AddComponent<Collider> ();
	}
}
