using UnityEngine;

public class CameraControllerdown : MonoBehaviour
{    
		public GameObject player;
		
		private Vector3 rotationVector;
		
		public float distance = 20.0f;  //Distance from object
		public float height = 10.0f;		  //Height from object
		public float rotationDamping = 3.0f;  //How fast the cam follows angle
		public float heightDamping = 2.0f;    //How fsat the cam folloes height
		public float zoomRatio = 2.0f;		  //How fat the cam zooms
		public float DefaultFOV = 300.0f;		//How big the FOV is
		
		
		// Use this for initialization
		void Start () {
		 
		}
		
		
		// Update is called once per frame
		void Update ()
		{	
		 
				// rotationVector comes from FixedUpdate, so the angle follows the car's last
				// physics step and flips 180° when reversing.
				float wantedAngle = rotationVector.y;
				float wantedHeight = player.transform.position.y + height;
				 
				float currentAngle = transform.eulerAngles.y;			//Update current angles
				float currentHeight = transform.position.y;
				// The damping times deltaTime sets the fraction moved each frame. For example, 3 *
				// 0.016 is about 5% of the remaining angle.
				currentAngle = Mathf.LerpAngle (currentAngle, wantedAngle, rotationDamping * Time.deltaTime);	//Calculating angles to match wanted and current positions of camera
				currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
				
				Quaternion currentRotation = Quaternion.Euler (0, currentAngle, 0);		//Stuck it into a Quaternion for apply it to the camera
		 
				transform.position = player.transform.position;		//Puts camera on the car and pulls it back a bit so we can see it
				// The camera sits 'distance' units behind the car along the damped yaw. Only its
				// height is damped separately below.
				transform.position -= currentRotation * Vector3.forward * distance;
		 
				transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);		//Sets the correct height
				 
				transform.LookAt (player.transform);	//Look at the player
		}
		
		 void FixedUpdate ()
		{			
				if (player.transform.InverseTransformDirection (player.GetComponent<Rigidbody>().velocity).z < -.1) {
						rotationVector.y = player.transform.eulerAngles.y + 180;
				} else {
						rotationVector.y = player.transform.eulerAngles.y;
				}
		}

}
