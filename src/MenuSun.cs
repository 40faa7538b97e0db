/*
 * Rotates the object 0.1 degree about z each frame, so spin speed follows the frame rate.
 */
using UnityEngine;

public class MenuSun : MonoBehaviour {
	void Start () {
	
	}
		
	void Update () {
		transform.Rotate(new Vector3(0f, 0f, 0.1f));
	}
}
