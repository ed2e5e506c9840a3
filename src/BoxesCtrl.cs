/*
 * Runs the group reveal for time boxes. Populate activates the first nr children and starts each
 * BoxIconTime. The first child to finish its text fade calls TextFadedIn, which adds up the
 * minutes, passes the total to ScoreManager.SetTime and moves every box onto the label. The first
 * box to arrive then fades the numbers out and fades the total in. The two flags let each stage
 * run only once per Populate, although every active child calls back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BoxesCtrl : MonoBehaviour {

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
		// A zero-length fade hides the label at once, and it stays hidden until the boxes reach
		// it.
		txt.DOFade (0, 0);
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			child = gameObject.transform.GetChild (i).gameObject;
			// Children past nr are hidden. If nr is zero or less, no box starts, no callback comes
			// and the label never shows.
			if (i < nr) {
				child.SetActive (true);
				child.GetComponent<BoxIconTime> ().Populate ();
			} else {
				child.SetActive (false);
			}
		}
	}

	public void TextFadedIn() {
		if (didAnimation1)
			return;
		didAnimation1 = true;
		// The grid layout is switched off so that it does not pull the boxes back into place while
		// DOMove tweens them.
		glg.enabled = false;

		int count = 0;
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			child = gameObject.transform.GetChild (i).gameObject;
			if (i < nr) {
				child.transform.DOMove(txt.gameObject.transform.position, 0.5f).OnComplete(BoxMovedToCenter);
				count += child.GetComponent<BoxIconTime> ().count;
			}
		}
		TappyTower.ScoreManager.Instance.SetTime (count);
		// Boxes showing 5, 12 and 20 give a total of 37, shown as "+37 minutes".
		txt.text = "+" + count + " minutes";
	}

	void BoxMovedToCenter() {
		if (didAnimation2)
			return;
		didAnimation2 = true;

		for (int i = 0; i < gameObject.transform.childCount; i++) {
			child = gameObject.transform.GetChild (i).gameObject;
			if (i < nr) {
				child.GetComponent<BoxIconTime>().txt.DOFade (0f, 0.5f);
			}
		}

		TextFadedOut ();
	}

	void TextFadedOut() {
		txt.gameObject.SetActive (true);
		txt.DOFade (1f, 0.5f).OnComplete(EntireAnimationCompleted);
	}

	void EntireAnimationCompleted() {
		
	}
}
