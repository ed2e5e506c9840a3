/*
 * Shows one time box by picking a random number of minutes, fading the box image in, holding it,
 * fading it out, then fading the number in and notifying the parent BoxesCtrl. Each step starts
 * from the previous tween's OnComplete, so one box takes about two seconds (0.5 + 0.5 delay + 0.5
 * + 0.5).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BoxIconTime : MonoBehaviour {

	public Image image;
	public Text txt;
	public int count;

	public void Start() {
	}

	public void Populate() {
		Init ();
		// The integer Range excludes its upper bound, so count is 5 to 24.
		count = Random.Range (5, 25);
		txt.text = count.ToString ();
		Animate ();
	}

	void Init() {
		var color = image.color;
		color.a = 0f;
		image.color = color;

		color = txt.color;
		color.a = 0f;
		txt.color = color;
	}

	void Animate() {
		image.DOFade (1f, 0.5f).OnComplete(ImageFadedIn);
	}

	void ImageFadedIn() {
		image.DOFade (0f, 0.5f).SetDelay(0.5f).OnComplete(ImageFadedOut);
	}

	void ImageFadedOut() {
		txt.DOFade (1f, 0.5f).OnComplete (TextFadedIn);
	}

	void TextFadedIn() {
		transform.parent.gameObject.GetComponent<BoxesCtrl> ().TextFadedIn ();
	}
}
