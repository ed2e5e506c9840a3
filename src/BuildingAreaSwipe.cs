/*
 * Turns a press and release on this UI element into a horizontal swipe, measured with
 * Input.mousePosition, and fires one of two UnityEvents.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BuildingAreaSwipe : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent LeftClicked;
    public UnityEvent RightClicked;

    private float sensitivity = 50f; //minimum px to be considered a swipe
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnPointerDown(PointerEventData data)
    {
        firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    public void OnPointerUp(PointerEventData data)
    {
        secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

        // Only horizontal travel over 50 px counts, and vertical movement is ignored. A leftward
        // drag, such as from x 300 to x 220 (−80), fires RightClicked; a rightward drag fires
        // LeftClicked.
        if (Mathf.Abs(currentSwipe.x) > sensitivity)
        {
            if (currentSwipe.x < 0)
            {
                RightClicked.Invoke();
            }
            else
            {
                LeftClicked.Invoke();
            }
        }
    }
}
