/*
 * Shows the buildings unlocked by a production building. Show collects every residency and
 * industry building whose branch equals the production building's name and whose link type is
 * Production. It fills the cached reward slots with them and opens the panel, and a coroutine
 * keeps it from closing for two seconds. When no building matches, nothing is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds one slot's display data: the sprite, the display name, and whether it is a residency or an
/// industry building.
/// </summary>
public class RewardedBuilding
{
    public Sprite sprite;
    public string name;
    public Settings.BuildingTypes buildingType;
}

public class PanelUnlockedBuildings : MonoBehaviour
{
    public static PanelUnlockedBuildings instance;

    public GameObject rewards;   
    

    private List<RewardBuildingCtrl> rewardList;
    private List<RewardedBuilding> rewardedBuildings;
    private BuildingProductionSO productionBuilding;
    private int level;
    private bool buttonsActive = false;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The list is rebuilt on each call, so results of an earlier call never carry over.
    /// </summary>
    public void Show(BuildingProductionSO _productionBuilding)
    {
        rewardedBuildings = new List<RewardedBuilding>();

        GameCtrl.instance.panelUnlockedBuildingsVisible = true;

        if (rewardList == null)
        {
            rewardList = new List<RewardBuildingCtrl>();

            foreach (Transform go in rewards.transform)
            {
                rewardList.Add(go.GetComponent<RewardBuildingCtrl>());
            }
        }


        // Residency matches are added first and industry matches second, which sets their slot
        // order. For example, two residency matches and one industry match fill slots 0, 1 and 2
        // in that order.
        for (int i = 0; i < ScriptableObjects.instance.buildingsResidency.Length; i++)
        {
            // Matching compares the production building's name with the branch string, so the two
            // must be spelled the same.
            if (_productionBuilding.name == ScriptableObjects.instance.buildingsResidency[i].branch &&
                ScriptableObjects.instance.buildingsResidency[i].linkBuilding == Settings.BuildingTypes.Production)
            {
                rewardedBuildings.Add(new RewardedBuilding
                {
                    sprite = ScriptableObjects.instance.buildingsResidency[i].sprite,
                    name = ScriptableObjects.instance.buildingsResidency[i].name.ToString(),
                    buildingType = Settings.BuildingTypes.Residency
                });
            }
        }

        for (int j = 0; j < ScriptableObjects.instance.buildingsIndustry.Length; j++)
        {
            if (_productionBuilding.name == ScriptableObjects.instance.buildingsIndustry[j].branch &&
                ScriptableObjects.instance.buildingsIndustry[j].linkBuilding == Settings.BuildingTypes.Production)
            {
                rewardedBuildings.Add(new RewardedBuilding
                {
                    sprite = ScriptableObjects.instance.buildingsIndustry[j].sprite,
                    name = ScriptableObjects.instance.buildingsIndustry[j].name.ToString(),
                    buildingType = Settings.BuildingTypes.Industry
                });
            }
        }


        // With nothing unlocked the panel stays hidden, and the visibility flag set above is
        // cleared.
        if (rewardedBuildings.Count == 0)
        {
            GameCtrl.instance.panelUnlockedBuildingsVisible = false;
            return;
        }

        // Matches past the slot count are dropped, and any extra slots are hidden.
        for (int k = 0; k < rewardList.Count; k++)
        {
            if (k < rewardedBuildings.Count)
            {
                rewardList[k].Populate(rewardedBuildings[k].sprite, rewardedBuildings[k].name, rewardedBuildings[k].buildingType);
                rewardList[k].Show();
            }
            else
            {
                rewardList[k].Hide();
            }
        }



        // The sound, activation and coroutine come only after the empty check, so an empty result
        // plays no sound. Activation must come before StartCoroutine, because Unity does not start
        // coroutines on inactive objects.
        SoundsCtrl.instance.PlayLevelUpSound();
        buttonsActive = false;
        gameObject.SetActive(true);
        StartCoroutine(MakeButtonsActiveCoroutine());
    }


    /// <summary>
    /// Has no effect during the first two seconds after Show.
    /// </summary>
    public void Hide()
    {
        if (buttonsActive)
        {
            gameObject.SetActive(false);
            GameCtrl.instance.panelUnlockedBuildingsVisible = false;
            buttonsActive = false;            
        }
    }


    IEnumerator MakeButtonsActiveCoroutine()
    {
        yield return new WaitForSeconds(2);
        MakeButtonsActive();
    }

    private void MakeButtonsActive()
    {
        buttonsActive = true;
    }

}
