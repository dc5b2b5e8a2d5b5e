using UnityEngine;

public class maintestscript : MonoBehaviour {
	public Ray r1;
	public RaycastHit h1;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		foreach(Touch touch in Input.touches){
			// Each touch raycasts from the main camera, and a hit on the "playtrigger" tag opens
			// level selection.
			r1 = Camera.main.ScreenPointToRay (touch.position);
			if(Physics.Raycast(r1, out h1)){
				if(h1.transform.tag == "playtrigger"){
					Application.LoadLevel("levelselection");
				}
			}
		}
	}

}
