/*
 * Pulses the uniform scale between 0 and maxScale.
 */
using UnityEngine;

public class NightAndDayMaskAnimator : MonoBehaviour {

	public float maxScale = 1f;
	public float speed;

	void Start() {
		transform.localScale = new Vector3 (0f, 0f, 0f);
	}

	void Update() {
		// The quarter-turn shift makes the scale 0 when Time.time*speed is 0 and maxScale when it
		// reaches π.
		float scale = ((Mathf.Sin (Time.time*speed - Mathf.PI/2f) + 1f) * 0.5f) * maxScale;
		transform.localScale = new Vector3 (scale, scale, scale);
	}
}
