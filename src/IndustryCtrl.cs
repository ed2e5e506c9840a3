/*
 * Keeps the first instance as a static singleton and opens or closes the industry view. Show plays
 * its sound, hides the title and details panels, then repopulates the buildings panel; Hide closes
 * all three.
 */
using UnityEngine;

public class IndustryCtrl : MonoBehaviour
{
	public static IndustryCtrl instance;

	public IndustryBuildingsPanel industryBuildingsPanel;
	public IndustryBuildingsTitleCtrl industryBuildingsTitleCtrl;
	public IndustryBuildingsDetailsCtrl indurstryBuildingsDetailsCtrl;
	
	void Awake ()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start ()
	{

	}

	void Update()
	{

	}

	public void Show()
	{	
		SoundsCtrl.instance.PlayIndustrySound(); 
		
		gameObject.SetActive(true);

		industryBuildingsTitleCtrl.Hide();

		indurstryBuildingsDetailsCtrl.Hide();

		industryBuildingsPanel.Populate();
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		industryBuildingsPanel.Hide();

		indurstryBuildingsDetailsCtrl.Hide();

		industryBuildingsTitleCtrl.Hide();
	}
}
