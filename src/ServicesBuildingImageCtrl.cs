/*
 * Forwards pointer down and up on the building image to the linked ServicesBuildingCtrl, which
 * uses the length of the press to decide whether its details popup appears.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ServicesBuildingImageCtrl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public ServicesBuildingCtrl buildingScript;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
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
