/*
 * Spins a pickup and, whenever it is inactive because it was collected or timed out, respawns it
 * ahead of the car with a random colour for 20 seconds.
 */
using System.Collections;
using UnityEngine;

public class PickUProtators : MonoBehaviour {
	public GameObject car, pickup;



	// Use this for initialization
	void Start () {
		pickup.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		pickup.transform.Rotate (new Vector3 (30, 15, 40) * Time.deltaTime);
		if (!pickup.activeInHierarchy) {
			// Stopping first cancels a pending 20-second hide, so an older timer cannot hide a
			// fresh spawn early.
			StopCoroutine("simulation");
			StartCoroutine("simulation");
		}
	}

	IEnumerator simulation()
	{	
		pickup.GetComponent<Renderer> ().material.color = Random.ColorHSV (0.0f, 1f);
		// The integer ranges exclude their upper bound: 40–59 units ahead, 5–10 up, and -50 to 49
		// to the side.
		pickup.transform.position = car.transform.position + Random.Range (40, 60) * car.transform.forward + Random.Range (5, 11) * car.transform.up + Random.Range (-50, 50) * car.transform.right;
		pickup.SetActive (true);
		yield return new WaitForSeconds (20);
		pickup.SetActive (false);
	}
}
