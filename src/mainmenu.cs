/*
 * Main menu button handlers; each one loads a named scene, or quits the application in exitscreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	
	}
	
	public void levelselection()
	{
		Application.LoadLevel ("levelselection");
	}

	public void carselection()
	{
		Application.LoadLevel ("carselection");
	}

	public void exitscreen()
	{
		Application.Quit ();
	}
	
	public void controls()
	{
		Application.LoadLevel ("carcontrols");
	}
	
	public void back()
	{
		Application.LoadLevel ("MainMenu");
	}
}
