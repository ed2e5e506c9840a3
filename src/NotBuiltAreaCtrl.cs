/*
 * Controls the area for a production building that is not yet built. It shows a lock, the build
 * requirements or a construction progress bar, depending on the building's saved state. Init binds
 * the selected building id and its asset, then Populate picks a view from the locked flag, the
 * level and the production time left in TimerCtrl. While building, DoUpdate refreshes the timer
 * text, slider and boost label. Finishing early, by crystals, a watched video or a free boost,
 * adds the remaining time as bonus time and reveals the building, which grants stars and money and
 * refreshes the rest of the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using FortuneWheel;
using System.Collections.Generic;
using UnityEngine.Analytics;
using DG.Tweening;
using DG.Tweening.Core;

public class NotBuiltAreaCtrl : MonoBehaviour
{
    public BuildingAreaCtrl buildingAreaCtrl;
    public GameObject progress;
    public ProductionBuildingsTitleCtrl productionBuildingsTitleCtrl;
    public Slider slider_time;
    public TMP_Text txt_time, txt_timer_cost, txt_description;
    /// <summary>
    /// Crystal price for finishing early, recalculated from the time left on every timer update.
    /// </summary>
    int cost = 2;
    /// <summary>
    /// Fixed level written into server records and analytics for a building built from scratch.
    /// </summary>
    const int level = 1;
    public GoodSO good;
    
    private DataCtrl data;
    private int id;
    private float time = 0;
    private bool isBuilding;
    private BuildingProductionSO buildingSO;


    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DoUpdate() {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (buildingSO != null)
        {
            UpdateTimer();
        }
    }

    void UpdateTimer()
    {
        if (isBuilding)
        {
            time = TimerCtrl.instance.GetProductionTimeLeft(id);
            txt_time.text = GF.instance.FormatTime((int)Mathf.Ceil(time));
            // The slider fills as time passes: buildTime 600 with 150 seconds left shows 450 of
            // 600.
            slider_time.value = buildingSO.buildTime - time;
            if (time == 0)
            {
                // Finishing on the timer only clears isBuilding and repopulates the middle area.
                // Rewards come later from RevealBuilding.
                BuildingComplete();
            }

            CalculateCost();
        }
        
    }

    void CalculateCost()
    {
        // GameCtrl turns the seconds left into a crystal price. A price of zero labels the button
        // FREE, and CompleteBuildingClicked then finishes without crystals.
        cost = GameCtrl.instance.GetCostForTimers(time);
        if (cost == 0)
        {
            txt_timer_cost.text = "FREE";
        }
        else
        {
            txt_timer_cost.text = "BOOST";
        }
    }

    void BuildingComplete()
    {

        isBuilding = false;
        
        GameCtrl.instance.middleAreaCtrl.Populate();

    }

    public void RevealBuilding()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound();

        // Indexes by GameCtrl.selectedTop rather than the stored id, so the selection must still
        // match the building bound in Init.
        data.buildingsProduction[GameCtrl.instance.selectedTop].revealed = true;

        //GIVE ITEMS
        data.UpdateStars(buildingSO.stars);
        GameCtrl.instance.ShowStarsCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);

        data.UpdateMoney(buildingSO.money);
        GameCtrl.instance.ShowMoneyCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);


        // The food supply store opens the info chart, the mini pig opens no panel, and every other
        // building opens the unlocked buildings panel.
        if(buildingSO.name == Settings.BuildingSupplyTypes.FoodSupplyStore)
        {
            GameCtrl.instance.panelInfoChart.Show();
        }
        else if(buildingSO.name != Settings.BuildingSupplyTypes.MiniPig)
        {
            GameCtrl.instance.panelUnlockedBuildings.Show(buildingSO);
        }

        GameCtrl.instance.middleAreaCtrl.Populate();
        GameCtrl.instance.UpdateBoosters();
        GameCtrl.instance.SetPopulation();

        GameCtrl.instance.ShowPopulationCollectedAnimation(gameObject.transform.position);
        GameCtrl.instance.serverCtrl.RecordOnServer("Production_Rev_" + id + "_" + level);
        GameCtrl.instance.UpdateAchievements();


        // A progress message is set only while clickWillUpgrade is on. Level 1 reads as built, and
        // higher levels read as upgraded to that level.
        if (GameCtrl.instance.clickWillUpgrade)
        {
            if (data.buildingsProduction[GameCtrl.instance.selectedTop].level == 1)
            {
                GameCtrl.instance.SetProgressString("Production - " + data.buildingsProduction[GameCtrl.instance.selectedTop].name + " built");
            }
            else
            {
                GameCtrl.instance.SetProgressString("Production - " + data.buildingsProduction[GameCtrl.instance.selectedTop].name + " upgraded to level " + data.buildingsProduction[GameCtrl.instance.selectedTop].level);
            }
        }




    }

    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init(BuildingProductionSO so)
    {
        SetData();
        id = GameCtrl.instance.selectedTop;
        buildingSO = so;
        gameObject.SetActive(true);
        Populate();
    }

    public void Hide()
    {
        gameObject.SetActive(false); 
        buildingSO = null;
        buildingAreaCtrl.ShowLock(false);
    }

    public void CrystalClicked()
    {
        // Does nothing while another panel is open. Without enough crystals it opens the shop
        // instead.
        if (GameCtrl.instance.ArePanelsOpen())
        {

        }
        else
        {

            if ((data.crystals - cost) >= 0)
            {
                data.UpdateCrystals(-cost);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddProductionBonusTime", cost);
                // The seconds left are added as bonus time, which brings TimerCtrl's countdown to
                // zero before the reveal.
                TimerCtrl.instance.AddProductionBonusTime(id, (int)time);

                TimerCtrl.instance.DoUpdate();
                isBuilding = false;
                RevealBuilding();
            }
            else
            {
                GameCtrl.instance.shopPanelCtrl.Show();
            }

        }
    }

    public void CompleteBuildingClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
        {
            return;
        }

        // A zero cost finishes at once. Otherwise the speed-up panel receives callbacks for the
        // time left, crystal payment and watched video.
        if (cost == 0)
        {
            TimerCtrl.instance.AddProductionBonusTime(id, (int)time);

            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
        }
        else
        {
            SpeedUpPanel.instance.Show(id, GetTimeLeft, CrystalClicked, VideoWatched, "building_boost");

        }

    }

    public void VideoWatched()
    {

        TimerCtrl.instance.AddProductionBonusTime(id, (int)time);

        TimerCtrl.instance.DoUpdate();
        isBuilding = false;
        RevealBuilding();


    }

    float GetTimeLeft()
    {
        return data.buildingsProduction[id].timeLeft;
    }

    public void BuildClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
        {
            return;
        }

        // Starting a build clears any earlier revealed flag on this building.
        if (data.buildingsProduction[GameCtrl.instance.selectedTop].revealed)
        {
            data.buildingsProduction[GameCtrl.instance.selectedTop].revealed = false;
        }
                
        isBuilding = true;

        // During the tutorial step for the material store, the build time is zero and no server
        // record or analytics event is sent.
        if(GameCtrl.instance.tutorialCtrl.tutorial.helper == "build_material_store")
        {
            TimerCtrl.instance.SetTimeForNewProductionBuilding(id, 0);
        }
        else
        {
            GameCtrl.instance.serverCtrl.RecordOnServer("Production_Build_" + id + "_" + level);
            Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
            {
                { "Type", "Production" },
                { "BuildingID", id },
                { "Level", level },
            });
            TimerCtrl.instance.SetTimeForNewProductionBuilding(id, buildingSO.buildTime);


        }

        TimerCtrl.instance.DoUpdate();
        Populate();
    }

    void SetSliderMinAndMax()
    {
        slider_time.minValue = 0;
        slider_time.maxValue = buildingSO.buildTime;
    }

    public void Populate()
    {
        // Locked takes precedence. At level 0, time left means under construction and no time left
        // shows the build requirements; any higher level shows the built view.
        if (data.buildingsProduction[id].locked)
        {
            PopulateWhenLocked();
        }
        else if (data.buildingsProduction[id].level == 0)
        {
            time = TimerCtrl.instance.GetProductionTimeLeft(id);
            if (time > 0)
            {
                PopulateWhileBuilding();
            }
            else
            {
                isBuilding = false;
                PopulateBeforeBuilt();
            }
        }
        else
        {
            PopulateAfterBuilt();
        }

        DoUpdate();

    }

    void PopulateBeforeBuilt()
    {
        progress.SetActive(false);
        Needs needs = new Needs();
        // Builds a one-entry needs list: the building's cost in this component's good, its
        // population boost as stars, and its money.
        needs.AddNeed(good.name, buildingSO.cost, buildingSO.populationBoost, buildingSO.money);
        productionBuildingsTitleCtrl.Init(needs);
        txt_description.gameObject.SetActive(false);
        buildingAreaCtrl.ShowLock(false);
    }

    void PopulateWhileBuilding()
    {
        isBuilding = true;
        SetSliderMinAndMax();
        progress.SetActive(true);
        productionBuildingsTitleCtrl.gameObject.SetActive(false);
        txt_description.gameObject.SetActive(false);
        buildingAreaCtrl.ShowLock(false);
        // Shows the numeric cost until the first timer update replaces it with FREE or BOOST.
        txt_timer_cost.text = cost.ToString();
        SoundsCtrl.instance.PlayStartConstructionSound();
    }

    void PopulateAfterBuilt()
    {
        progress.SetActive(false);
        productionBuildingsTitleCtrl.gameObject.SetActive(false);
        txt_description.gameObject.SetActive(false);
        buildingAreaCtrl.ShowLock(false);
    }

    void PopulateWhenLocked()
    {
        progress.SetActive(false);
        productionBuildingsTitleCtrl.gameObject.SetActive(false);
        txt_description.gameObject.SetActive(true);
        // The lock text names the unlock requirement, spaced by GF.AddSpaces.
        txt_description.text = "Unlock <#ff5a36>" + GF.instance.AddSpaces(buildingSO.unlockAt.ToString()) + "</color> first.";
        buildingAreaCtrl.ShowLock(true);
    }

}
