/*
 * Scrollable strip of landmark buttons. Init caches the ScrollRect, its content and the mask rect
 * once, and Populate then hands off to LandmarksButtonsCtrl. CenterOnItem moves the target's
 * centre under the mask's centre by tweening the normalized scroll position over 0.2 s.
 * ResetScroll jumps straight to (0,0).
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LandmarksTopBarCtrl : MonoBehaviour
{
	public LandmarksButtonsCtrl landmarksButtonsCtrl;

	RectTransform maskTransform;
	ScrollRect mScrollRect;
	RectTransform mScrollTransform;
	RectTransform mContent;
	Vector3 difference;
	Vector3 newNormalizedPosition;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void Init()
	{
		if(mScrollRect == null)
        {
            mScrollRect = GetComponent<ScrollRect>();
            mScrollTransform = mScrollRect.transform as RectTransform;
            mContent = mScrollRect.content;
            // Finds the mask rect that CenterOnItem uses as its reference point.
            Reset();
        }
	}

	public void Populate()
	{
		Init();
		gameObject.SetActive(true);
		landmarksButtonsCtrl.Populate();
	}

	public void ResetScroll()
	{
		newNormalizedPosition = Vector3.zero;
		mScrollRect.normalizedPosition = newNormalizedPosition;
	}

	public void CenterOnItem(RectTransform target)
	{
		Vector3 targetPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));
		Vector3 maskPoint = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(maskTransform));
		// Both points are in the scroll rect's local space, so this is the offset needed to bring
		// the target under the mask's centre.
		difference = maskPoint - targetPoint;//between

		difference.z = 0f;
		// Axes that cannot scroll contribute no movement.
		if (!mScrollRect.horizontal)
            {
                difference.x = 0f;
		}
		if (!mScrollRect.vertical)
		{
			difference.y = 0f;
		}
		// Divides by the scrollable extent: content 1000 wide in a 400-wide view gives 600, so a
		// 150 offset becomes 0.25.
		Vector2 normalizedDifference = new Vector2(difference.x / (mContent.rect.size.x - mScrollTransform.rect.size.x), difference.y / (mContent.rect.size.y - mScrollTransform.rect.size.y));
		newNormalizedPosition = mScrollRect.normalizedPosition - normalizedDifference;

		// Keeps the position within 0–1 unless the scroll rect allows unrestricted movement.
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
    
    void Awake()
    {
        
    }

	void Reset()
    {
        if (maskTransform == null)
        {
            Mask componentInChildren = GetComponentInChildren<Mask>(true);
            if (componentInChildren)
            {
                maskTransform = componentInChildren.rectTransform;
            }
            // Falls back to a RectMask2D when no Mask component is found.
            if (maskTransform == null)
            {
                RectMask2D componentInChildren2D = GetComponentInChildren<RectMask2D>(true);
                if (componentInChildren2D)
                {
                    maskTransform = componentInChildren2D.rectTransform;
                }
            }
        }
    }

    Vector3 GetWidgetWorldPoint(RectTransform target)
    {
        // Offset from the pivot to the rect's centre: pivot x 0 and width 200 give +100.
        Vector3 v = new Vector3((0.5f - target.pivot.x) * target.rect.size.x, (0.5f - target.pivot.y) * target.rect.size.y, 0f);
        return target.parent.TransformPoint(target.localPosition + v);
    }

    Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
    {
        return target.InverseTransformPoint(worldPoint);
    }
}
