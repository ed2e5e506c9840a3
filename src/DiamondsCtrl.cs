/*
 * Does the same reveal as BoxesCtrl, but for diamonds. Populate fades in the first nr icons. The
 * first icon to finish calls ImageFadedIn, which adds up their counts and tweens every icon onto
 * the label. The first icon to arrive fades the icons out and shows the total. The flags keep each
 * stage to one run per Populate. The total is only displayed; nothing here records it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DiamondsCtrl : MonoBehaviour {

	public Text txt;
	public GridLayoutGroup glg;

	bool didAnimation1 = false;
	bool didAnimation2 = false;

	int nr = 3;
	GameObject child;

	void Start() {
	}

	public void DoReset() {
		txt.gameObject.SetActive (false);
		gameObject.SetActive (false);
		glg.enabled = true;
		didAnimation1 = false;
		didAnimation2 = false;
	}

	public void Populate(int _nr) {
		gameObject.SetActive (true);
		nr = _nr;
		didAnimation1 = false;
		didAnimation2 = false;
		glg.enabled = true;
		txt.DOFade (0, 0);
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			child = gameObject.transform.GetChild (i).gameObject;
			// If nr is larger than the child count, every child is shown.
			if (i < nr) {
				child.SetActive (true);
				child.GetComponent<BoxIconDiamond> ().Populate ();
			} else {
				child.SetActive (false);
			}
		}
	}

	public void ImageFadedIn() {
		if (didAnimation1)
			return;
		didAnimation1 = true;
		// The grid layout is disabled so that it does not override the positions set by the DOMove
		// tweens.
		glg.enabled = false;

		int count = 0;
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			child = gameObject.transform.GetChild (i).gameObject;
			if (i < nr) {
				child.transform.DOMove(txt.gameObject.transform.position, 0.5f).OnComplete(BoxMovedToCenter);
				count += child.GetComponent<BoxIconDiamond> ().count;
			}
		}
		// Three icons at the default count of 1 show "+3 Diamonds".
		txt.text = "+" + count + " Diamonds";
	}

	void BoxMovedToCenter() {
		if (didAnimation2)
			return;
		didAnimation2 = true;

		for (int i = 0; i < gameObject.transform.childCount; i++) {
			child = gameObject.transform.GetChild (i).gameObject;
			if (i < nr) {
				child.GetComponent<BoxIconDiamond>().image.DOFade (0f, 0.5f);
			}
		}

		TextFadedOut ();
	}

	void TextFadedOut() {
		txt.gameObject.SetActive (true);
		txt.DOFade (1f, 0.5f);
	}
}
