/*
 * Loops a marker from the good's position to the slot's position: after a 0.5 s delay it moves
 * there over 2 s with in-out easing, and its image appears only when the movement starts. Each
 * completion restarts the move while the object is still active. StopAnimation kills the tween and
 * hides the object.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationGoodToSlotCtrl : MonoBehaviour {

	public RectTransform good;
	public RectTransform slot;
	public GameObject image;

	private Tweener tweener;

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}

	public void StartAnimation() {
		gameObject.SetActive(true);
		// The image is hidden during the delay, so the marker isn't seen sitting on the good
		// before it moves.
		image.SetActive(false);
		gameObject.transform.position = good.position;
		tweener = gameObject.transform.DOMove(slot.position, 2).SetEase(Ease.InOutQuad)
			.OnComplete(OnTweenComplete)
			.OnStart(OnTweenStart)
			.SetDelay(0.5f);
	}

	private void OnTweenStart() {
		image.SetActive(true);
	}

	private void OnTweenComplete() {
		// The loop ends here once the object has been hidden, so a finished tween doesn't
		// reactivate it.
		if (!gameObject.activeInHierarchy) {
			return;
		}

		StartAnimation();
	}


	public void StopAnimation() {
		if (tweener != null) {
			tweener.Pause();
			tweener.Kill();
			tweener = null;
		}

		this.gameObject.SetActive(false);
	}
}
