/*
 * Lists the industry buildings found as children of buildingsGO, binds each one to the
 * BuildingIndustrySO at the same index, and scrolls to and glows the building that GameCtrl asks
 * to highlight. Populate builds the child list lazily. Until it has run, DoUpdate and
 * CheckInitiatives reach no building and return without work.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class IndustryBuildingsPanel : MonoBehaviour
{
    public GameObject buildingsGO;
    private List<IndustryBuildingCtrl> buildings;

    public List<BuildingIndustrySO> buildingsSO;

    public RectTransform rt;

    public BannerAreaCtrl bannerAreaCtrl;

    public GridLayoutGroup gridLayoutGroup;

    void Start()
    {

    }

    void Update()
    {

    }
    
    private float GetAspectRatio(float a, float b)
    {
        return a / b;
    }

    public void DoUpdate()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (buildings != null)
        {
            for(int i=0; i < buildings.Count; i++)
            {
                buildings[i].DoUpdate();
            }
        }
    }

    public void Populate()
    {
        // Children are collected once, in sibling order. buildingsSO must hold at least as many
        // entries, because index i pairs child i with buildingsSO[i].
        if (buildings == null)
        {
            buildings = new List<IndustryBuildingCtrl>();

            foreach (Transform child in buildingsGO.transform)
            {
                buildings.Add(child.gameObject.GetComponent<IndustryBuildingCtrl>());
            }
        }

        gameObject.SetActive(true);

        for (int i = 0; i < buildings.Count; i++)
        {
            // Each building is deactivated while its data is set, then reactivated before its
            // DoUpdate.
            buildings[i].gameObject.SetActive(false);
            
            buildings[i].SetID(i);
            buildings[i].Init(buildingsSO[i]);

            buildings[i].Populate();

            buildings[i].gameObject.SetActive(true);
            
            buildings[i].DoUpdate();

            if (GameCtrl.instance.buildingToHighlight == buildingsSO[i].id)
            {
                // Clearing the highlight id to -1 makes the snap and glow happen on one Populate
                // only.
                GameCtrl.instance.buildingToHighlight = -1;

                SnapToPosition(GetComponent<ScrollRect>(), buildings[i].GetComponent<RectTransform>());
                
                buildings[i].GlowBuilding();
            }
        }
    }

    void SnapToPosition(ScrollRect scrollRect, RectTransform target)
    {
        // Layout is forced first so the target's localPosition reflects the grid before it is
        // read. Example: viewport x 0 and target x 400 move content x to -400 and leave y
        // unchanged.
        Canvas.ForceUpdateCanvases();
        scrollRect.content.localPosition = new Vector2(0f - (scrollRect.viewport.localPosition.x + target.localPosition.x), scrollRect.content.localPosition.y);
    }
    
    public void ResetScroll()
    {
        GetComponent<ScrollRect>().horizontalNormalizedPosition = 0.0f;
    }

    public void CheckInitiatives()
    {
        if (buildings == null)
        {
            return;
        }

        if (buildings.Count == 0)
        {
            return;
        }

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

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
