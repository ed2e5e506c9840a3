using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One building in the unlocked-buildings panel: its picture, its name and its kind.
/// </summary>
public class RewardBuildingCtrl : MonoBehaviour
{
    public Image img;
    public TMP_Text txt_name;
    public TMP_Text txt_type;

    /// <summary>
    /// The name is the building's enum name and is turned into words here.
    /// </summary>
    public void Populate(Sprite _sprite, string _name, Settings.BuildingTypes _type)
    {
        img.sprite = _sprite;
        txt_name.text = GF.instance.AddSpaces(_name);
        txt_type.text = _type.ToString();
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
