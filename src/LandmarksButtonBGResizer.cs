/*
 * Keeps the landmark button strip fitted to its viewport. It acts only when the viewport width
 * changes. Narrow widths get fixed-width scrollable content; wider ones stretch the content to
 * match and disable scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LandmarksButtonBGResizer : MonoBehaviour
{
    public RectTransform bg;
    public RectTransform viewport;
    public RectTransform content;
    public RectTransform buttons;

    private float viewportWidth = 0;
  
    void Start()
    {
    }

    void Update()
    {
        if (viewportWidth != viewport.rect.width)
        {
            viewportWidth = viewport.rect.width;

            // Below 1503 the content keeps that minimum width and scrolls; otherwise scrolling
            // resets to the origin.
            if (viewport.rect.width < 1503)
            {
                content.gameObject.GetComponent<LayoutElement>().minWidth = 1503;
                gameObject.GetComponent<ScrollRect>().enabled = true;
                return;
            }

            content.gameObject.GetComponent<LayoutElement>().minWidth = viewport.rect.width;
            gameObject.GetComponent<ScrollRect>().enabled = false;
            gameObject.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0,0);
        }
    }
}
