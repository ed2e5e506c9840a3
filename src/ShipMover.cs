/*
 * Bobs the ship 0.2 units above and below its starting position and rocks it by up to 5 degrees
 * around z, both at two radians per second.
 */
using UnityEngine;

public class ShipMover : MonoBehaviour {

	Vector3 _primaryPosition = Vector3.zero;

	void Start() {
		_primaryPosition = transform.position;
	}

	void Update() {
		transform.position = _primaryPosition + new Vector3 (0f, Mathf.Sin (Time.time * 2f) * 0.2f, 0f);
		transform.eulerAngles = new Vector3 (0f, 0f, Mathf.Cos (-Time.time * 2f) * 5f);
	}
}
