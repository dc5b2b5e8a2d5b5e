/*
 * UI button handlers for pausing, retrying, scene navigation and choosing a control scheme. Start
 * resets the Level4 flag, which continuebutton later reads to choose between the next scene and
 * the main menu. The touchvar value written here is read by CarController.Awake to show or hide
 * the on-screen buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Buttoncontrols : MonoBehaviour {
	public GameObject pauseButton;
	public GameObject pausePanel;
	public GameObject GameOverPanel;
	public GameObject Retry;
	public GameObject MainMenu;
	public GameObject Exitbutton;

	// Use this for initialization
	public void Start () {
        // Unpausing here also restores Time.timeScale to 1, which clears a near-zero scale left
        // over from a previous win or game over.
        this.OnUnPause();
        PlayerPrefs.SetInt("Level4", 0);
	}

    public void OnUnPause() {
        this.pausePanel.SetActive(false);
        this.pauseButton.SetActive(true);
        Time.timeScale = 1;
    }

	public void retry(){
		Application.LoadLevel(Application.loadedLevel);
	}

	public void levelselection(){
		SceneManager.LoadScene ("levelselection");
	}

	public void exitscreen(){
		Application.Quit ();
	}

	public void buttonsmove(){
		PlayerPrefs.SetInt ("touchvar", 0);
		SceneManager.LoadScene ("levelselection");
	}

	public void touchmove(){
		PlayerPrefs.SetInt ("touchvar", 1);
		SceneManager.LoadScene ("levelselection");
	}

	public void mainmenu(){
		SceneManager.LoadScene ("MainMenu");
	}

	public void continuebutton(){
		// Level4 becomes 1 only through CarController's UpCollider3 trigger; any other value loads
		// the next scene by build index, e.g. index 5 loads 6.
		if(PlayerPrefs.GetInt("Level4")!=1)
		Application.LoadLevel (Application.loadedLevel + 1);
		else
		Application.LoadLevel("MainMenu");
	}

}
