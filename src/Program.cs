/*
 * Drives the game from console lines. Main fills the build settings, loads scene 0, and hands each
 * line to Command until input ends or a script sets the quit flag. Run acts on a line's first
 * word: it calls a script method by reflection, sets touches or tilt, steps frames, prints state
 * or fakes car physics. A scene change asked for during a command only sets a pending index, which
 * Command loads afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game's start: loads the first scene, then plays a player's typed commands.
public static class Program {
	public static void Main () {
		Scenes.BuildSettings ();
		PlayerLoop.Load (0);
		Console.WriteLine ("scene MainMenu");
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine ()) != null)
			Command (line);
		if (PlayerLoop.quit)
			Console.WriteLine ("the game has quit");
	}

	public static void Command (string line) {
		// The load count is compared rather than the scene index, so reloading the same scene, as
		// a retry does, still prints its name.
		int loads = PlayerLoop.loads;
		try {
			Run (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine ("not understood: " + line);
		}
		// Clicks only set a pending index, so without this call a load would wait for the next
		// frame.
		PlayerLoop.LoadPending ();
		if (PlayerLoop.loads != loads)
			Console.WriteLine ("scene " + PlayerLoop.scenes [Application.loadedLevel].name);
	}

	static float F (string s) => float.Parse (s);

	static void Run (string[] w) {
		CarController car = PlayerLoop.objects.Select (o => o.GetComponent<CarController> ()).FirstOrDefault (c => c != null);
		switch (w [0]) {
		case "click":
			string[] name = w [1].Split ('.');
			// Takes the first component whose class name matches exactly, on any object, active or
			// not. A name with no dot fails as not understood.
			Component script = PlayerLoop.objects.SelectMany (o => o.components).FirstOrDefault (c => c.GetType ().Name == name [0]);
			// Only public methods are found, and they get no arguments, so invoking one that has
			// parameters throws past the catch above.
			MethodInfo method = script?.GetType ().GetMethod (name [1]);
			if (method == null)
				Console.WriteLine ("no " + w [1] + " in this scene");
			else
				method.Invoke (script, null);
			break;
		case "touch":
			// Pairs of numbers become fingers: "touch 500 50" gives one at (500, 50). A lone
			// trailing number is dropped, and a bare "touch" lifts every finger.
			Input.touches = new Touch[(w.Length - 1) / 2];
			for (int i = 0; i < Input.touches.Length; i++)
				Input.touches [i] = new Touch { position = new Vector2 (F (w [2 * i + 1]), F (w [2 * i + 2])), phase = TouchPhase.Began };
			break;
		case "tilt":
			Input.acceleration.x = F (w [1]);
			break;
		case "frames":
			for (int i = int.Parse (w [1]); i > 0; i--)
				PlayerLoop.Frame ();
			break;
		case "show":
			Show ();
			break;
		case "velocity": case "flip": case "enter":
			if (car == null)
				Console.WriteLine ("no car in this scene");
			else
				Physics (car, w);
			break;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			break;
		}
	}

	// In place of physics: the car's velocity with wheels that roll without slip, a flip, or a trigger met.
	static void Physics (CarController car, string[] w) {
		if (w [0] == "velocity") {
			Vector3 v = new Vector3 (F (w [1]), F (w [2]), F (w [3]));
			car.GetComponent<Rigidbody> ().velocity = v;
			// Only speed along the car's own z counts. With radius 0.4, 10 units a second gives 10
			// × 60 / (2π × 0.4) ≈ 238.7 rpm, and reversing gives negative rpm.
			float forward = car.transform.InverseTransformDirection (v).z;
			foreach (WheelCollider wc in new[] { car.wc1, car.wc2, car.wc3, car.wc4 })
				wc.rpm = forward * 60 / (2 * Mathf.PI * wc.radius);
		} else if (w [0] == "flip")
			car.transform.Rotate (0, 0, 180);
		else {
			// The first active object of that name that has a Collider is passed to the car's
			// scripts as OnTriggerEnter's argument.
			Collider other = PlayerLoop.objects.FirstOrDefault (o => o.name == w [1] && o.activeInHierarchy)?.GetComponent<Collider> ();
			if (other == null)
				Console.WriteLine ("no active " + w [1] + " to enter in this scene");
			else
				PlayerLoop.Send (car.gameObject, "OnTriggerEnter", other);
		}
	}

	static void Show () {
		Console.WriteLine ($"scene {PlayerLoop.scenes [Application.loadedLevel].name} ({Application.loadedLevel}), timeScale {Time.timeScale}");
		Console.WriteLine ("prefs " + string.Join (", ", PlayerPrefs.values.Select (p => p.Key + " " + p.Value)));
		foreach (GameObject o in PlayerLoop.objects)
			Console.WriteLine ($"{o.name} {(o.activeInHierarchy ? "active" : "inactive")} at {o.transform.position} angles {o.transform.eulerAngles}"
				+ string.Concat (o.components.Select (c => "; " + Describe (c))));
		foreach (var d in GUI.drawn)
			Console.WriteLine ($"drawn {d.texture.name} at {d.position} turned {d.angle}");
	}

	static string Describe (Component c) => c switch {
		Text t => $"text \"{t.text}\" {t.color}",
		WheelCollider w => $"motor {w.motorTorque} brake {w.brakeTorque} steer {w.steerAngle} rpm {w.rpm}",
		AudioSource a => $"audio pitch {a.pitch} volume {a.volume} {(a.isPlaying ? "playing" : "stopped")}",
		Light l => $"light {l.intensity} {l.color}",
		Renderer r => $"material {r.material.color}",
		Rigidbody r => $"velocity {r.velocity}",
		MonoBehaviour m => m.GetType ().Name + string.Concat (m.GetType ().GetFields ().Where (f => f.FieldType == typeof (float)).Select (f => $" {f.Name} {f.GetValue (m)}")),
		_ => c.GetType ().Name
	};
}
