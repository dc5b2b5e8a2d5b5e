using UnityEngine;
using UnityEngine.UI;

public class controls : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	
	}

	public void back()
	{
		// This returns to the menu scene by name, so "MainMenu" must be in the build settings.
		Application.LoadLevel ("MainMenu");
	}
}
