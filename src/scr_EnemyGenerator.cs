/*
 * Spawns enemies just off screen, one at a time at 1 to 2 second intervals, while the live count
 * is below a cap, and raises that cap every 20 seconds. actualEnemies rises on each spawn and
 * falls when the ball kills an enemy through decreaseActualEnemies.
 */
using UnityEngine;
using System.Collections;

public class scr_EnemyGenerator : MonoBehaviour {

	public GameObject enemy;
	private int actualEnemies=0;
	public int maximuEnemies=1;
	private bool inCoroutine=false;
	private bool inCoroutineTwo=false;
	private int increaseBy=1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!inCoroutine && actualEnemies<maximuEnemies){
			StartCoroutine(Generate());
		}
		if (!inCoroutineTwo) {
			StartCoroutine(IncreaseOfEnemies());
			}
	}
	
	public void decreaseActualEnemies(){
		actualEnemies-=1;
		}
	
	IEnumerator Generate(){
		inCoroutine=true;
		yield return new WaitForSeconds(Random.Range(1f,2f));
		if (!GameOver.gameOverBool) {
			Instantiate(enemy, generatePosition(), new Quaternion(0,0,0,0));
			actualEnemies++;
			}
		inCoroutine=false;
		}
		
	IEnumerator IncreaseOfEnemies(){
		inCoroutineTwo=true;
		yield return new WaitForSeconds(20f);
		// The cap grows by 1, then 2, then 3, so from the default of 1 it becomes 2, 4 and then 7.
		maximuEnemies+=increaseBy;
		increaseBy+=1;
		inCoroutineTwo=false;
		}
	
	private Vector3 generatePosition(){
		// Picks a side: 0 below, 1 left, 2 above or 3 right of the play area.
		int c = Random.Range(0,4);
		if (c==0)
			return (new Vector3(Random.Range(-9f,9f),-7f,0));
		if (c==1)
			return (new Vector3(-11, Random.Range(-5f,5f),0));
		if (c==2)
			return (new Vector3(Random.Range(-9f,9f),7,0));
		if (c==3)
			return (new Vector3(11, Random.Range(-5f,5f),0));
		else
			return (new Vector3(11, Random.Range(-5f,5f),0));
		}
	}
