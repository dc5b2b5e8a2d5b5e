/*
 * Recolours the level-button labels every frame: level 1 is always blue, and levels 2 and 3 are
 * blue only when their unlock value is 100, otherwise gray.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelchangerscript : MonoBehaviour {
	public GameObject l1,l2,l3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		l1.GetComponentInChildren<Text> ().color = Color.blue;
		level2 ();
		level3 ();
	}

	public void level2()
	{
		if (PlayerPrefs.GetInt ("Level2") == 100){
			l2.GetComponentInChildren<Text> ().color = Color.blue;
		}
		else
			l2.GetComponentInChildren<Text> ().color = Color.gray;
	}

	public void level3()
	{
		if (PlayerPrefs.GetInt ("Level3") == 100) {
			l3.GetComponentInChildren<Text> ().color = Color.blue;
		}
		else
			l3.GetComponentInChildren<Text> ().color = Color.gray;
	}
}
