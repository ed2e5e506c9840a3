/*
 * Controls the scrollable top bar. Populate caches the ScrollRect, its content and a mask rect on
 * first use, shows the bar and passes the id to ProductionButtonsCtrl. CenterOnItem tweens the
 * scroll so that a target's center lines up with the mask's center, and ResetScroll jumps back to
 * normalized position zero. Both scroll methods use the cached ScrollRect, so Populate must have
 * run first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TopBarCtrl : MonoBehaviour
{
	public MiddleAreaCtrl middleAreaCtrl;
	public ProductionButtonsCtrl productionButtonsCtrl;

	private RectTransform maskTransform;
	private ScrollRect mScrollRect;
	private RectTransform mScrollTransform;
	private RectTransform mContent;
	private Vector3 difference;
	private Vector3 newNormalizedPosition;

    void Start()
    {
    }

    void Update ()
    {
        
    }

	public void Hide()
	{
    	gameObject.SetActive(false);
	}

	private void Init()
	{
		// Caching is keyed on mScrollRect, so the lookups and the mask search run only once.
		if (mScrollRect == null)
		{
			mScrollRect = GetComponent<ScrollRect>();
			mScrollTransform = mScrollRect.transform as RectTransform;
			mContent = mScrollRect.content;
			Reset();
		}
	}

    public void Populate(int id)
    {
		Init();

        gameObject.SetActive(true);

		productionButtonsCtrl.Populate(id);
	}

    public void ResetScroll()
    {
		newNormalizedPosition = Vector3.zero;
		mScrollRect.normalizedPosition = newNormalizedPosition;
    }

	public void CenterOnItem (RectTransform target)
	{
		// Both centers are taken in the scroll view's local space, so their difference is a local
		// offset.
		Vector3 itemPos = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
		Vector3 centerPos = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(maskTransform));
		difference = (centerPos - itemPos);
		
		difference.z = 0f;

		if (!mScrollRect.horizontal) difference.x = 0f;
		if (!mScrollRect.vertical) difference.y = 0f;

		// The offset is divided by how far the content exceeds the viewport, which turns it into
		// normalized units. For example, content 1000 wide, a view 600 wide and an offset of 100
		// give 0.25.
		Vector2 offset = new Vector2(difference.x / (mContent.rect.size.x - mScrollTransform.rect.size.x),
									 difference.y / (mContent.rect.size.y - mScrollTransform.rect.size.y));
		
		newNormalizedPosition = mScrollRect.normalizedPosition - offset;
		
		// In any mode other than Unrestricted, the target is clamped to 0..1 so that the tween
		// stays inside the content.
		if (mScrollRect.movementType != ScrollRect.MovementType.Unrestricted)
		{
			newNormalizedPosition.x = Mathf.Clamp01(newNormalizedPosition.x);
			newNormalizedPosition.y = Mathf.Clamp01(newNormalizedPosition.y);
		}

   	    mScrollRect.DONormalizedPos(newNormalizedPosition, 0.2f);
	}

	public void CenterBorder(Transform selectedBorder, Transform go)
	{
	}

	 private void Awake()
     {
     }

	#region Private Functions
	void Reset()
	{
		// Try to find the mask. If it's not set, search the child transforms
		if (maskTransform == null)
		{
			Mask mask = GetComponentInChildren<Mask>(true);
			if (mask) maskTransform = mask.rectTransform;

			if (maskTransform == null)
			{
				RectMask2D rectMask = GetComponentInChildren<RectMask2D>(true);
				if (rectMask) maskTransform = rectMask.rectTransform;
			}
		}
	}

	Vector3 GetWidgetWorldPoint(RectTransform target)
	{
		// Moves from the pivot to the rect's center. For example, pivot x 0 and width 200 add 100.
		Vector3 centerOffset = new Vector3((0.5f - target.pivot.x) * target.rect.size.x, (0.5f - target.pivot.y) * target.rect.size.y, 0f);
		Vector3 localPos = target.localPosition + centerOffset;
		return target.parent.TransformPoint(localPos);
	}

	Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
	{
		return target.InverseTransformPoint(worldPoint);
	}
	#endregion
}
