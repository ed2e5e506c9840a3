/*
 * Drives one landmark's detail panel through its states: locked, ready to build, under
 * construction, awaiting reveal, built with an upgrade offer, and max level. Show calls Init to
 * cache the shared DataCtrl and this landmark's saved record. It then calls Populate, which picks
 * one state method to toggle the ribbon, reveal light, progress bar, lock image and bottom bar.
 * While building, DoUpdate polls TimerCtrl each tick to move the slider and refresh the boost
 * cost. Build, upgrade, boost, video and reveal handlers change the record and re-show the view,
 * so Init must run before Populate reads dataBuilding.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;

public class LandmarkBusinessCenterCtrl : MonoBehaviour
{
    [Header("Building Area")]
    public Sprite sprite_crane;
    public GameObject img_lock;
    public GameObject reveal_light;
    public Image image;
    public GameObject ribbon;

    [Header("Not built Area")]
    public GameObject progress;
    public LandmarkBusinessCenterBuildingsBottomBarCtrl bottomBarCtrl;
    public Slider slider_time;
    public TMP_Text txt_time;
    public TMP_Text txt_timer_cost;
    public TMP_Text txt_description;

    string status;
    DataCtrl data;
    int id;
    float  time;
    /// <summary>
    /// Goods needed for the next level. GetNewNeedsForBuild rebuilds it and BuildClicked and
    /// UpgradeClicked read it, so those handlers depend on a populate pass having run first.
    /// </summary>
    Needs  allNeeds;
    /// <summary>
    /// Crystal price of finishing the current build. It starts at 2 and CalculateCost replaces it
    /// on every timer tick while building.
    /// </summary>
    int cost = 2;
    /// <summary>
    /// True while a construction timer runs; UpdateTimer does nothing unless it is set.
    /// </summary>
    bool isBuilding;
    public BuildingLandmarksSO buildingSO;
    public LandmarksTitleAreaCtrl titleAreaCtrl;

    [Header("Top area")]
    public GameObject topArea;
    public TMP_Text txt_title;
    public TMP_Text txt_timers;
    public TMP_Text txt_tax;


    /// <summary>
    /// This landmark's saved record from DataCtrl, holding level, timeLeft and the locked and
    /// revealed flags; Init sets it.
    /// </summary>
    BuildingsLandmarks dataBuilding;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Show()
    {
        // Init has to run before Populate, because Populate branches on dataBuilding.
        Init();
        gameObject.SetActive(true);
        
        
        Populate(buildingSO);
        titleAreaCtrl.Populate(buildingSO.name.ToString());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-reads GameCtrl's data when nothing is cached or when GameCtrl now holds a different
    /// DataCtrl object, so reads and writes go to the current one.
    /// </summary>
    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init()
    {
        SetData();
        // The enum value of the asset's name doubles as the index into buildingsLandmarks.
        id = (int)buildingSO.name;
        dataBuilding = data.buildingsLandmarks[id];
    }

    public void DoUpdate()
    {
        // Inactive panels are skipped, and the timer only ticks while a building asset is
        // assigned.
        if (gameObject.activeInHierarchy == false)
            return;

        if (buildingSO != null)
        {
            UpdateTimer();
        }
    }

    public void Populate(BuildingLandmarksSO _buildingSO)
    {
        buildingSO = _buildingSO;
        gameObject.SetActive(true);

        // States are checked in a fixed priority: locked first, then a running timer, then level.
        // Example with five needs entries: level 0 shows the build offer, level 2 unrevealed shows
        // the reveal ribbon, level 2 revealed shows the upgrade offer, and level 5 fails the
        // Length test and shows the max-level view.
        if (dataBuilding.locked)
        {
            PopulateWhenLocked();
        }
        else if (dataBuilding.timeLeft > 0f)
        {
            PopulateWhileBuilding();
        }
        else
        {
            //this is for before it was build and when it was upgraded
            isBuilding = false;
            if (dataBuilding.level == 0f)
            {
                PopulateBeforeBuilt();
            }
            else if (dataBuilding.level < buildingSO.needs.Length)
            {
                if (dataBuilding.revealed == false)
                {
                    PopulateBeforeReveal();
                }
                else
                {
                    PopulateAfterBuilt();
                }
            }
            else
            {
                PopulateWhenMaxLevelReached();
            }
        }
        // The top area is refreshed after whichever branch ran.
        PopulateTopArea();
    }

    public void SetRibbonVisibility(bool value) 
    {
        ribbon.SetActive(value);
    }

    /// <summary>
    /// Parameterless re-entry used after starting a build; going through Show makes Init reload the
    /// record first.
    /// </summary>
    void Populate()
    {
        Show();
    }


    void UpdateTimer()
    {


        if (isBuilding)
        {
            time = TimerCtrl.instance.GetLandmarksTimeLeft(id);
            txt_time.text = GF.instance.FormatTime(Mathf.CeilToInt(time));
            // Example: with buildTime 3600 and 900 seconds left, the slider sits at 2700 of its
            // 3600 maximum, and the label shows the seconds rounded up.
            slider_time.value = buildingSO.buildTime - time;

            // Completion needs the timer to reach exactly zero. BuildingComplete re-shows the
            // landmarks view, and CalculateCost still runs afterwards.
            if (time == 0f)
            {

                BuildingComplete();
            }
            CalculateCost();
        }
    }

    void CalculateCost()
    {
        // GameCtrl converts the remaining time into a crystal price. A price of zero labels the
        // button FREE, and CompleteBuildingClicked then finishes without a charge.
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
        // Clearing the flag stops the countdown. The landmarks view is then reopened on the
        // selected entry so it repopulates from the saved record.
        isBuilding = false;
        GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
    }

    /// <summary>
    /// Marks the record revealed, grants the asset's stars, refreshes boosters and achievements,
    /// and logs the reveal with id and floored level. It then re-shows the view. When
    /// clickWillUpgrade is set, the progress string reads "built" at level 1 and "upgraded to level
    /// N" otherwise.
    /// </summary>
    public void RevealBuilding()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound();
        dataBuilding.revealed = true;
        data.UpdateStars(buildingSO.stars);

        //animacja nad miastem plus gwiazdki
        GameCtrl.instance.ShowStarsCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);

        GameCtrl.instance.UpdateBoosters();
        GameCtrl.instance.UpdateAchievements();

        GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));
        GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
        if (GameCtrl.instance.clickWillUpgrade == true)
        {
            if (dataBuilding.level == 1f)
            {
                GameCtrl.instance.SetProgressString("Landmarks - " + dataBuilding.name + " built");

            }
            else
            {
                GameCtrl.instance.SetProgressString("Landmarks - " + dataBuilding.name + " upgraded to level " + dataBuilding.level);
            }

        }
    }

    public void CrystalClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;


        // The player needs at least cost crystals; with 5 crystals and cost 2, it spends 2. On
        // success, the remaining seconds, floored, go to TimerCtrl as bonus time and the building
        // is revealed at once. Otherwise the shop opens.
        if (data.crystals - cost >= 0)
        {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddLandmarksBonusTime", cost);
            TimerCtrl.instance.AddLandmarksBonusTime(id, Mathf.FloorToInt(time));
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
        }
        else
        {
            GameCtrl.instance.shopPanelCtrl.Show();
        }
    }

    public void CompleteBuildingClicked()
    {

        if (GameCtrl.instance.ArePanelsOpen())
            return;

        // Uses the cost from the last timer tick. Free builds finish immediately. Otherwise the
        // speed-up panel receives GetTimeLeft to read the timer, plus CrystalClicked and
        // VideoWatched as its two ways to pay.
        if (cost == 0)
        {
            TimerCtrl.instance.AddLandmarksBonusTime(id, Mathf.FloorToInt(time));
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
        }
        else
        {
            SpeedUpPanel.instance.Show(id, GetTimeLeft, CrystalClicked, VideoWatched, "building_boost");
        }


    }

    /// <summary>
    /// Callback for the speed-up panel's video option; it finishes the build the same way a crystal
    /// boost does but charges nothing.
    /// </summary>
    public void VideoWatched()
    {
        TimerCtrl.instance.AddLandmarksBonusTime(id, Mathf.FloorToInt(time));
        TimerCtrl.instance.DoUpdate();
        isBuilding = false;
        RevealBuilding();
    }


    float GetTimeLeft()
    {
        return dataBuilding.timeLeft;
    }

    /// <summary>
    /// Checks goods first, then the passport price for the current floored level, so level 2
    /// charges passports[2]. When passports fall short, the not-enough-money panel gets the
    /// shortfall and this method as its retry callback. Only passports are deducted in this method.
    /// </summary>
    public void UpgradeClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;


        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            if (GameCtrl.instance.HaveEnoughPassports(buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)]))
            {
                data.UpdatePassports(-buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)]);
                bottomBarCtrl.UpdateStorage();
                isBuilding = true;
                // Clearing revealed makes the new level pass through the reveal ribbon again once
                // its timer ends.
                if (dataBuilding.revealed == true)
                {
                    dataBuilding.revealed = false;
                }
                Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
                {
                    { "Type", "Landmarks" },
                    { "BuildingID", id },
                    { "Level", Mathf.FloorToInt(dataBuilding.level)+1}
                });
                // Starts the landmark timer at the full buildTime; Populate then reloads the
                // record so the construction view appears.
                TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
                TimerCtrl.instance.DoUpdate();
                Populate();
            }
            else
            {
                NotEnoughMoneyPanel.instance.Show(buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)] - data.passports, UpgradeClicked, "passports");
            }
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject("landmarks");
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
    }


    /// <summary>
    /// Uses the same checks and charges as UpgradeClicked. It also logs the target level (current
    /// plus one) on the server, while its analytics event carries the current level.
    /// </summary>
    public void BuildClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            if (GameCtrl.instance.HaveEnoughPassports(buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)]))
            {
                data.UpdatePassports(-buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)]);
                bottomBarCtrl.UpdateStorage();
                isBuilding = true;
                if (dataBuilding.revealed == true)
                {
                    dataBuilding.revealed = false;
                }
                GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_" + id + "_" + (Mathf.FloorToInt(dataBuilding.level) + 1));
                Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
                {
                    { "Type", "Landmarks" },
                    { "BuildingID", id },
                    { "Level", Mathf.FloorToInt(dataBuilding.level)}
                });



                TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
                TimerCtrl.instance.DoUpdate();

                Populate();
            }
            else
            {
                NotEnoughMoneyPanel.instance.Show(buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)] - data.passports, BuildClicked, "passports");
            }
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject("landmarks");
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
    }

    void SetSliderMinAndMax()
    {
        slider_time.minValue = 0;
        // The slider runs from 0 to buildTime so UpdateTimer can set it to the elapsed seconds.
        slider_time.maxValue = buildingSO.buildTime;
    }


    void PopulateBeforeBuilt()
    {
        ribbon.SetActive(false);

        reveal_light.SetActive(false);

        progress.SetActive(false);

        // Needs must be rebuilt before bottomBarCtrl.Init so the bar shows the costs for the
        // current level.
        GetNewNeedsForBuild();
        bottomBarCtrl.Init(allNeeds, buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)]);
        bottomBarCtrl.PopulateBeforeBuilt();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
        image.sprite = sprite_crane;


    }

    void PopulateWhileBuilding()
    {
        SoundsCtrl.instance.PlayStartConstructionSound();
        // Setting isBuilding here lets DoUpdate resume the countdown when the panel is reopened
        // mid-build; the construction sound plays on every such populate.
        isBuilding = true;
        SetSliderMinAndMax();

        ribbon.SetActive(false);
        reveal_light.SetActive(false);

        progress.SetActive(true);

        bottomBarCtrl.gameObject.SetActive(false);
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
        image.sprite = sprite_crane;
    }

    void PopulateBeforeReveal()
    {
        // The ribbon and light mark a finished but unrevealed level, and the real sprite replaces
        // the crane.
        ribbon.SetActive(true);
        reveal_light.SetActive(true);
        progress.SetActive(false);
        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
        image.sprite = buildingSO.sprite;
    }

    void PopulateAfterBuilt()
    {
        // Plays the building's own sound and offers the next upgrade with that level's needs and
        // passport price.
        SoundsCtrl.instance.PlaySound(buildingSO.sound);
        ribbon.SetActive(false);
        reveal_light.SetActive(false);

        progress.SetActive(false);

        GetNewNeedsForBuild();
        bottomBarCtrl.Init(allNeeds, buildingSO.passports[Mathf.FloorToInt(dataBuilding.level)]);
        bottomBarCtrl.PopulateAfterBuilt();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
        image.sprite = buildingSO.sprite;
    }

    void PopulateWhenMaxLevelReached()
    {

        // No further upgrade is offered, but the ribbon and light still appear if the last level
        // has not been revealed.
        if (dataBuilding.revealed == true)
        {
            ribbon.SetActive(false);
            reveal_light.SetActive(false);
        }
        else
        {
            ribbon.SetActive(true);
            reveal_light.SetActive(true);
        }

        progress.SetActive(false);

        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
        bottomBarCtrl.Hide();
        image.sprite = buildingSO.sprite;
    }

    void PopulateWhenLocked()
    {
        ribbon.SetActive(false);
        reveal_light.SetActive(false);

        progress.SetActive(false);

        bottomBarCtrl.gameObject.SetActive(false);
        txt_description.gameObject.SetActive(true);
        img_lock.SetActive(true);
        // Names the required landmark from unlockAtBuilding, with spaces added by GF, inside a
        // TextMeshPro colour tag.
        txt_description.text = "Requires <#ff5a36>" + GF.instance.AddSpaces(buildingSO.unlockAtBuilding.ToString()) + "</color>.";
        image.sprite = sprite_crane;
    }



    


    void PopulateTopArea()
    {
        // GetRealLevel combines level, timeLeft and revealed into the level shown; zero shows only
        // the build prompt. Otherwise the percentages scale linearly and F0 rounds them:
        // productionTimers 2 at level 3 shows -6%, and taxBoost 5 at level 3 shows +15%.
        int realLevel = Mathf.FloorToInt(GameCtrl.instance.GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed));
        if (realLevel == 0)
        {
            txt_title.gameObject.SetActive(false);
            txt_timers.gameObject.SetActive(true);
            txt_tax.gameObject.SetActive(false);
            txt_timers.text = "Build " + GF.instance.AddSpaces(buildingSO.name.ToString()) + " to decrease production timers and to increase tax income." + "\n";
        }
        else
        {
            txt_title.gameObject.SetActive(true);
            txt_timers.gameObject.SetActive(true);
            txt_tax.gameObject.SetActive(true);
            txt_title.text = "Level " + realLevel;
            txt_timers.text = "Production timers: <" + GF.instance.GreenOrRed(1f, 0f)  + ">-" + GetProductionTimers(realLevel).ToString("F0") + "%</color>";
            txt_tax.text = "Tax Boost: <" + GF.instance.GreenOrRed(1f, 0f) + ">+" + GetTaxBoost(realLevel).ToString("F0") + "%</color>";
        }
    }

    float GetProductionTimers(int revealedLevel)
    {
        return buildingSO.productionTimers * revealedLevel;
    }

    float GetTaxBoost(int revealedLevel)  
    {
        return buildingSO.taxBoost * revealedLevel;
    }



    void GetNewNeedsForBuild()
    {
        // Each item in the needs entry for the floored level is added with that entry's stars and
        // money values. Populate calls this only at level 0 or when the level is below
        // needs.Length.
        allNeeds = new Needs();

        int needsCount =  buildingSO.needs[Mathf.FloorToInt(dataBuilding.level)].needs.Count;
        int level = Mathf.FloorToInt(dataBuilding.level);


        for (int i = 0; i < needsCount; i++)
        {
            allNeeds.AddNeed(buildingSO.needs[level].needs[i].name, buildingSO.needs[level].needs[i].count, buildingSO.needs[level].stars, buildingSO.needs[level].money);
        }
    }

    Vector2Int MinMaxStars()
    {
        int level = data.GetLevelByStars().level;
        Vector2Int vector = new Vector2Int();
        vector.x = level;

        if (vector.x < 5) vector.x = 5;

        vector.y = vector.x * 3;
        return vector;
    }
}
