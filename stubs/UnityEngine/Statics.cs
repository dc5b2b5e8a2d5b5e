// A plain stand-in for the Unity engine: the static classes that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;

		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);

		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			return Lerp (a, a + (delta > 180 ? delta - 360 : delta), t);
		}

		public static float Round (float f) => (float)Math.Round (f);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);

		public static Color ColorHSV () => ColorHSV (0, 1);

		public static Color ColorHSV (float hueMin, float hueMax)
		{
			float h = Mathf.Lerp (hueMin, hueMax, random.NextSingle ()), s = random.NextSingle (), v = random.NextSingle ();
			float Channel (float n)
			{
				float k = (n + h * 6) % 6;
				return v - v * s * Math.Clamp (Math.Min (k, 4 - k), 0, 1);
			}
			return new Color (Channel (5), Channel (3), Channel (1), 1);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Here each frame is a fixed 0.02 s times timeScale; in Unity the time varies with the
		/// real frame length.
		/// </summary>
		public static float deltaTime => PlayerLoop.frameTime * timeScale;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	// Held in memory only.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key) => values.TryGetValue (key, out object v) && v is int i ? i : 0;

		public static float GetFloat (string key) => values.TryGetValue (key, out object v) && v is float f ? f : 0;

		public static void SetInt (string key, int value) => values [key] = value;

		public static void SetFloat (string key, float value) => values [key] = value;

		public static void DeleteAll () => values.Clear ();
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity);

		// The nearest collider sphere of an active object that the ray meets from outside.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			Vector3 d = direction.normalized;
			foreach (GameObject o in PlayerLoop.objects) {
				Collider c = o.GetComponent<Collider> ();
				if (c == null || !o.activeInHierarchy)
					continue;
				Vector3 m = origin - o.transform.position;
				float b = Vector3.Dot (m, d), disc = b * b - Vector3.Dot (m, m) + c.radius * c.radius;
				float t = -b - (float)Math.Sqrt (disc);
				if (disc >= 0 && t >= 0 && t <= maxDistance) {
					maxDistance = t;
					hit.transform = o.transform;
					hit.point = origin + d * t;
				}
			}
			return hit.transform != null;
		}
	}

	// Nothing is rendered: each drawn texture is kept with its rect and the rotation in force.
	public static class GUI
	{
		/// <summary>
		/// The colour isn't stored with drawn textures, so unlike in Unity it tints nothing.
		/// </summary>
		public static Color color;
		public static List<(Texture2D texture, Rect position, float angle)> drawn = new List<(Texture2D, Rect, float)> ();

		public static void DrawTexture (Rect position, Texture2D image) => drawn.Add ((image, position, GUIUtility.angle));
	}

	public static class GUIUtility
	{
		public static float angle;

		/// <summary>
		/// The pivot is ignored and only the angles are summed; Unity rotates GUI.matrix about the
		/// pivot.
		/// </summary>
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) => GUIUtility.angle += angle;
	}

	public static class Application
	{
		public static int loadedLevel => PlayerLoop.loadedLevel;

		public static void LoadLevel (int index) => PlayerLoop.pending = index;

		public static void LoadLevel (string name) => LoadLevel (PlayerLoop.scenes.FindIndex (s => s.name == name));

		/// <summary>
		/// This only sets a flag that Program checks between commands, whereas Unity ends the
		/// player.
		/// </summary>
		public static void Quit () => PlayerLoop.quit = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) => Application.LoadLevel (sceneName);
	}
}
