using UnityEngine;

public class scr_menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Same camera sizing as in the game scene so both views match.
		Camera.main.orthographicSize = 18.05f*Screen.height/Screen.width*0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown ("Start"))
			Application.LoadLevel("Game");
		if (Input.GetKey("escape") || Input.GetButton("end"))
			Application.Quit();
		}
}
