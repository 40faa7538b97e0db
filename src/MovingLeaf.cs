/*
 * Sways a UI leaf around its starting z rotation. Awake stores that rotation and starts the
 * looping idle sway Animate. Update measures velocity each frame, and when the leaf begins to move
 * it stops all coroutines and runs MovingAnimation. MovingAnimation swings harder while vertical
 * velocity is nonzero, then restarts Animate.
 */
using UnityEngine;
using System.Collections;

public class MovingLeaf : MonoBehaviour {
	RectTransform rect;
	Transform myTransform;
	void Awake(){
		rect = GetComponent<RectTransform>();
		_defaultRotation = rect.rotation.eulerAngles;
		myTransform = transform;
		_lastPosition = myTransform.position;
		isMoving = false;
		StartCoroutine(Animate());
	}

	Vector3 _lastPosition;
	float _lastTime;
	private Vector3 _defaultRotation;
	private Vector3 _velocity;
	private bool isMoving;
	void Update( )
	{
		// Velocity is the frame's position change divided by the frame time.
		_velocity = (myTransform.position - this._lastPosition) / Time.deltaTime;
		_lastPosition = myTransform.position;
		if (_velocity.x != 0 || _velocity.y != 0) {
			if (!isMoving) {
				StopAllCoroutines();
				isMoving = true;
				StartCoroutine (MovingAnimation ());
			}
		}	
	}

	IEnumerator MovingAnimation(){
		// Vertical velocity is checked only between full swings of 169 frames: to +12 degrees over
		// 9 frames (Lerp stops at 0.9 of the way), back over 30, out to +8 over 50, and back over
		// 80.
		while (_velocity.y != 0) {
			float _target = _defaultRotation.z + 12;
			float _start = rect.rotation.eulerAngles.z;
			for (int i = 1; i < 10; i++) {
				float _new = Mathf.Lerp (_start, _target, i / 10f);
				Vector3 _newrot = _defaultRotation;
				_newrot.z = _new;
				rect.rotation = Quaternion.Euler (_newrot);
				yield return null;
			}
			for (int i = 0; i < 30; i++) {
				float _new = Mathf.SmoothStep (_target, _defaultRotation.z, i / 30f);
				Vector3 _newrot = _defaultRotation;
				_newrot.z = _new;
				rect.rotation = Quaternion.Euler (_newrot);
				yield return null;
			}	

			_target = _defaultRotation.z + 8;

			for (int i = 0; i < 50; i++) {
				float _new = Mathf.SmoothStep (_defaultRotation.z, _target, i / 50f);
				Vector3 _newrot = _defaultRotation;
				_newrot.z = _new;
				rect.rotation = Quaternion.Euler (_newrot);
				yield return null;
			}	
			for (int i = 0; i < 80; i++) {
				float _new = Mathf.SmoothStep (_target, _defaultRotation.z, i / 80f);
				Vector3 _newrot = _defaultRotation;
				_newrot.z = _new;
				rect.rotation = Quaternion.Euler (_newrot);
				yield return null;
			}	
		
		}
		isMoving = false;
		StartCoroutine(Animate());
		yield return null;
	}

	IEnumerator Animate(){
		
		while (true) {
			// Each idle cycle picks a new peak 2 to 7 degrees above rest, eases there over 100
			// frames, then returns over 100 frames to the angle the cycle started from.
			float _target = _defaultRotation.z + Random.Range (2f, 7f);
			float _start = rect.rotation.eulerAngles.z;
			for (int i = 0; i < 100; i++) {
				float _new = Mathf.SmoothStep (_start, _target, i / 100f);
				Vector3 _newrot = _defaultRotation;
				_newrot.z = _new;
				rect.rotation = Quaternion.Euler (_newrot);
				yield return null;
			}
			for (int i = 0; i < 100; i++) {
				float _new = Mathf.SmoothStep (_target, _start, i / 100f);
				Vector3 _newrot = _defaultRotation;
				_newrot.z = _new;
				rect.rotation = Quaternion.Euler (_newrot);
				yield return null;
			}

			yield return null;
		}
	}

}
