/*
 * Keeps the score and a kill-streak multiplier. Each hit adds scoreIncease times the multiplier
 * and then raises it, and a 3-second coroutine, restarted on every hit, resets the multiplier to
 * 1.
 */
using UnityEngine;
using System.Collections;

public class scr_Score : MonoBehaviour {
	public GameObject multiplierObject;
	private int score=0;
	public int scoreIncease=50;
	private int multiplier=1;
	private TextMesh textMesh;
	private TextMesh textMeshMultiplier;
	// Use this for initialization
	void Start () {
		textMesh=gameObject.GetComponent<TextMesh>();
		textMeshMultiplier=multiplierObject.GetComponent<TextMesh>();
		}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void hit(){
		StopAllCoroutines ();
		score+=scoreIncease*multiplier;
		multiplier+=1;
		textMesh.text=score.ToString();
		// The label appears from the second hit of a streak onward: two hits give 50 then 100
		// points, leave the multiplier at 3, and show "2x".
		if (multiplier-1>1){
			textMeshMultiplier.text=(multiplier-1).ToString()+"x";
		}
		StartCoroutine (restartMultiplaier ());
		}
	
	IEnumerator restartMultiplaier(){
		yield return new WaitForSeconds(3);
		multiplier=1;
		textMeshMultiplier.text=string.Empty;
		}
	public int getScore(){
		return score;
		}
	}
