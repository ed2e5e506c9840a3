using UnityEngine;

/// <summary>
/// The tutorial's dark mask. It covers the screen but for a hole over the target the player must
/// use; on a drag step a second hole opens over the slot the good is dragged to.
/// </summary>
public class BlackMasker : MonoBehaviour
{
    public RectTransform hole;
    public RectTransform holeSlot;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves the hole onto the target and closes the slot hole, which belongs to the previous
    /// drag step.
    /// </summary>
    public void UpdateToGameObject(GameObject _go)
    {
        FitHole(hole, _go);
        holeSlot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the second hole on the slot; the first stays on the good being dragged.
    /// </summary>
    public void UpdateToSlot(GameObject _go)
    {
        FitHole(holeSlot, _go);
        holeSlot.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same placement as HoleResizer: centred on the target, sized to its rect on the canvas.
    /// </summary>
    void FitHole(RectTransform _hole, GameObject _go)
    {
        _hole.position = _go.transform.position;
        _hole.sizeDelta = GameCtrl.instance.GetRealRectSize(_go).size;
    }
}
