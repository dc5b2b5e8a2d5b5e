/*
 * Keeps the camera aimed at the car body, and lets touches in two fixed pixel boxes at the lower
 * left change the camera height. One box steps the height down or up around a threshold of 70; the
 * other moves it toward 850. FixedUpdate stores the car's yaw in rotationVector, turned by 180
 * degrees when the car moves backward.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{    
		public GameObject carbody;
		
		private Vector3 rotationVector;
		
		public float distance = 20.0f;  //Distance from object
		public float height = 5000.0f;		  //Height from object
		public float rotationDamping = 3.0f;  //How fast the cam follows angle
		public float heightDamping = 2.0f;    //How fsat the cam folloes height
		public float zoomRatio = 20.0f;		  //How fat the cam zooms
		public float DefaultFOV = 300.0f;		//How big the FOV is
		
		
		// Use this for initialization
		void Start () {
		 
		}
		
		
		// Update is called once per frame
		void Update ()
		{	
			transform.LookAt(carbody.transform);
			foreach(Touch touch in Input.touches){
				if(touch.position.x > 0 && touch.position.x < 140)
					if(touch.position.y > 75.0 && touch.position.y < 130f){
						if(touch.phase == TouchPhase.Began){
							Vector3 pos1 = transform.position;
							float currHeight = transform.position.y;
							// At 70 or above the target is 50 lower, otherwise 50 higher. The lerp
							// covers only part of the step: with deltaTime 0.02 and factor 20, t
							// is 0.4, so a height of 100 becomes 80.
							if(currHeight >= 70f){
								float desiredHeight = currHeight - 50f;
								float height = Mathf.Lerp(currHeight,desiredHeight, 20 * Time.deltaTime);
								pos1.y = height;
								transform.position = pos1;
							}
							else if(currHeight < 70f){
								float desiredHeight = currHeight + 50f;
								float height = Mathf.Lerp(currHeight,desiredHeight, 10 * Time.deltaTime);
								pos1.y = height;
								transform.position = pos1;
							}
						}
					}
				if(touch.position.x > 0 && touch.position.x < 140)
					if(touch.position.y > 0 && touch.position.y < 60f){
						if(touch.phase == TouchPhase.Began){
							Vector3 pos2 = transform.position;
							float tempHeight = transform.position.y;
							float desiredHeight = 850f;
							// A single touch moves only part of the way: with factor 10 and
							// deltaTime 0.02, t is 0.2, so a height of 100 becomes 100 + 0.2 * 750
							// = 250.
							float height = Mathf.Lerp(tempHeight,desiredHeight, 10 * Time.deltaTime);
							pos2.y = height;
							transform.position = pos2;
						}
					}
			}
		}
		
		 void FixedUpdate ()
		{
		
				// A local z velocity below -0.1 means the car is moving backward, so the stored
				// yaw is flipped by 180 degrees.
				if (carbody.transform.InverseTransformDirection (carbody.GetComponent<Rigidbody>().velocity).z < -.1) {
						rotationVector.y = carbody.transform.eulerAngles.y + 180;
				} else {
						rotationVector.y = carbody.transform.eulerAngles.y;
				}
		}

		
		
}
