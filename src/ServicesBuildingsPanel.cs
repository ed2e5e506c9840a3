/*
 * Builds and refreshes the list of service building cards. Populate collects the child cards once,
 * then gives each an id and data object by its position and repopulates it. If a card matches the
 * building to highlight, the panel scrolls horizontally to it and makes it glow. DoUpdate and
 * CheckInitiatives pass ticks and goods checks on to every card while the panel is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class ServicesBuildingsPanel : MonoBehaviour
{
    public GameObject buildingsGO;
    List<ServicesBuildingCtrl> buildings;
    public List<BuildingServicesSO> buildingsSO;
    public RectTransform rt;
    public BannerAreaCtrl bannerAreaCtrl;
    public GridLayoutGroup gridLayoutGroup ;

    public void DoUpdate()
    {
        if (!gameObject.activeInHierarchy)
            return;
        if (buildings!=null)
        {
            for (int i = 0; i < buildings.Count; i++)
            {
                buildings[i].DoUpdate();
            }
        }
    }

    public void Populate()
    {


        if (buildings == null)
        {
            buildings = new List<ServicesBuildingCtrl>();
            foreach (Transform buildingTrans in buildingsGO.transform)
            {
                buildings.Add(buildingTrans.gameObject.GetComponent<ServicesBuildingCtrl>());
            }
        }
        gameObject.SetActive(true);
        // Child order must match buildingsSO order, and buildingsSO needs at least as many entries
        // as there are children. Each card is hidden while it is set up, then shown and ticked
        // once.
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].gameObject.SetActive(false);
            buildings[i].SetID(i);
            buildings[i].Init(buildingsSO[i]);
            buildings[i].Populate();
            buildings[i].gameObject.SetActive(true);
            buildings[i].DoUpdate();
            // The highlight request is reset to -1 so it applies only once.
            if (GameCtrl.instance.buildingToHighlight == buildingsSO[i].id)
            {
                GameCtrl.instance.buildingToHighlight = -1;
                SnapToPosition(GetComponent<ScrollRect>(), buildings[i].GetComponent<RectTransform>());
                buildings[i].GlowBuilding();
            }
            
        }
    }

    private void SnapToPosition(ScrollRect scrollRect, RectTransform target)
    {
        // Forces a layout pass so the target's local position is current before the content is
        // shifted horizontally to bring it into view.
        Canvas.ForceUpdateCanvases();
        scrollRect.content.localPosition =
            new Vector2(-(scrollRect.viewport.localPosition.x + target.localPosition.x),
                scrollRect.content.localPosition.y);
    }

    public void CheckInitiatives()
    {
        if (buildings == null)
            return;
        if (buildings.Count == 0)
            return;
        if (!gameObject.activeInHierarchy)
            return;

        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].CheckInitiative();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
