using UnityEngine;

public class UVAnimator : MonoBehaviour {

	public float USpeed;
	public float VSpeed;

	void Start() {

	}

	void Update() {
		// Reading .material gives this renderer its own material copy, so objects sharing the
		// original do not scroll.
		Vector2 offset = GetComponent<Renderer>().material.mainTextureOffset + new Vector2(USpeed * Time.deltaTime, VSpeed * Time.deltaTime);
		// This is to avoid a floating point error that happens if you
		// add a number big enough to lose fraction accuracy
		offset.x = offset.x%1f;
		offset.y = offset.y%1f;
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
