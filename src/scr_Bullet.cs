using UnityEngine;

public class scr_Bullet : MonoBehaviour {

	public float speed=1f;

	/// <summary>
	/// Flies along its z rotation, as set by the spider that fired it, and is removed once it is
	/// past the edges where the spiders come in.
	/// </summary>
	void FixedUpdate() {
		float angle=Mathf.PI/180*transform.eulerAngles.z;
		transform.position=new Vector3(transform.position.x+Mathf.Cos(angle)*speed*Time.deltaTime,transform.position.y+Mathf.Sin(angle)*speed*Time.deltaTime,transform.position.z);
		if (transform.position.x>12 || transform.position.x<-12 || transform.position.y>8 || transform.position.y<-8)
			Destroy(gameObject);
		}
	}
