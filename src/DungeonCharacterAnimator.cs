/*
 * Swings the object between x = -3 and x = 3 along a cosine. Each object gets its own random phase
 * and speed, and its horizontal scale flips each half cycle, when the direction of motion
 * reverses.
 */
using UnityEngine;

public class DungeonCharacterAnimator : MonoBehaviour {

	float _initialRandomTime;
	float _randomSpeed;

	void Start() {
		_initialRandomTime = Random.Range (0f, 3f);
		_randomSpeed = Random.Range (1f, 1.7f);
	}

	void Update() {
		float time = Time.time * _randomSpeed + _initialRandomTime;
		transform.position = new Vector3 (Mathf.Cos (time) * 3f, transform.position.y, transform.position.z);

		float mod = time % (2f * Mathf.PI);
		// For time 4, mod is 4, which is above π, so the sprite is mirrored while it moves right.
		if (mod < (2f * Mathf.PI) / 2f) {
			transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		} else {
			transform.localScale = new Vector3 (-0.5f, 0.5f, 0.5f);
		}
	}
}
