using UnityEngine;

public class directionlightrotator : MonoBehaviour {
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
			// This rotates by a fixed angle each frame, so the spin speed depends on the frame
			// rate.
			this.transform.Rotate (Vector3.down + 0.5f * Vector3.right);
		}
}
