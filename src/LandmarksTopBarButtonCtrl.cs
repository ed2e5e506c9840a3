/*
 * Top-bar button for one landmark. Populate stores the id, hooks the click listener once and sets
 * the label. A click writes the id to GameCtrl.selectedTop and notifies LandmarksButtonsCtrl.
 * UpdateColor switches between normal and highlighted styles.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandmarksTopBarButtonCtrl : MonoBehaviour
{
	public TMPro.TMP_Text buildingTitle;
	public GameObject checkmark;
	public Image image;

	int id;
	Button btn;
	float imgWidth = 180, imgHeight = 140;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

	public void ShowCheckMark(bool val)
	{
		checkmark.SetActive(val);
	}

	public void Populate(int _id, Settings.BuildingLandmarks _buildingTitle)
	{
		// The null check keeps repeated Populate calls from adding duplicate listeners.
		if(btn == null)
		{
			btn = GetComponent<Button>();
			btn.onClick.AddListener(ButtonClicked);
		}
        
		id = _id;
		// This one name is replaced by a short label instead of the spaced enum name.
		if(_buildingTitle == Settings.BuildingLandmarks.MuseumOfGreatAchievements)
        {
			buildingTitle.text = "Museum";
		}
        else
        {
			buildingTitle.text = GF.instance.AddSpaces(_buildingTitle.ToString());
		}
	}

	/// <summary>
	/// 0 is normal and 1 is highlighted, with the image 20 units taller; any other value changes
	/// nothing.
	/// </summary>
	public void UpdateColor(int type)
	{
		if(type == 0)
		{
			buildingTitle.color = GF.HexToColor(MenuTextColor.color_normal);
			
			image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imgWidth);
			image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, imgHeight);
		}
		else if(type == 1)
		{
			
			buildingTitle.color = GF.HexToColor(MenuTextColor.color_highlighted);

			image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imgWidth);
			image.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, imgHeight + 20);
		}
	}

	void ButtonClicked()
	{
		GameCtrl.instance.selectedTop = id;
		LandmarksButtonsCtrl.instance.ItemClicked();
	}
}
