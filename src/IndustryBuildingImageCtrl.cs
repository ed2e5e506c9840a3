/*
 * Forwards pointer presses and releases on a building's image to its IndustryBuildingCtrl, so
 * buildingScript must be assigned or both handlers throw.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IndustryBuildingImageCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public IndustryBuildingCtrl buildingScript;

	void Start()
	{
		
	}
	
	void Update()
	{
		
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        buildingScript.BuildingPointerDown();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buildingScript.BuildingPointerUp();
    }
}
