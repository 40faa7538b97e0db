/*
 * Pushes and spins each rigidbody in RigidBodies once when the object starts, then deactivates the
 * whole object four seconds later.
 */
using UnityEngine;
using System.Collections;

public class BlockBreak : MonoBehaviour {
	public Rigidbody2D[] RigidBodies;
	public float ExplosionTorque = 200;
	public Vector2 ExplosionForce = new Vector2(0, 150);
	Transform myTransform;

	void Start () {
		myTransform = transform;
		StartCoroutine(AddBreakEffect());
	}

	IEnumerator AddBreakEffect(){
		for (int a = 0; a < RigidBodies.Length; a++) {
			// The sideways push grows with each piece's local x, so pieces left of centre fly left
			// and pieces right of centre fly right. The force is applied two units below this
			// object.
			RigidBodies [a].AddForceAtPosition (ExplosionForce + new Vector2(RigidBodies[a].transform.localPosition.x*Random.Range(500, 1500), 0), 
				new Vector2 (myTransform.position.x , myTransform.position.y-2));
			RigidBodies [a].AddTorque (ExplosionTorque + Random.Range (100, 1000));
		}
		yield return new WaitForSeconds (4);
		gameObject.SetActive (false);
		yield return null;
	}
}
