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
		// Alpha from ColorHSV is 1, so the saved colour is opaque. CarController reads these four
		// keys back.
		Color randomcolor = Random.ColorHSV ();
		a1.GetComponent<Renderer> ().materials [0].color = randomcolor;
		float[] temp = new float[4];
		temp [0] = randomcolor.r;
		temp [1] = randomcolor.g;
		temp [2] = randomcolor.b;
		temp [3] = randomcolor.a;
		PlayerPrefs.SetFloat ("carcolorR", temp [0]);
		PlayerPrefs.SetFloat ("carcolorG", temp [1]);
		PlayerPrefs.SetFloat ("carcolorB", temp [2]);
		PlayerPrefs.SetFloat ("carcolorA", temp [3]);
	}
}
