/*
 * Drives the player car from touch input and device tilt. FixedUpdate steers from accelerometer x,
 * handles pause and restart touches, and checks for a flip. It also starts coroutines that apply
 * brake, forward or reverse torque for one second while a touch sits in their zone at the bottom
 * of the screen. Update brakes automatically when no finger is down, spins and steers the wheel
 * meshes, and records top speed. Trigger contacts collect coins or finish a level, writing
 * PlayerPrefs keys that the menu scripts read to unlock levels. OnGUI draws a speedometer whose
 * needle follows speed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarController : MonoBehaviour
{	
	public GameObject pauseButton;
	public GameObject pausePanel;
	public GameObject GameOver;
	public GameObject WinPanel;
	public GameObject directionlight;
	public GameObject buttoncontrols;
    /// <summary>
    /// Copied from the touchvar preference in Awake; 1 hides the on-screen button controls, and any
    /// other value shows them.
    /// </summary>
    int touchctrl;

	public GameObject carbody;
	public Text wintext;
	/// <summary>
	/// Set to true in Awake; while it is false, only the engine sound is updated each physics step.
	/// </summary>
	bool currentPlatform;
	public Texture2D speedDial;
	public Texture2D speedNeedle;

	int coincounts;
	public Text countText;
	
	public WheelCollider wc1, wc2, wc3, wc4;
	public Transform t1, t2, t3, t4;
	public float lowspeedSteerAngle = 4, highspeedsteerAngle = 2, 
	loweststeeratspeed = 10;
	public float deaccelerationspeed = 3000;
	
	public float topSpeed = 220;
	public float maxTorque = 1000;
	public Rigidbody r1;
	public float currentSpeed;
	/// <summary>
	/// Starts at 0 for each car instance, so the saved HighestSpeed is overwritten by the first
	/// frames of every new scene.
	/// </summary>
	float highestspeedattained;
	
	public AudioSource a1,a2;

	void Awake(){
		currentPlatform = true;
        touchctrl = PlayerPrefs.GetInt ("touchvar");
        if(touchctrl==1){
            buttoncontrols.SetActive(false);
        }
        else{
            buttoncontrols.SetActive(true);
        }
    }

    // Use this for initialization
	void Start () 
	{
		GameOver.SetActive (false);
		WinPanel.SetActive (false);
		r1 = GetComponent<Rigidbody> ();
		// Places the rigidbody's centre of mass at its local origin instead of the position
		// computed from its colliders.
		r1.centerOfMass = Vector3.zero;

		Color carcolor;
		// These four keys are written by carselection.SelectCarColor; if they were never saved,
		// each channel reads 0.
		carcolor.a = PlayerPrefs.GetFloat ("carcolorA");
		carcolor.r = PlayerPrefs.GetFloat ("carcolorR");
		carcolor.g = PlayerPrefs.GetFloat ("carcolorG");
		carcolor.b = PlayerPrefs.GetFloat ("carcolorB");

		carbody.GetComponent<Renderer>().materials[0].color = carcolor;

		coincounts = 0;
		Setcounttext ();
			
	}

	void FixedUpdate()
	{
		if (currentPlatform) {
			Steering ();
			touchmove ();
			Flipping ();
			// The coroutines are started by name on every physics step, and each one scans the
			// touches that are current at that moment.
			StartCoroutine("brakesystem");
			StartCoroutine("speedsystem");
			StartCoroutine ("backsystem");
		}
		else{
			EngineSounds ();
		}
	} 
	void Update()
	{
		if (currentPlatform) {
			// With no finger on screen, autobrake applies full brakes whenever the car is moving
			// faster than 1 unit per second.
			if(Input.touches.Length==0)
			StartCoroutine("autobrake");
			EngineSounds ();
			// rpm / 60 * 360 converts revolutions per minute to degrees per second; e.g. 120 rpm
			// gives 720 degrees per second, scaled by the frame time.
			t1.Rotate (wc1.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			t2.Rotate (wc2.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			t3.Rotate (wc3.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			t4.Rotate (wc4.rpm / 60 * 360 * Time.deltaTime, 0, 0);
			t3.localEulerAngles = new Vector3 (t3.localEulerAngles.x, wc3.steerAngle - t3.localEulerAngles.z, t3.localEulerAngles.z);
			t4.localEulerAngles = new Vector3 (t4.localEulerAngles.x, wc4.steerAngle - t4.localEulerAngles.z, t4.localEulerAngles.z);
			currentSpeed = r1.velocity.magnitude;
			if (highestspeedattained < currentSpeed) {
				highestspeedattained = currentSpeed;
				// Written on each new maximum, so the stored value is the peak speed reached in
				// this scene.
				PlayerPrefs.SetFloat("HighestSpeed",highestspeedattained);
			}
		}
	}

	IEnumerator brakesystem()
	{
		float sw = Screen.width;
		float sh = Screen.height;
		  	foreach(Touch touch in Input.touches)
		 	 {      
				// The brake zone spans 42.1% to 53.1% of the screen width along the bottom
				// quarter; the brake torque is three times maxTorque, e.g. 3000.
				if(touch.position.x > 0.421f * sw && touch.position.x < 0.531 * sw)      
		  	   		if(touch.position.y > 0 && touch.position.y < 0.25 * sh)
					{     
						wc1.brakeTorque = 3*maxTorque;
						wc2.brakeTorque = 3*maxTorque;
						wc3.brakeTorque = 3*maxTorque;
						wc4.brakeTorque = 3*maxTorque;
						yield return new WaitForSeconds(1);
						wc1.brakeTorque = 0;
						wc2.brakeTorque = 0;
						wc3.brakeTorque = 0;
						wc4.brakeTorque = 0;
		   			}
			 }
	}

	IEnumerator speedsystem()
	{
		float sw = Screen.width;
		float sh = Screen.height;
		foreach(Touch touch in Input.touches)
		{
			// The throttle zone spans 58.5% to 69.5% of the width; only wc1 and wc2 receive motor
			// torque, while the brakes on wc3 and wc4 are released.
			if(touch.position.x > 0.585 * sw && touch.position.x < 0.695 * sw)      
			if(touch.position.y > 0 && touch.position.y < 0.25 * sh)
			{     
				wc1.motorTorque = maxTorque;
				wc2.motorTorque = maxTorque;
				wc3.brakeTorque = 0;
				wc4.brakeTorque = 0;
				yield return new WaitForSeconds(1);
				wc1.motorTorque = 0;
				wc2.motorTorque = 0;
				wc3.motorTorque = 0;
				wc4.motorTorque = 0;
			}
		}
		
	}

	IEnumerator backsystem()
	{
		float sw = Screen.width;
		float sh = Screen.height;
		foreach(Touch touch in Input.touches)
		{
			// The reverse zone spans 25.7% to 38.2% of the width. The one-second wait and reset
			// below run after every touch, whether or not it falls inside the zone.
			if(touch.position.x > 0.257 * sw && touch.position.x < 0.382 * sw)      
			if(touch.position.y > 0 && touch.position.y < 0.25 * sh)
			{     
				wc1.motorTorque = -maxTorque;
				wc2.motorTorque = -maxTorque;
				wc3.brakeTorque = 0;
				wc4.brakeTorque = 0;
			}
			yield return new WaitForSeconds(1);
			wc1.motorTorque = 0;
			wc2.motorTorque = 0;
			wc3.brakeTorque = 0;
			wc4.brakeTorque = 0;
		}
		
	}

	IEnumerator autobrake()
	{
		// Brakes only above 1 unit per second, so a nearly stopped car is left free.
		if (r1.velocity.magnitude > 1) {
			wc1.brakeTorque = 3*maxTorque;
			wc2.brakeTorque = 3*maxTorque;
			wc3.brakeTorque = 3*maxTorque;
			wc4.brakeTorque = 3*maxTorque;
			yield return new WaitForSeconds(1);
			wc1.brakeTorque = 0;
			wc2.brakeTorque = 0;
			wc3.brakeTorque = 0;
			wc4.brakeTorque = 0;
		}
	}

    public void touchmove()
    {
        foreach (Touch touch in Input.touches){
			float sw = Screen.width;
			float sh = Screen.height;
			// The left strip covers up to 10.9% of the width; the band from 37.5% to 44.4% of the
			// height pauses, and the band from 25% to 30.5% reloads the scene.
			if(touch.position.x > 0 && touch.position.x < 0.109 * sw)
				if(touch.position.y > 0.375 * sh && touch.position.y < 0.444 * sh){
					if(touch.phase == TouchPhase.Began){
						Time.timeScale = 0;
						pausePanel.SetActive(true);
					}
				}
			if(touch.position.x > 0 && touch.position.x < 0.109 * sw)
				if(touch.position.y > 0.25 * sh && touch.position.y < 0.305 * sh){
					if(touch.phase == TouchPhase.Began){
						Application.LoadLevel(Application.loadedLevel);
					}
				}
            } 
        }
	
	public void Steering()
	{
		float accelInput = Input.acceleration.x;
		// Turns wheel rpm into a road speed. With radius 0.4 and 100 rpm, this gives
		// 2π·0.4·100·60/1000 ≈ 15.08, rounded to 15.
		float speed = 2.0f * Mathf.PI * wc3.radius * wc3.rpm * 60 / 1000;
		speed = Mathf.Round (speed);
		float speedFactor = speed / loweststeeratspeed;
		// Lerp clamps t to 1, so at speed 15 with loweststeeratspeed 10 the angle is
		// highspeedsteerAngle, which is then scaled by the tilt.
		float currentSteerAngle = Mathf.Lerp (lowspeedSteerAngle, highspeedsteerAngle, speedFactor);
		currentSteerAngle *= accelInput;
		// Tilt within ±0.01 counts as a dead zone and leaves the previous steer angle unchanged.
		if (accelInput < -0.01f) {
			
			wc3.steerAngle = currentSteerAngle;
			wc4.steerAngle = currentSteerAngle;
		}else if(accelInput > 0.01f){
			wc4.steerAngle = currentSteerAngle;
			wc3.steerAngle = currentSteerAngle;
		}
	}

	public void EngineSounds()
	{
		float speed = r1.velocity.magnitude;
		// Pitch and volume rise linearly with speed; at 110 with topSpeed 220, pitch is 1.75 and
		// volume 0.65.
		a1.pitch = Mathf.Lerp (1f, 2.5f, speed / topSpeed);
		a1.volume = Mathf.Lerp (0.5f, 0.8f, speed / topSpeed);
	}

	void WheelPosition()
	{
		RaycastHit hit;
		Vector3 groundedWheelPos;
		
		// Casts down the wheel's up axis by radius plus suspension travel. On a hit, the mesh
		// centre sits one radius above the ground; otherwise it sits at full suspension extension.
		if (Physics.Raycast(wc3.transform.position, -wc3.transform.up, out hit, 
		                    wc3.radius + wc3.suspensionDistance))
			groundedWheelPos = hit.point + wc3.transform.up * wc3.radius;
		else
			groundedWheelPos = wc3.transform.position - 
				wc3.transform.up * wc3.suspensionDistance;
		
		t3.position = groundedWheelPos;
		
		if (Physics.Raycast(wc4.transform.position, -wc4.transform.up, out hit,
		                    wc4.radius + wc4.suspensionDistance))
			groundedWheelPos = hit.point + wc4.transform.up * wc4.radius;
		else
			groundedWheelPos = wc4.transform.position - 
				wc4.transform.up * wc4.suspensionDistance;
		
		t4.position = groundedWheelPos;
		
		if (Physics.Raycast(wc2.transform.position, -wc2.transform.up, out hit, 
		                    wc2.radius + wc2.suspensionDistance))
			groundedWheelPos = hit.point + wc2.transform.up * wc2.radius;
		else
			groundedWheelPos = wc2.transform.position - 
				wc2.transform.up * wc2.suspensionDistance;
		
		t2.position = groundedWheelPos;
		
		if (Physics.Raycast(wc1.transform.position, -wc1.transform.up, out hit,
		                    wc1.radius + wc1.suspensionDistance))
			groundedWheelPos = hit.point + wc1.transform.up * wc1.radius;
		else
			groundedWheelPos = wc1.transform.position - 
				wc1.transform.up * wc1.suspensionDistance;
		
		t1.position = groundedWheelPos;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("PickUp"))
		{
			other.gameObject.SetActive(false);
			coincounts = coincounts + 1;
			Setcounttext ();
			// Saves the running coin total, which restarts from 0 in Start.
			PlayerPrefs.SetInt("coins",coincounts);
		}
		else if(other.gameObject.CompareTag("UpCollider1"))
		{
			
			directionlight.GetComponent<Light>().intensity = 50;
			directionlight.GetComponent<Light>().color = Color.blue;
			a1.Stop ();
			a2.Play ();
			// Level2 and Level3 unlock only at exactly 100, the value checked by
			// levelchangerscript and loadinglevel.
			PlayerPrefs.SetInt ("Level2", 100);
			WinPanel.SetActive (true);
			// The shown level number is the build index minus 3, e.g. index 4 gives "Level1".
			wintext.text = "Hurray,You've Completed " + "Level" + (Application.loadedLevel - 3).ToString ();
			pausePanel.SetActive (false);
			pauseButton.SetActive (false);
			buttoncontrols.SetActive (false);
			// The time scale becomes 0.02 times this frame's delta, e.g. 0.02 · 0.016 = 0.00032,
			// which nearly freezes play behind the win panel.
			Time.timeScale = 0.02f * Time.deltaTime;

		}
		else if(other.gameObject.CompareTag("UpCollider2"))
		{
			
			directionlight.GetComponent<Light>().intensity = 50;
			directionlight.GetComponent<Light>().color = Color.blue;
			a1.Stop ();
			a2.Play ();
			PlayerPrefs.SetInt ("Level3", 100);
			WinPanel.SetActive (true);
			wintext.text = "Hurray,You've Completed " + "Level" + (Application.loadedLevel - 3).ToString ();
			pausePanel.SetActive (false);
			pauseButton.SetActive (false);
			buttoncontrols.SetActive (false);
			Time.timeScale = 0.02f * Time.deltaTime;
			
		}
		else if(other.gameObject.CompareTag("UpCollider3"))
		{
			
			directionlight.GetComponent<Light>().intensity = 50;
			directionlight.GetComponent<Light>().color = Color.blue;
			a1.Stop ();
			a2.Play ();
			// Unlike the other unlocks, this stores 1, the value Buttoncontrols.continuebutton
			// checks before returning to MainMenu.
			PlayerPrefs.SetInt ("Level4", 1);
			WinPanel.SetActive (true);
			wintext.text = "Hurray,You've Completed " + "Level" + (Application.loadedLevel - 3).ToString ();
			pausePanel.SetActive (false);
			pauseButton.SetActive (false);
			buttoncontrols.SetActive (false);
			Time.timeScale = 0.02f * Time.deltaTime;
			
		}
		
	}

	void Setcounttext()
	{
		countText.text = "Coins: " + coincounts.ToString ();
	}
	
	void Flipping()
	{
			// Flip detection is skipped once the win panel is showing.
			if(!WinPanel.activeSelf)
			if(Vector3.Dot(r1.transform.up, Vector3.down) > 0.1)
			{
				GameOver.SetActive(true);
				Time.timeScale = 0.002f * Time.deltaTime;
			pausePanel.SetActive (false);
			pauseButton.SetActive (false);
			}
	}
	
	void OnGUI() {
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(Screen.width - 300, Screen.height - 165,
		                         300, 150), speedDial);
		float speed = r1.velocity.magnitude;
		float fraction = speed / topSpeed;
		// Maps speed to a needle angle from -35 to 155 degrees; half of topSpeed gives 60, and
		// Lerp clamps any speed beyond topSpeed.
		float change = Mathf.Lerp (-35.0f, 155.0f, fraction); 
		// The pivot sits at the dial's centre, so the needle, drawn 20 pixels higher than the
		// dial, rotates around that point.
		GUIUtility.RotateAroundPivot(change, new 
		                             Vector2(Screen.width - 150, Screen.height - 72.5f));
		GUI.DrawTexture(new Rect(
			Screen.width - 300, Screen.height - 145,
			300, 150), speedNeedle);
	}

	
		
}
