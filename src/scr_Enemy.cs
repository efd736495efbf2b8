/*
 * Drives an enemy that alternates between walking to a random point and standing still to shoot.
 * In GO mode, FixedUpdate steps it toward destination and turns it along the path. On arrival it
 * stops animating and switches to SHOOT. Update then picks a bullet count, fires the bullets one
 * coroutine at a time, and returns to GO with a new destination. While shooting, it turns toward
 * the hero the ball is heading to.
 */
using UnityEngine;
using System.Collections;
using System;

public class scr_Enemy : MonoBehaviour {
	private const int GO=0;
	private const int SHOOT=1;


	public GameObject bullet;
	public float speed=1;
	private Vector3 destination;
	private int mode;
	/// <summary>
	/// A value of -1 means no bullet count has been chosen yet for the current stop.
	/// </summary>
	private int numberOfBullets=-1;
	private bool inCoroutine=false;
	private GameObject target;
	private AudioSource myAudio;
	public AudioClip shot;
	private scr_Ball ball;
	public Animator anim;


	public float rotationSpeed=1;

	
	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator> ();
		ball=GameObject.FindWithTag("Ball").GetComponent<scr_Ball>();
		destination=new Vector3(UnityEngine.Random.Range(-8f,8f),UnityEngine.Random.Range(-3f,3f),transform.position.z);
		target=selectTarget();
		myAudio=gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameOver.gameOverBool && mode==SHOOT) {
			target=selectTarget();
			if (numberOfBullets==-1){
				// Range(0,6) yields 0 to 5 bullets; a count of 0 sends the enemy back to GO on the
				// next frame.
				numberOfBullets=UnityEngine.Random.Range(0,6);
				}
			else if (numberOfBullets>0 && !inCoroutine){
				StartCoroutine(Shoot());
				}
			else if (numberOfBullets==0){
				numberOfBullets=-1;
				mode=GO;
				destination=new Vector3(UnityEngine.Random.Range(-8f,8f),UnityEngine.Random.Range(-3f,3f),transform.position.z);
				}
			}
		}
	
	private void rotateToPlayer(GameObject target){
		Vector3 vectorToTarget= target.transform.position-transform.position;
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
		transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * rotationSpeed);
		}
	
	private GameObject selectTarget(){
		return ball.getPlayer();
		}
	
	IEnumerator Shoot(){
		inCoroutine=true;
		// Random delay of 0.5 to 2 seconds before each shot.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f,2f));
		myAudio.PlayOneShot(shot);
		Instantiate(bullet,transform.position,transform.rotation);
		numberOfBullets--;
		inCoroutine=false;
		}
	
	void FixedUpdate() {
		if (mode==GO) {
			if (transform.position!=destination){
				anim.enabled=true;
				// MoveTowards lands exactly on destination once within speed of it, which lets the
				// inequality test above end the walk.
				transform.position=Vector3.MoveTowards(transform.position, destination, speed);
				Vector3 vectorToTarget= destination-transform.position;
				float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
				Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
				transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * rotationSpeed);
			}
			else {
				anim.enabled=false;
				mode=SHOOT;
				}
			}
		else {
			rotateToPlayer(target);
			}
		}


	}
