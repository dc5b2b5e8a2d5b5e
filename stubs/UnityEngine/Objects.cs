// A plain stand-in for the Unity engine: the objects and components that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		public string name, tag = "Untagged";
		public Transform transform = new Transform ();
		public List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform.gameObject = this;
			PlayerLoop.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Unlike Unity, SetActive here calls no OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public bool CompareTag (string value) => tag == value;

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T found = GetComponent<T> ();
			foreach (GameObject o in PlayerLoop.objects)
				if (found == null && o.transform.parent == transform)
					found = o.GetComponentInChildren<T> ();
			return found;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (string methodName) => PlayerLoop.Run ((IEnumerator)PlayerLoop.Message (this, methodName).Invoke (this, null), this, methodName);

		public void StopCoroutine (string methodName) => PlayerLoop.Stop (this, methodName);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		/// <summary>
		/// Each position is a world position, so unlike in Unity, moving or rotating a parent
		/// doesn't carry its children.
		/// </summary>
		public Transform parent;

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		public Vector3 localEulerAngles {
			get => (parent == null ? rotation : Quaternion.Inverse (parent.rotation) * rotation).eulerAngles;
			set => rotation = (parent == null ? Quaternion.Euler (value) : parent.rotation * Quaternion.Euler (value));
		}

		public void Rotate (float x, float y, float z) => rotation = rotation * Quaternion.Euler (x, y, z);

		public void Rotate (Vector3 eulers) => Rotate (eulers.x, eulers.y, eulers.z);

		public void LookAt (Transform target)
		{
			Vector3 d = (target.position - position).normalized;
			rotation = Quaternion.Euler (-(float)Math.Asin (d.y) * Mathf.Rad2Deg, (float)Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 InverseTransformDirection (Vector3 direction) => Quaternion.Inverse (rotation) * direction;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing applies the velocity here, so unlike in Unity a rigidbody never moves or falls.
		/// </summary>
		public Vector3 velocity, centerOfMass;
	}

	// A sphere of this radius around its object, for raycasts and triggers.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class WheelCollider : Collider
	{
		/// <summary>
		/// Here rpm is a plain field that Program sets; in Unity it is read-only and comes from the
		/// physics.
		/// </summary>
		public float motorTorque, brakeTorque, steerAngle, rpm, suspensionDistance;
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material () };
		public Material material => materials [0];
	}

	public class Light : Component
	{
		public float intensity;
		public Color color;
	}

	public class AudioSource : Component
	{
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop; unlike in Unity, no clip ever ends.
		/// </summary>
		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main {
			get {
				foreach (GameObject o in PlayerLoop.objects)
					if (o.activeInHierarchy && o.CompareTag ("MainCamera"))
						return o.GetComponent<Camera> ();
				return null;
			}
		}

		public Ray ScreenPointToRay (Vector2 pixel)
		{
			float h = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 d = new Vector3 ((pixel.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (pixel.y / Screen.height * 2 - 1) * h, 1);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	// Blank placeholder: the game's dial and needle art is missing.
	public class Texture2D
	{
		public string name;
	}
}
