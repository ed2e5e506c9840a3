/*
 * Opens and closes the residency screen. Show plays its sound, hides the title and details popups,
 * then repopulates the residence tiles; Hide switches off the screen and all three parts.
 */
using UnityEngine;

public class ResidencyCtrl : MonoBehaviour
{
	public ResidencyBuildingsPanel residencyBuildingsPanel;
	public ResidencyBuildingsTitleCtrl residencyBuildingsTitleCtrl;
	public ResidencyBuildingsDetailsCtrl residencyBuildingsDetailsCtrl;

	public void Show()
	{
		SoundsCtrl.instance.PlayResidencySound();

		gameObject.SetActive(true);

		residencyBuildingsTitleCtrl.Hide();

		residencyBuildingsDetailsCtrl.Hide();

		residencyBuildingsPanel.Populate();
	}

	public void Hide()
	{
		gameObject.SetActive(false);

		residencyBuildingsPanel.Hide();

		residencyBuildingsDetailsCtrl.Hide();

		residencyBuildingsTitleCtrl.Hide();
	}
}
