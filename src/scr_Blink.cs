/*
 * Toggles a TextMesh between its starting text and empty every 0.8 seconds, and inCoroutine keeps
 * a second blink coroutine from starting while one waits.
 */
using UnityEngine;
using System.Collections;

public class scr_Blink : MonoBehaviour {
	private TextMesh textMesh;
	private bool inCoroutine;
	private string text;
	// Use this for initialization
	void Start () {
		textMesh=GetComponent<TextMesh>();
		text=textMesh.text;
	}
	
	// Update is called once per frame
	void Update () {
		if (!inCoroutine){
			StartCoroutine(blink());
		}
	}
	
	IEnumerator blink(){
		inCoroutine=true;
		yield return new WaitForSeconds(0.8f);
		if (textMesh.text.Equals(text)) {
			textMesh.text=string.Empty;
			}
		else {
			textMesh.text=text;
			}
		inCoroutine=false;
		}
}
