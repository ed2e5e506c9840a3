/*
 * Drives one button in the top production bar. Populate stores an id, sets the sprite and the
 * spaced title, and hooks up the click handler. UpdateColor switches the button between its normal
 * and highlighted look. A click records the id in GameCtrl.instance.selectedTop and then calls
 * ProductionButtonsCtrl.instance.ItemClicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using TMPro;
using static Settings;

public class TopBarButtonCtrl : MonoBehaviour
{
	public TMP_Text buildingTitle;
    public GameObject checkmark;
    public Image image;

    /// <summary>
    /// Base image size; the highlighted look keeps this width and adds 20 to the height, giving 180
    /// by 160.
    /// </summary>
    private float imgWidth = 180f;
    private float imgHeight = 140f;
    private int id;
    private Button btn;

	void Start () 
	{
	}

	void Update () 
	{
	}

    public void ShowCheckmark(bool val)
    {
        checkmark.SetActive(val);
    }

	public void Populate(int _id, Sprite _sprite, BuildingSupplyTypes _buildingTitle)
	{
		// The listener is added only on the first call, so repeated Populate calls never stack
		// click handlers.
		if (btn == null)
		{
			btn = GetComponent<Button>();
			btn.onClick.AddListener(ButtonClicked);
		}
		id = _id;
		image.sprite = _sprite;
        buildingTitle.text = GF.instance.AddSpaces(_buildingTitle.ToString());
	}

    public void UpdateColor(int type)
    {
        // A type other than 0 or 1 leaves both the color and the size unchanged.
        if (type == 0)
        {
            buildingTitle.color = GF.HexToColor(MenuTextColor.color_normal);
            image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, imgWidth );
            image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, imgHeight );
        }
        else if (type == 1)
        {
			buildingTitle.color = GF.HexToColor(MenuTextColor.color_highlighted);
            image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, imgWidth );
            image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, imgHeight + 20f );
        }
    }

	void ButtonClicked()
	{
        // The id is stored before ItemClicked is called, so the new selection is already in place
        // when that call runs.
        GameCtrl.instance.selectedTop = id;
        ProductionButtonsCtrl.instance.ItemClicked();
    }
}
