using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward icon in the level and population popups of the top bar.
/// </summary>
public class RewardLevelPopupCtrl : MonoBehaviour
{
    public Image img;

    /// <summary>
    /// Also shows the icon, since a slot hidden for one level may be needed at the next.
    /// </summary>
    public void Populate(Sprite _sprite)
    {
        img.sprite = _sprite;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
