/*
 * Drifts a sprite sideways with wraparound and can bob it up and down. Update moves it at Speed
 * units per second while AllowMove is set. Float, started once in Start when AllowFloat is set,
 * raises and lowers it in small steps for as long as the object runs.
 */
using UnityEngine;
using System.Collections;

public class Bottle:MonoBehaviour {
	public bool AllowMove = false;
	public bool LeftDirection = true;
	public bool AllowFloat = false;
	public bool Loop = true;
	public float Speed = 1;
	public int FloatSeed = 0;

	void Start(){
		if(AllowFloat){
			StartCoroutine(Float());
		}
	}

	void Update () {	
		if(AllowMove){
			if(LeftDirection){
				// Moving left, past x −7 the sprite jumps to 12 when Loop is set and otherwise
				// stays at the edge. Moving right mirrors this between 7 and −12.
				if(transform.position.x > -7){
					transform.position = new Vector3(transform.position.x - Speed*Time.deltaTime, transform.position.y, transform.position.z);
				}else{
					if(Loop){
						transform.position = new Vector3(12, transform.position.y, transform.position.z);
					}
				}
			}else{
				if(transform.position.x < 7){
					transform.position = new Vector3(transform.position.x + Speed*Time.deltaTime, transform.position.y, transform.position.z);
				}else{
					if(Loop){
						transform.position = new Vector3(-12, transform.position.y, transform.position.z);
					}
				}
			}
		}
	}

	IEnumerator Float(){
		bool floating = true;
		while(floating){
			int StartPos = 0;
			// FloatSeed shortens only the first rise, then resets to 0. Seed 4 gives 6 up steps
			// and 10 down, leaving the sprite 0.04 lower from then on.
			if(FloatSeed>0){
				StartPos = FloatSeed;
				FloatSeed = 0;
			}
			// Each step is 0.01 units every 0.05 s, so a full cycle rises 0.1 and falls 0.1 over
			// about one second.
			for (int i = StartPos; i < 10; i++) {
				transform.position = new Vector3(transform.position.x, transform.position.y+0.01f, transform.position.z);
				yield return new WaitForSeconds (0.05f);
			}
			for (int i = 0; i < 10; i++) {
				transform.position = new Vector3(transform.position.x, transform.position.y-0.01f, transform.position.z);
				yield return new WaitForSeconds (0.05f);
			}
		}
		yield return null;
	}

}
