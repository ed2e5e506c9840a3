/*
 * Fades a diamond icon in from fully transparent over half a second, then tells the DiamondsCtrl
 * on its parent so the group animation can go on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BoxIconDiamond : MonoBehaviour {

	public Image image;
	public int count = 1;

	public void Start() {
	}

	public void Populate() {
		Init ();
		Animate ();
	}

	void Init() {
		var color = image.color;
		color.a = 0f;
		image.color = color;
	}

	void Animate() {
		image.DOFade (1f, 0.5f).OnComplete(ImageFadedIn);
	}

	void ImageFadedIn() {
		// The parent object must carry a DiamondsCtrl, since the component is fetched from it
		// without a check.
		transform.parent.gameObject.GetComponent<DiamondsCtrl> ().ImageFadedIn ();
	}
}
