/*
 * Shows and turns a hero's foot sprite from that hero's input axes, and hides it when no axis is
 * pressed or the game is over. Each Update builds a point one unit from the current position in
 * the pressed direction and plays the hero's walk animation. It then slerps the rotation toward
 * that direction.
 */
using UnityEngine;

public class scr_FootAnimations : MonoBehaviour {
	public Animator anim;

	public bool playerOne=true;
	private string xAxisName;
	private string yAxisName;
	private string animationName;

	// Use this for initialization
	void Start () {
		if (playerOne){
			xAxisName="Heroe one horizontal";
			yAxisName="Heroe one vertical";
			animationName="redanim";
			}
		else {
			xAxisName="Heroe two horizontal";
			yAxisName="Heroe two vertical";
			animationName="blueanim";
			}
		}
	
	// Update is called once per frame
	void Update () {
		if (!GameOver.gameOverBool){
			Vector3 position=transform.position;
			// Axis values within 0.01 of zero count as released; with both axes released, the
			// sprite is hidden and the last rotation is kept.
			if (Input.GetAxisRaw (xAxisName) < 0.01f && Input.GetAxisRaw (xAxisName) > -0.01f &&
				Input.GetAxisRaw (yAxisName) < 0.01f && Input.GetAxisRaw (yAxisName) > -0.01f) {
				GetComponent<SpriteRenderer>().enabled=false;
				return;
				}
			else {
				GetComponent<SpriteRenderer>().enabled=true;
				}
			
			// Direction vector built from the axes: straight moves take one branch, diagonals
			// another.
			if (Input.GetAxisRaw (xAxisName) < 0 && Input.GetAxisRaw (yAxisName)<0.01f && Input.GetAxisRaw (yAxisName)>-0.01f) { 
				position-=new Vector3(1f,0f,0f);
				anim.Play(animationName);
				}
			if (Input.GetAxisRaw (xAxisName) > 0 && Input.GetAxisRaw (yAxisName)<0.01f && Input.GetAxisRaw (yAxisName)>-0.01f) { 
				position+=new Vector3(1f,0f,0f);
				anim.Play(animationName);
				}
			if (Input.GetAxisRaw (xAxisName) < 0.01f && Input.GetAxisRaw (xAxisName) > -0.01f && Input.GetAxisRaw (yAxisName)>0) { 
				position+=new Vector3(0f,1f,0f);
				anim.Play(animationName);
				}
			if (Input.GetAxisRaw (xAxisName) < 0.01f && Input.GetAxisRaw (xAxisName) > -0.01f && Input.GetAxisRaw (yAxisName)<0) { 
				position-=new Vector3(0f,1f,0f);
				anim.Play(animationName);
				}
			// Diagonal offsets are one unit on each axis; for example, x -1 and y -1 gives
			// (-1,-1), which faces -135 degrees.
			if (Input.GetAxisRaw (xAxisName) < 0 && Input.GetAxisRaw (yAxisName)<0) { 
				position-=new Vector3(1f,1f,0f);
				anim.Play(animationName);
				}
			if (Input.GetAxisRaw (xAxisName) > 0 && Input.GetAxisRaw (yAxisName)>0) { 
				position+=new Vector3(1f,1f,0f);
				anim.Play(animationName);
				}
			if (Input.GetAxisRaw (xAxisName) < 0 && Input.GetAxisRaw (yAxisName)>0) { 
				position+=new Vector3(-1f,1f,0f);
				anim.Play(animationName);
				}
			if (Input.GetAxisRaw (xAxisName) > 0 && Input.GetAxisRaw (yAxisName)<0) { 
				position+=new Vector3(1f,-1f,0f);
				anim.Play(animationName);
				}
			// Atan2 of the offset gives the facing in degrees; for example, an offset of (1,0)
			// gives 0 and (0,1) gives 90.
			Vector3 vectorToTarget= position-transform.position;
			float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			// A factor of deltaTime times 10 eases the turn over several frames instead of
			// snapping to the new angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 10f);
			}
		else GetComponent<SpriteRenderer>().enabled=false;

		}
}
