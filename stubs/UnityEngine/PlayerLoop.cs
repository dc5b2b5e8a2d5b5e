// A plain stand-in for the Unity engine's player: the build settings, scene loads and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float frameTime = 0.02f;
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static int loadedLevel, pending = -1, loads;
		public static bool quit;
		static double time, fixedTime;
		static List<(IEnumerator routine, double wake, MonoBehaviour owner, string name)> coroutines = new List<(IEnumerator, double, MonoBehaviour, string)> ();

		public static void Load (int index)
		{
			objects.Clear ();
			coroutines.Clear ();
			loadedLevel = index;
			pending = -1;
			loads++;
			scenes [index].build ();
			List<GameObject> built = new List<GameObject> (objects);
			built.ForEach (o => Send (o, "Awake"));
			built.ForEach (o => Send (o, "Start"));
		}

		public static void LoadPending ()
		{
			if (pending >= 0)
				Load (pending);
		}

		public static void Frame ()
		{
			double scaled = frameTime * Time.timeScale;
			time += scaled;
			for (fixedTime += scaled; fixedTime >= frameTime; fixedTime -= frameTime)
				SendAll ("FixedUpdate");
			SendAll ("Update");
			foreach (var c in coroutines.ToArray ())
				if (c.wake <= time) {
					coroutines.Remove (c);
					Run (c.routine, c.owner, c.name);
				}
			GUI.drawn.Clear ();
			GUIUtility.angle = 0;
			SendAll ("OnGUI");
			for (int i = 0; i < Input.touches.Length; i++)
				Input.touches [i].phase = TouchPhase.Stationary;
			LoadPending ();
		}

		public static MethodInfo Message (Component script, string name) =>
			script.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		public static void Send (GameObject o, string message, params object[] args)
		{
			if (o.activeInHierarchy)
				foreach (Component c in o.components.ToArray ())
					if (c is MonoBehaviour)
						Message (c, message)?.Invoke (c, args);
		}

		static void SendAll (string message)
		{
			foreach (GameObject o in objects.ToArray ())
				Send (o, message);
		}

		// Runs a coroutine up to its next yield; one waiting for seconds goes on once that much scaled time has passed.
		public static void Run (IEnumerator routine, MonoBehaviour owner, string name)
		{
			// A coroutine yielding null gets the current time as its wake time. If it was started
			// during Update, it resumes in that same frame, not the next one as in Unity.
			// Deactivating its object doesn't stop it either.
			if (routine.MoveNext ())
				coroutines.Add ((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, name));
		}

		public static void Stop (MonoBehaviour owner, string name) => coroutines.RemoveAll (c => c.owner == owner && c.name == name);
	}
}
