using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One reward slot of the level-up panel: an icon with its amount or the name of the good.
/// </summary>
public class RewardGoodCtrl : MonoBehaviour
{
    public Image img;
    public TMP_Text txt;

    public void Populate(Sprite _sprite, string _text)
    {
        img.sprite = _sprite;
        txt.text = _text;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
