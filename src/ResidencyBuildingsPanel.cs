using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ResidencyBuildingsPanel : MonoBehaviour
{
    /// <summary>
    /// Each child of buildingsGO is one residence tile; its position in the list is its id and its
    /// index into buildingsSO, so the orders must match.
    /// </summary>
    public GameObject buildingsGO;
    private List<ResidencyBuildingCtrl> buildings;

    public List<BuildingResidencySO> buildingsSO;

    /// <summary>
    /// Does nothing while hidden, and nothing before the first Populate has filled the building
    /// list.
    /// </summary>
    public void DoUpdate()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (buildings != null)
        {
            for (int i = 0; i < buildings.Count; i++)
            {
                buildings[i].DoUpdate();
            }
        }
    }

    /// <summary>
    /// The child list is gathered once; children added under buildingsGO afterwards are never
    /// picked up.
    /// </summary>
    public void Populate()
    {
        if (buildings == null)
        {
            buildings = new List<ResidencyBuildingCtrl>();

            foreach (Transform child in buildingsGO.transform)
            {
                buildings.Add(child.gameObject.GetComponent<ResidencyBuildingCtrl>());
            }
        }

        gameObject.SetActive(true);

        for (int i = 0; i < buildings.Count; i++)
        {
            // Each tile is turned off, reinitialised and turned back on, so it is active again
            // before DoUpdate runs.
            buildings[i].gameObject.SetActive(false);

            buildings[i].SetID(i);
            buildings[i].Init(buildingsSO[i]);

            buildings[i].Populate();

            buildings[i].gameObject.SetActive(true);

            buildings[i].DoUpdate();

            if (GameCtrl.instance.buildingToHighlight == buildingsSO[i].id)
            {
                // Cleared so the highlight happens only once, not on every later Populate.
                GameCtrl.instance.buildingToHighlight = -1;

                SnapToPosition(GetComponent<ScrollRect>(), buildings[i].GetComponent<RectTransform>());

                buildings[i].GlowBuilding();
            }
        }
    }

    void SnapToPosition(ScrollRect scrollRect, RectTransform target)
    {
        // Forces the layout to finish first, so target.localPosition holds its place in the grid.
        Canvas.ForceUpdateCanvases();
        scrollRect.content.localPosition = new Vector2(0f - (scrollRect.viewport.localPosition.x + target.localPosition.x), scrollRect.content.localPosition.y);
    }

    /// <summary>
    /// Skipped before the first Populate, with no buildings, or while the panel is hidden.
    /// </summary>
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
