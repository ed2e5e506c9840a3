/*
 * Shows a badge image normally when active and with GameCtrl's materialBW when inactive. Init
 * fetches the Image and material only once, on first use, so Activate works even before Start has
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadgeCtrl : MonoBehaviour {

	Material materialBW;
	Image image;

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}

	public void Init() {
		if (image != null) {
			return;
		}

		image = gameObject.GetComponent<Image>();
		materialBW = GameCtrl.instance.materialBW;
	}

	public void Activate(bool value) {
		Init();


		if (value) {
			// Setting the material to null returns the Image to its default material.
			image.material = null;
		}
		else {
			image.material = materialBW;
		}
	}

	public void SetActive(bool value) {
		this.gameObject.SetActive(value);
	}
}
