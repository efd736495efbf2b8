/*
 * Moves one of two heroes from that hero's own input axes, keeps it inside the screen and its own
 * half of the field, and stops it once the game is over.
 */
using UnityEngine;

public class scr_Controls : MonoBehaviour {

	public float walkSpeed=1;
	public bool playerOne=true;
	private string xAxisName;
	private string yAxisName;
	private Rigidbody2D myRigidbody2D;
	// Use this for initialization
	void Start () {
		if (playerOne){
			xAxisName="Heroe one horizontal";
			yAxisName="Heroe one vertical";
			}
		else {
			xAxisName="Heroe two horizontal";
			yAxisName="Heroe two vertical";
			}
		myRigidbody2D=gameObject.GetComponent<Rigidbody2D>();
		}
	
	// Update is called once per frame
	void Update () {
		
	}
	void FixedUpdate() {
		if (!GameOver.gameOverBool){
			float movementX=Input.GetAxisRaw(xAxisName)*walkSpeed*Time.deltaTime;
			float movementY=Input.GetAxisRaw(yAxisName)*walkSpeed*Time.deltaTime;
			// Each edge check cancels only movement pushing further out, so a hero past a bound
			// can still move back in.
			if (transform.position.x>8.5 && Input.GetAxisRaw(xAxisName)>0)
				movementX=0;
			if (transform.position.x<-8.5 && Input.GetAxisRaw(xAxisName)<0)
				movementX=0;
			if (transform.position.y>4.5 && Input.GetAxisRaw(yAxisName)>0)
				movementY=0;
			if (transform.position.y<-4.5 && Input.GetAxisRaw(yAxisName)<0)
				movementY=0;
			// Player one may not move right past x -0.5 and player two not left past 0.5, which
			// keeps each hero on its own side of the centre.
			if (playerOne) {
				if (transform.position.x>-0.5 && Input.GetAxisRaw(xAxisName)>0)
					movementX=0;
			}
			if (!playerOne) {
				if (transform.position.x<0.5 && Input.GetAxisRaw(xAxisName)<0)
					movementX=0;
			}

			myRigidbody2D.velocity=new Vector2(movementX,movementY);
		}
		else myRigidbody2D.velocity=new Vector2(0,0);
		}
	
	}
