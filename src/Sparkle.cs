/*
 * Hides the sprite, waits StartDelay seconds, then flashes it repeatedly. Each flash grows the
 * sprite from 0.3 scale by 0.03 per step for 20 steps while turning it 4 degrees per step, then
 * hides it and rests 3 to 8.4 seconds.
 */
using UnityEngine;
using System.Collections;

public class Sparkle : MonoBehaviour {
	float SparkleSize = 0.3f;
	public float StartDelay = 0;

	void Start () {
		GetComponent<Renderer>().enabled = false;
		StartCoroutine(Spark());
	}

	IEnumerator Spark(){
		yield return new WaitForSeconds(StartDelay);
		while(gameObject.activeSelf){
			transform.localScale = new Vector3(SparkleSize, SparkleSize, 1);
			GetComponent<Renderer>().enabled = true;
			for (int i = 0; i < 20; i++) {
				transform.localScale = new Vector3(SparkleSize+i*0.03f, SparkleSize+i*0.03f, 1);
				transform.Rotate(new Vector3(0f, 0f, 4f));
				yield return new WaitForSeconds (0.01f);
			}
			GetComponent<Renderer>().enabled = false;

			yield return new WaitForSeconds (Random.Range (3f, 8.4f));
		}
		yield return null;
	}
}
