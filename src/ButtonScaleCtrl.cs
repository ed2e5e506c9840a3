/*
 * Press feedback for a Button on the same object. While pressed, it shrinks to scaleFactor times
 * the scale cached in Start, and it restores that scale on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonScaleCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float scaleFactor = 0.95f;

    private Button button;
    private Vector3 originalScale;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Does nothing without a Button component or while the button is not interactable;
        // otherwise a scale of 1 becomes 0.95 when pressed.
        if (button == null)
            return;

        if (!button.interactable)
            return;

        gameObject.transform.localScale = originalScale * scaleFactor;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (button == null)
            return;

        if (!button.interactable)
            return;

        gameObject.transform.localScale = originalScale;
    }

    void Start()
    {
        originalScale = gameObject.transform.localScale;

        button = gameObject.GetComponent<Button>();
    }

    void Update()
    {
    }
}
