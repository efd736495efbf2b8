/*
 * Ends the game when a bullet touches this hero. It sets the shared flag, removes the bullet and
 * spawns the game-over object, then copies the final score into the Score and ScoreShadow texts.
 */
using UnityEngine;

public class scr_Player : MonoBehaviour {
	public GameObject gameOver;
	public GameObject Score;
	private scr_Score scrscore;
	// Use this for initialization
	void Start () {
		scrscore=Score.GetComponent<scr_Score>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter2D (Collider2D col) {
		if  (!GameOver.gameOverBool){
			if (col.gameObject.tag=="Bullet") {
				GameOver.gameOverBool=true;
				Destroy(col.gameObject);
				Instantiate(gameOver,new Vector3(0f,2f,0f),new Quaternion(0,0,0,0));
				GameObject.FindWithTag("Score").GetComponent<TextMesh>().text=scrscore.getScore().ToString();
				GameObject.FindWithTag("ScoreShadow").GetComponent<TextMesh>().text=scrscore.getScore().ToString();
				}
			}
		}
	}
