/*
 * Spins a preview object and saves a random car colour that CarController applies at start.
 */
using UnityEngine;

public class carselection : MonoBehaviour {
	public GameObject a1, a2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		a2.transform.Rotate (0.8f*Vector3.up + 0.2f*Vector3.right);
	}

	public void SelectCarColor()
	{
		// Each RGBA channel is stored under its own key, and all four are read back together.
		Color randomcolor = Random.ColorHSV ();
		a1.GetComponent<Renderer> ().materials [0].color = randomcolor;
		PlayerPrefs.SetFloat ("carcolorR", randomcolor.r);
		PlayerPrefs.SetFloat ("carcolorG", randomcolor.g);
		PlayerPrefs.SetFloat ("carcolorB", randomcolor.b);
		PlayerPrefs.SetFloat ("carcolorA", randomcolor.a);
	}
}
