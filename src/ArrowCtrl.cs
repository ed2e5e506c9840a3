/*
 * Points a tutorial arrow at targetTransform. It places the arrow 75 units above or below the
 * target, rotates it to face the target and bobs it toward the target in an endless yoyo tween.
 * ChangeTarget hides the arrow when there is no target or shouldShow is false.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowCtrl : MonoBehaviour {

	public Transform targetTransform;
	public bool shouldShow = true;
	Vector2 targetPosition = new Vector2(0, 0);
	Tweener tween;

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}

	/// <summary>
	/// Killing the tween stops it moving the arrow while it is disabled.
	/// </summary>
	private void OnDisable() {
		if (tween != null) {
			tween.Kill();
		}
	}


	void Animate(Vector2 pos) {

		// The old tween is killed first, so two loops never fight over the position.
		if (tween != null) {
			tween.Kill();
		}

		tween = transform.DOMove(pos, 0.5f)
			.SetLoops(-1, LoopType.Yoyo);
	}

	/// <summary>
	/// Returns the angle from vec1 to vec2 plus 90 degrees. For an arrow 75 below its target,
	/// Atan2(75, 0) is 90°, giving 180.
	/// </summary>
	private float AngleBetweenVector2(Vector2 vec1, Vector2 vec2) {
		return Mathf.Atan2(vec2.y - vec1.y, vec2.x - vec1.x) * Mathf.Rad2Deg + 90;
	}

	public void ChangeTarget() {
		if (targetTransform == null || shouldShow == false) {
			Hide();
			return;
		}

		targetPosition = targetTransform.position;

		// The arrow sits below the target for the "missing_goods" helper or when the target is
		// above y = 0, and above the target otherwise.
		if (TutorialCtrl.instance.tutorial.helper == "missing_goods")
		{
			transform.position = new Vector2(targetPosition.x, targetPosition.y - 75);
		}
		else if (targetPosition.y > 0) {
			transform.position = new Vector2(targetPosition.x, targetPosition.y - 75);
		}
		else {
			transform.position = new Vector2(targetPosition.x, targetPosition.y + 75);
		}

		float angle = AngleBetweenVector2(transform.position, targetPosition);
		transform.eulerAngles = new Vector3(0, 0, angle);

		Animate(targetPosition);

		Show();
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}

}
