/*
 * A coroutine started in Start sweeps the object along x from startX to endX at speed units per
 * second, waits delay seconds, and repeats forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogoSpecularityAnimator : MonoBehaviour {

	public float startX;
	public float endX;
	public float speed;
	public float delay;

	void Start() {
		StartCoroutine (AnimateSpecularity());
	}

	void Update() {
		
	}

	IEnumerator AnimateSpecularity() {
		while (true) {
			transform.position = new Vector3 (startX, transform.position.y, transform.position.z);
			// Reaching endX needs a positive speed. If startX is already at or past endX, the
			// sweep is skipped and only the delay runs.
			while (transform.position.x < endX) {
				transform.position += new Vector3 (Time.deltaTime * speed, 0, 0);
				yield return null;
			}
			yield return new WaitForSeconds (delay);
		}
	}
}
