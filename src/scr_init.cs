using UnityEngine;

public class scr_init : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sizes the orthographic view to 18.05 world units of width at any aspect ratio.
		Camera.main.orthographicSize = 18.05f*Screen.height/Screen.width*0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown ("Restart")) {
			// The static flag is cleared first, since reloading the scene does not reset it.
			GameOver.gameOverBool=false;
			Application.LoadLevel(Application.loadedLevel);
			}
		if (Input.GetKey("escape") || Input.GetButton("end"))
			Application.Quit();
	}
}
