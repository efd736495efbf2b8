/*
 * Moves a ball toward whichever of two heroes it currently targets and flips the target on each
 * Throw press, unless the game is over. Update reads the input and switches moveAtPlayer.
 * FixedUpdate steers toward a point in front of that hero and plays the catch sound once on
 * arrival. Enemies the ball touches are destroyed, and each kill is reported to the generator and
 * the score. getPlayer exposes the current target so enemies can aim at it.
 */
using UnityEngine;

public class scr_Ball : MonoBehaviour {

	public GameObject PlayerOne,PlayerTwo;
	private GameObject moveAtPlayer;
	private scr_EnemyGenerator enemyGenerator;
	public GameObject score;
	private scr_Score scoreComponent;
	private AudioSource audioSource;
	public AudioClip deadSpider,throwed,catched;
	public float speed=1f;
	/// <summary>
	/// True while the ball is within 0.6 of its destination, so the catch sound plays once per
	/// arrival.
	/// </summary>
	private bool catchedBool=true;
	/// <summary>
	/// Latch for the Throw axis: holding it at 1 throws only once, until the axis returns to 0.
	/// </summary>
	private bool pushedUp=true;
	// Use this for initialization
	void Start () {
		audioSource=gameObject.GetComponent<AudioSource>();
		enemyGenerator=GameObject.FindWithTag("EnemyGenerator").GetComponent<scr_EnemyGenerator>();
		scoreComponent=score.GetComponent<scr_Score>();
		moveAtPlayer=PlayerTwo;
	
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetAxisRaw ("Throw")==0){
			pushedUp=true;
			}
		if (!GameOver.gameOverBool){
			if (Input.GetButtonDown ("Throw") || ((Input.GetAxisRaw ("Throw")==1) && pushedUp)) {
				pushedUp=false;
				audioSource.PlayOneShot(throwed);
				if (moveAtPlayer.Equals(PlayerOne)){
					moveAtPlayer = PlayerTwo;
					}
			    else {
					moveAtPlayer = PlayerOne;
					}
				}
			}
		
	}

	void FixedUpdate() {
		Vector3 destination=getPlayerPosition();
		transform.position = Vector3.MoveTowards(transform.position, destination, speed*Time.deltaTime);
		
		if (Vector3.Distance(transform.position, destination)<0.6f) {
			if (!catchedBool) {
				audioSource.PlayOneShot(catched);
				catchedBool=true;
			}
			}
		else{
			catchedBool=false;
			}
		}
	
	private Vector3 getPlayerPosition(){
		// Point 0.5 units along the hero's facing: a z rotation of 90 degrees gives cos 0 and sin
		// 1, so the point sits 0.5 above the hero.
		return new Vector3(moveAtPlayer.GetComponent<Transform>().position.x+Mathf.Cos(Mathf.PI/180*moveAtPlayer.GetComponent<Transform>().eulerAngles.z)*0.5f,moveAtPlayer.GetComponent<Transform>().position.y+Mathf.Sin(Mathf.PI/180*moveAtPlayer.GetComponent<Transform>().eulerAngles.z)*0.5f, moveAtPlayer.GetComponent<Transform>().position.z);
		}

	void OnTriggerEnter2D (Collider2D col){
		if (!GameOver.gameOverBool){
			if (col.gameObject.tag =="Enemy"){
				audioSource.PlayOneShot(deadSpider);
				Destroy(col.gameObject);
				enemyGenerator.decreaseActualEnemies();
				scoreComponent.hit();
				}
		}
		}
	public GameObject getPlayer(){
		return moveAtPlayer;
		}
	}
