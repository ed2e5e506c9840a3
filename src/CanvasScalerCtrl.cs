/*
 * Keeps the CanvasScaler's match setting in step with the screen's aspect ratio. It checks every
 * frame, also in edit mode, and reapplies the setting when the size changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[ExecuteInEditMode]
public class CanvasScalerCtrl : MonoBehaviour
{
    private Vector2 resolution;

    void Awake()
    {
        resolution = new Vector2(Screen.width, Screen.height);
        ResolutionChanged();
    }

    void Update()
    {
        if (resolution.x != Screen.width || resolution.y != Screen.height)
        {
            ResolutionChanged();

            resolution.x = Screen.width;
            resolution.y = Screen.height;
        }
    }

    private void ResolutionChanged()
    {
        // Tall screens match width: 1080×2400 gives 2.22, above 2.16, so 0. 1080×1920 gives 1.78,
        // so 1 (height).
        if ((float)Screen.height / Screen.width > 2.16)
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
        }

        // Notifies the top icons only when a game controller instance exists.
        if (GameCtrl.instance != null)
        {
            GameCtrl.instance.topIconsCtrl.ResolutionChanged();
        }
    }
}
