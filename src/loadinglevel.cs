/*
 * Level buttons hide the menu, show a loading object and load the scene; level2 and level3 do
 * nothing unless their unlock value equals 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadinglevel : MonoBehaviour {
	public GameObject all,t;
	// Use this for initialization
	void Start () {
	
	}

	public void level1()
	{
		all.SetActive (false);
		t.SetActive (true);
		Application.LoadLevel ("level1");
	}

	public void level2()
	{
		if (PlayerPrefs.GetInt ("Level2")==100) {
			all.SetActive (false);
			t.SetActive (true);
			Application.LoadLevel ("level2");
		}
	}

	public void level3()
	{
		if (PlayerPrefs.GetInt ("Level3")==100) {
			all.SetActive (false);
			t.SetActive (true);
			Application.LoadLevel ("level3");
		}
	}
}
