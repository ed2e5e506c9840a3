/*
 * Each frame, places this object over dungeonCharacter in x and y while keeping its own depth.
 */
using UnityEngine;

public class FogOfWarAlphaPositioner : MonoBehaviour {

	public Transform dungeonCharacter;

	void Start() {
		
	}

	void Update() {
		transform.position = new Vector3 (dungeonCharacter.position.x, dungeonCharacter.position.y, transform.position.z);
	}
}
