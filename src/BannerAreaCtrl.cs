/*
 * Reserves screen height for the ad banner by resizing this RectTransform: banner height when a
 * banner is shown or dev mode is on, and zero otherwise. ShowDevelopment toggles dev mode and
 * shows or hides every child to match. The component also runs in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class BannerAreaCtrl : MonoBehaviour {

	public static BannerAreaCtrl instance;

	private RectTransform bannerRect;

	public bool devMode = false;

	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	// Use this for initialization
	void Start() {
		bannerRect = this.GetComponent<RectTransform>();
		bannerRect.sizeDelta = new Vector2(bannerRect.sizeDelta.x, GetBannerHeight());
		ShowDevelopment(false);
	}

	// Update is called once per frame
	void Update() {

	}

	public Vector2 GetSize() {
		return bannerRect.sizeDelta;
	}

	/// <summary>
	/// The height is 50 * dpi / 160 rounded, with a floor of 200. For example, 480 dpi gives 150,
	/// which becomes 200, while 800 dpi gives 250.
	/// </summary>
	public float GetBannerHeight() {

		float bannerHeight = Mathf.RoundToInt((50 * Screen.dpi / 160));

		if (bannerHeight < 200) {
			bannerHeight = 200;
		}

		return bannerHeight;
	}

	public void ShowDevelopment(bool value) {
		devMode = value;

		foreach (Transform child in this.gameObject.transform) {
			child.gameObject.SetActive(value);

		}

		MatchSizeOfBanner(value);
	}

	public void MatchSizeOfBanner(bool value) {
		// Does nothing until GameCtrl.instance exists.
		if (GameCtrl.instance == null) {
			return;
		}

		// Dev mode keeps the full height regardless of value, so ad hide calls can't collapse it.
		if (devMode == true) {
			bannerRect.sizeDelta = new Vector2(bannerRect.sizeDelta.x, GetBannerHeight());
			return;
		}

		if (value == true) {
			bannerRect.sizeDelta = new Vector2(bannerRect.sizeDelta.x, GetBannerHeight());
		}
		else {
			bannerRect.sizeDelta = new Vector2(bannerRect.sizeDelta.x, 0);
		}
	}
}
