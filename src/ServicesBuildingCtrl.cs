/*
 * Drives one service building card: it binds to the saved building record by id, picks one of five
 * layouts from the build timer and level, and handles build, upgrade, speed-up and initiative
 * actions. Level is a float whose fractional digits are a sub-level, and when those digits equal
 * the whole level the card asks for an upgrade. The panel calls SetID, Init and Populate in that
 * order, then DoUpdate each tick, which polls TimerCtrl and repopulates once the countdown hits
 * zero. Purchases take money or crystals, start a TimerCtrl countdown and clear the revealed flag,
 * which RevealBuilding sets again while granting stars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ServicesBuildingCtrl : MonoBehaviour
{
    public GameObject img;
    public Image borderGlow;
    public Sprite sprite_crane;
    public GameObject img_lock;
    public GameObject reveal_light;
    public TMP_Text txt_title;
    public TMP_Text txt_lvl_start;
    public TMP_Text txt_lvl_end;
    public Slider slider;
    public Button btn_build;
    public TMP_Text txt_requirement;
    public Button btn_upgrade;
    public TMP_Text txt_money;
    public TMP_Text txt_time;
    public Slider slider_time;
    public TMP_Text txt_timer_cost;
    public GameObject go_in_progress;
    public GameObject go_ribbon;
    public GameObject btn_details;
    public Sprite btn_details_ready;
    public Sprite btn_details_not_ready;
    public Sprite btn_details_industry_in_progress;
    public GameObject go_level;
    public Sprite badgePolice;
    public Sprite badgeFire;
    public Sprite badgeHospital;
    /// <summary>
    /// True while a countdown runs. UpdateTimer polls TimerCtrl only in that case, and the speed-up
    /// paths clear it before revealing.
    /// </summary>
    private bool isBuilding;
    /// <summary>
    /// Crystal price of finishing the current countdown, refreshed each tick by CalculateCost; zero
    /// lets CompleteBuildingClicked finish for free.
    /// </summary>
    private int cost = 1;
    private BuildingServicesSO buildingSO;
    private BuildingsServices dataBuilding;
    private Image image;
    private DataCtrl data;
    /// <summary>
    /// Seconds left on this building's countdown as last read from TimerCtrl; the speed-up paths
    /// add exactly this much bonus time.
    /// </summary>
    private float time;
    private int id; //unique ID for this building! save it!
    private int productionBuildingId; //to check if we have production building before this one
    private int buildingPrice; //price for the current building or upgrade
    /// <summary>
    /// Pending details popup started on pointer down and stopped on pointer up.
    /// </summary>
    private Coroutine cr;

    void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    { 
    }
    /// <summary>
    /// Skips inactive cards and cards that Init has not yet given their building data.
    /// </summary>
    public void DoUpdate()
    {
        if (!gameObject.activeInHierarchy) return;
        if (buildingSO != null)
        {
            UpdateTimer();
        }
    }
   

    void UpdateTimer()
    {
        if (isBuilding)
        {
            time = TimerCtrl.instance.GetServicesTimeLeft(id);
            txt_time.text = GF.instance.FormatTime((int)Mathf.Ceil(time));
            // Slider range is 0..the build's time (SetSliderMinAndMax), so value is time already
            // elapsed: 600 with 150 left shows 450.
            slider_time.value = slider_time.maxValue - time;
            // Reaching zero turns isBuilding off and repopulates, which then picks a layout from
            // the saved timer and level.
            if (time == 0)
            {
                BuildingComplete();
            }

            CalculateCost();
        }
        else
        {
            // When idle, an initiative on cooldown keeps the in-progress details sprite.
            // Otherwise, once all tutorials are over, an empty need list is replaced by a newly
            // generated initiative.
            if (dataBuilding.needs.timeLeft > 0)
            {
                btn_details.GetComponent<Image>().sprite = btn_details_industry_in_progress;
            }

            else
            {
                if (TutorialCtrl.instance.EndOfAllTutorials() && dataBuilding.needs.needs.Count == 0)
                {
                    dataBuilding.needs.needs = new List<Need>();
                    GetNewInitiative();
                }
            }
        }
    }

    /// <summary>
    /// Asks GameCtrl for the crystal price of the remaining time. The label reads FREE at zero and
    /// BOOST otherwise, matching the free path in CompleteBuildingClicked.
    /// </summary>
    void CalculateCost()
    {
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
        Populate();
    }

    /// <summary>
    /// Fades the border glow in over one second, then GlowBack fades it out after a half-second
    /// pause. The panel uses this to highlight a building.
    /// </summary>
    public void GlowBuilding()
    {
        borderGlow.DOFade(1, 1).OnComplete(GlowBack);
    }
    void GlowBack()
    {
        borderGlow.DOFade(0, 1).SetDelay(.5f);
    }


 
    /// <summary>
    /// Rewards a finished build: marks it revealed, grants stars, refreshes boosters, achievements
    /// and population, logs the level to the server after the tutorials, and repopulates.
    /// </summary>
    public void RevealBuilding()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound();
        dataBuilding.revealed = true;
 
        //stars

        int starCount = buildingSO.costMoney / 200 * Mathf.FloorToInt(dataBuilding.level);
        if (starCount < 10)
            starCount = 10;
        data.UpdateStars(starCount);
        GameCtrl.instance.ShowStarsCollectedAnimation(gameObject.transform.position);
        GameCtrl.instance.UpdateBoosters();
        GameCtrl.instance.UpdateAchievements();

        
        GameCtrl.instance.SetPopulation();
        GameCtrl.instance.ShowPopulationCollectedAnimation(gameObject.transform.position);

        if (TutorialCtrl.instance.EndOfAllTutorials())
            GameCtrl.instance.serverCtrl.RecordOnServer("Services_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));

        Populate();

        // With clickWillUpgrade set, a progress line records either the build at level 1 or the
        // new level.
        if (GameCtrl.instance.clickWillUpgrade)
        {
            if (dataBuilding.level == 1)
                GameCtrl.instance.SetProgressString("Services - " + dataBuilding.name  + " built");
            else
                GameCtrl.instance.SetProgressString("Services - " + dataBuilding.name  + " upgraded to level " + dataBuilding.level);
        }
    }

    /// <summary>
    /// Rebinds to GameCtrl's data, and to the record at index id, only when the data object has
    /// changed. So id must be set before the first Init, and a later id change alone does not
    /// rebind.
    /// </summary>
    void SetData()
    {
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
            dataBuilding = data.buildingsServices[id];
        }
    }

   public  void Init(BuildingServicesSO so)
    {
        SetData();
        buildingSO = so;
        // Production building 0 is the prerequisite that ShowBottomItems checks and that
        // PopulateBeforeBuilt names.
        productionBuildingId = 0; 
        image = img.GetComponent<Image>();
        image.sprite = buildingSO.sprite;
        img_lock.SetActive(false);
        txt_title.text = GF.instance.AddSpaces(buildingSO.name.ToString());
        txt_title.gameObject.SetActive(true);
    }

    public void Populate()
    {
        DoPopulate();
    }

    /// <summary>
    /// A running timer takes priority over level. After that, level 0 is unbuilt, levels below 20
    /// are either awaiting upgrade or built, and 20 or more is maxed. Example: level 5.5 with no
    /// timer is at the end of its level and gets the upgrade layout.
    /// </summary>
    void DoPopulate()
    {
      
       

        if (dataBuilding.timeLeft > 0)
        {
            PopulateWhileBuilding();
        }
        else
        {
           
            if (dataBuilding.level == 0)
            {
                PopulateBeforeBuilt();
            }
            else if (dataBuilding.level < 20)
            {
                
                if (IsAtEndOfLevel())
                {
                    PopulateBeforeUpgrade();
                }
                else
                    PopulateAfterBuilt();
            }
            else
            {
                PopulateWhenMaxLevelReached();
            }
        }
    }

   
    private void OnMouseDown()
    {
    }

    /// <summary>
    /// Costs money when costMoney is nonzero and crystals otherwise. The price is the one computed
    /// by the last populate.
    /// </summary>
    public void BuildClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;
        SoundsCtrl.instance.PlayButtonSound();
        bool canBuild = false;
        if (buildingSO.costMoney != 0)
        {
            if (data.money - buildingPrice >= 0)
                canBuild = true;
        }
        else
        {
            if (data.crystals - buildingPrice >= 0)
                canBuild = true;
        }

        if (canBuild)
        {
            if (buildingSO.costMoney != 0)
            {
                data.UpdateMoney(-buildingPrice);
                data.SetMoneySpent(buildingPrice);
                GameCtrl.instance.UpdateAchievements();
            }
            else
            {
                data.UpdateCrystals(-buildingPrice);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "Build", buildingPrice);
            }
            
            // Clearing revealed makes the finished card show the ribbon and reveal light until
            // RevealBuilding runs again.
            if (dataBuilding.revealed)
                dataBuilding.revealed = false;
            
            
            isBuilding = true;
            // Player levels up to maxLevelTimeBoost use the shorter starting time, which matches
            // the slider range in SetSliderMinAndMax.
            if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
                TimerCtrl.instance.SetTimeForNewServicesBuilding(id, GameCtrl.instance.timeForBuildingWhenStarting);
            else
                TimerCtrl.instance.SetTimeForNewServicesBuilding(id, buildingSO.buildTime);
            SoundsCtrl.instance.PlayStartConstructionSound();

            // TimerCtrl is updated before Populate, which picks the while-building layout from the
            // record's timeLeft.
            TimerCtrl.instance.DoUpdate();

            // Logs the target level, the current whole level plus one, so level 0 logs 1.
            if (TutorialCtrl.instance.EndOfAllTutorials())
                GameCtrl.instance.serverCtrl.RecordOnServer("Services_Build_" + id + "_" +
                                                            (Mathf.FloorToInt(dataBuilding.level) + 1));
            string eventName = "StartedBuilding";
            var eventdata = new Dictionary<string, object>
            {
                {"Type", "Services"},
                { "BuildingID", id },
                { "Level", (Mathf.FloorToInt(dataBuilding.level) + 1) },
            };
             Analytics.CustomEvent(eventName, eventdata);
             
            Populate();
        }
        else
        {
            // Without enough money, a panel opens showing the shortfall with BuildClicked as the
            // retry action. Without enough crystals, the shop opens.
            if (buildingSO.costMoney != 0)
            {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.money, BuildClicked, "money");
            }
            else
            {
                GameCtrl.instance.shopPanelCtrl.Show();
            }
        }
    }


    /// <summary>
    /// Uses the same payment flow as BuildClicked, started from the upgrade layout when the level
    /// sits at the end of a whole level, such as 3.3.
    /// </summary>
    public void UpgradeClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;
        SoundsCtrl.instance.PlayButtonSound();
        bool canBuild = false;
        if (buildingSO.costMoney != 0)
        {
            if (data.money - buildingPrice >= 0)
                canBuild = true;
        }
        else
        {
            if (data.crystals - buildingPrice >= 0)
                canBuild = true;
        }

        if (canBuild)
        {
            if (buildingSO.costMoney != 0)
            {
                data.UpdateMoney(-buildingPrice);
                data.SetMoneySpent(buildingPrice);
                GameCtrl.instance.UpdateAchievements();
                
            }
            else
            {
                data.UpdateCrystals(-buildingPrice);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "Build", buildingPrice);
            }
            if (dataBuilding.revealed)
                dataBuilding.revealed = false;
            
            isBuilding = true;
            // During the upgradeStructure tutorial step, the timer is set to zero and the building
            // is revealed at once, with no logging or construction sound.
            if (TutorialCtrl.instance.tutorial.helper == "upgradeStructure")
            {
                TimerCtrl.instance.SetTimeForNewServicesBuilding(id, 0);
                RevealBuilding();
            }
            else
            {
                // CeilToInt gives the target level: 3.3 logs 4, the same number that
                // BuildClicked's floor plus one yields.
                if (TutorialCtrl.instance.EndOfAllTutorials())
                    GameCtrl.instance.serverCtrl.RecordOnServer("Services_Build_" + id + "_" +
                                                                Mathf.CeilToInt(dataBuilding.level));
                
            string eventName = "StartedBuilding";
            var eventdata = new Dictionary<string, object>
            {
                {"Type", "Services"},
                { "BuildingID", id },
                { "Level", Mathf.CeilToInt(dataBuilding.level) },
            };
             Analytics.CustomEvent(eventName, eventdata);
             
                if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
                    TimerCtrl.instance.SetTimeForNewServicesBuilding(id, GameCtrl.instance.timeForBuildingWhenStarting);
                else
                    TimerCtrl.instance.SetTimeForNewServicesBuilding(id, buildingSO.buildTime);
                SoundsCtrl.instance.PlayStartConstructionSound();
            }

            TimerCtrl.instance.DoUpdate();
            Populate();
        }
        else
        {
            if (buildingSO.costMoney != 0)
            {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.money, UpgradeClicked, "money");
            }
            else
            {
                GameCtrl.instance.shopPanelCtrl.Show();
            }
        }
    }

    /// <summary>
    /// Clears the needs and advances the sub-level before Populate. Repopulating then generates the
    /// next initiative and may switch the card to the upgrade layout.
    /// </summary>
    public void CompleteInitiative()
    {
        GameCtrl.instance.InitiativeCompleted(Settings.BuildingTypes.Services);
        dataBuilding.needs.needs = new List<Need>();

        dataBuilding.IncrementSubLevel();
       
        Populate();

        
        if (RatePanel.instance)
        {
            RatePanel.instance.Show();
        }

        // The interstitial is shown only when the rate panel is not visible.
        if (!GameCtrl.instance.ratePanelVisible)
            AppodealCtrl.instance.ShowInterstitial("complete_initiative");
    }

    /// <summary>
    /// Opens the panel that swaps the current initiative, passing this building's id.
    /// </summary>
    public void ReloadInitiativeClicked()
    {
        SoundsCtrl.instance.PlayButtonSound();
        ChangeInitiativePanel.instance.Show(id, "services", "skip_initiative");
    }

    /// <summary>
    /// Discards the current needs, generates new ones and refreshes the shared title panel with
    /// them.
    /// </summary>
    public void ReloadInitiative()
    {
        dataBuilding.needs.needs = new List<Need>();
        GetNewInitiative();

        GameCtrl.instance.servicesBuildingsTitle.Init(this, dataBuilding.needs);
        
    }

    /// <summary>
    /// Speed-up paid in crystals: charges cost, adds bonus time equal to the remaining seconds so
    /// the countdown ends, and reveals at once.
    /// </summary>
    public void CrystalClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;
        SoundsCtrl.instance.PlayButtonSound();
        if (data.crystals - cost >= 0)
        {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddServicesBonusTime", cost);
            TimerCtrl.instance.AddServicesBonusTime(id, (int) time);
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
        SoundsCtrl.instance.PlayButtonSound();

        // A zero cost finishes immediately. Otherwise SpeedUpPanel offers crystals or a video,
        // calls back CrystalClicked or VideoWatched, and reads the time left through GetTimeLeft.
        if (cost == 0)
        {
            TimerCtrl.instance.AddServicesBonusTime(id, (int) time);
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
    /// Completes the build the same way as the free path, after a watched video.
    /// </summary>
    public void VideoWatched()
    {
        TimerCtrl.instance.AddServicesBonusTime(id, (int) time);
        TimerCtrl.instance.DoUpdate();
        isBuilding = false;
        RevealBuilding();
    }

    float GetTimeLeft()
    {
        return dataBuilding.timeLeft;
    }

    /// <summary>
    /// Toggles the card's widgets for one of five layout names; an unknown name changes nothing.
    /// </summary>
    void ShowBottomItems(string status)
    {
        bool enabled;
        if (status == "before_build")
        {
            enabled = false;
            // Before building, the card stays locked with a requirement text until production
            // building 0 has a level above zero. After that, the build button and price appear.
            if (data.buildingsProduction[productionBuildingId].level == 0)
            {
                btn_build.gameObject.SetActive(enabled);
                txt_money.gameObject.SetActive(enabled);
                txt_requirement.gameObject.SetActive(!enabled);
                img_lock.SetActive(!enabled);
            }
            else
            {
                btn_build.gameObject.SetActive(
                    !enabled);
                txt_money.gameObject.SetActive( !enabled);
                txt_requirement.gameObject.SetActive(enabled);
                    img_lock.SetActive(enabled);
            }

            btn_upgrade.gameObject.SetActive(enabled);
            go_in_progress.gameObject.SetActive(enabled);
            go_level.gameObject.SetActive(enabled);
            go_ribbon.gameObject.SetActive(enabled);
            reveal_light.gameObject.SetActive(enabled);
            btn_details.gameObject.SetActive(enabled);
        }
        else if (status == "while_building")
        {
            enabled = false;
            btn_build.gameObject.SetActive(enabled);
            txt_money.gameObject.SetActive(enabled);
            txt_requirement.gameObject.SetActive(enabled);
            img_lock.SetActive(enabled);
            btn_upgrade.gameObject.SetActive(enabled);
            go_in_progress.gameObject.SetActive(!enabled);
            go_level.gameObject.SetActive(enabled);
            go_ribbon.gameObject.SetActive(enabled);
            reveal_light.gameObject.SetActive(enabled);
            btn_details.gameObject.SetActive(enabled);
            // While building, the shared initiative title is hidden.
            GameCtrl.instance.servicesBuildingsTitle.gameObject.SetActive(false);
        }
        else if (status == "already_build")
        {
            enabled = true;
            btn_build.gameObject.SetActive(!enabled);
            txt_money.gameObject.SetActive(!enabled);
            txt_requirement.gameObject.SetActive(!enabled);
            img_lock.SetActive(!enabled);
            btn_upgrade.gameObject.SetActive(!enabled);
            go_in_progress.gameObject.SetActive(!enabled);
            // A finished build that is not yet revealed shows the ribbon and reveal light and
            // hides the level and details button; once revealed, the reverse holds.
            if (dataBuilding.revealed)
            {
                go_level.gameObject.SetActive(enabled);
                go_ribbon.gameObject.SetActive(!enabled);
                reveal_light.gameObject.SetActive(!enabled);
                btn_details.gameObject.SetActive(enabled);
            }
            else
            {
                go_level.gameObject.SetActive(!enabled);
                go_ribbon.gameObject.SetActive(enabled);
                reveal_light.gameObject.SetActive(enabled);
                btn_details.gameObject.SetActive(!enabled);
            }
        }
        else if (status == "before_upgrade")
        {
            // Awaiting upgrade shows only the upgrade button, the price and the details button.
            enabled = false;
            btn_build.gameObject.SetActive(enabled);
            txt_money.gameObject.SetActive(!enabled);
            txt_requirement.gameObject.SetActive(enabled);
            img_lock.SetActive(enabled);
            btn_upgrade.gameObject.SetActive(!enabled);
            go_in_progress.gameObject.SetActive(enabled);
            go_level.gameObject.SetActive(enabled);
            go_ribbon.gameObject.SetActive(enabled);
            reveal_light.gameObject.SetActive(enabled);
            btn_details.gameObject.SetActive(!enabled);
        }
        else if (status == "max_level_reached")
        {
            // At max level only the details button stays visible.
            enabled = false;
            btn_build.gameObject.SetActive(enabled);
            txt_money.gameObject.SetActive(enabled);
            txt_requirement.gameObject.SetActive(enabled);
            img_lock.SetActive(enabled);
            btn_upgrade.gameObject.SetActive(enabled);
            go_in_progress.gameObject.SetActive(enabled);
            go_level.gameObject.SetActive(enabled);
            go_ribbon.gameObject.SetActive(enabled);
            reveal_light.gameObject.SetActive(enabled);
            btn_details.gameObject.SetActive(!enabled);
        }
    }

    /// <summary>
    /// Hides the initiative title and schedules the details popup after a short delay. A quick tap
    /// released before that delay shows nothing.
    /// </summary>
    public void BuildingPointerDown()
    {
        if (GameCtrl.instance.ArePanelsOpen()) return;
        GameCtrl.instance.servicesBuildingsTitle.Hide();
        cr = StartCoroutine(ShowDetails());
    }

    public void BuildingPointerUp()
    {
        if (GameCtrl.instance.ArePanelsOpen()) return;
        // cr is only set by BuildingPointerDown, and stays null after a press made while panels
        // were open.
        if (cr != null) StopCoroutine(cr);
        HideDetails();
        // With clickWillUpgrade set, each tap below level 20 jumps to the next whole level and
        // reveals it; for example, 3.2 becomes 4.
        if (GameCtrl.instance.clickWillUpgrade && dataBuilding.level < 20)
        {
            dataBuilding.level = Mathf.FloorToInt(dataBuilding.level) + 1;
            RevealBuilding();
        }
    }

    /// <summary>
    /// While the initiative is on cooldown, this opens the swap panel instead. Otherwise it makes
    /// sure an initiative and riddle exist, then moves the shared title panel onto this card and
    /// parents it here.
    /// </summary>
    public void DetailsClicked()
    {
        SoundsCtrl.instance.PlayButtonSound();
        GameCtrl.instance.servicesBuildingsTitle.Hide();
        if (dataBuilding.needs.timeLeft > 0)
        {
            ChangeInitiativePanel.instance.Show(id, "services", "skip_initiative");
            return;
        }

        if (dataBuilding.needs.needs.Count == 0)
        {
            GetNewInitiative();
        }

        GetRiddle();
        GameCtrl.instance.servicesBuildingsTitle.Init(this, dataBuilding.needs);
        GameCtrl.instance.servicesBuildingsTitle.transform.position = transform.position;
        GameCtrl.instance.servicesBuildingsTitle.transform.SetParent(gameObject.transform);
    }


    /// <summary>
    /// Zero marks that no riddle is assigned. GetRiddle draws one only in that case, so clearing
    /// the id makes the next call pick a new riddle.
    /// </summary>
    public void ResetRiddle()
    {
        dataBuilding.riddleID = 0;
    }

    public void GetRiddle()
    {
        if (dataBuilding.riddleID == 0)
        {
            dataBuilding.riddleID = RiddlesCtrl.instance.GetAvailableRiddleId();
        }
    }

    /// <summary>
    /// Looks up the riddle for the stored id, which stays zero until GetRiddle has run.
    /// </summary>
    public Riddle GetRiddleObject()
    {
        return RiddlesCtrl.instance.GetSelectedRiddle(dataBuilding.riddleID);
    }


    private void HideDetails()
    {
        GameCtrl.instance.servicesBuildingsDetailsCtrl.Hide();
    }

    /// <summary>
    /// Waits 0.1 s, then fills the details popup with the text and badge for the service type. The
    /// hint changes depending on whether the building is unbuilt.
    /// </summary>
    private IEnumerator ShowDetails()
    {
        yield return new WaitForSeconds(0.1f);
        string buildingName, hint = "", summary = "", description = "";
        Sprite badgeSprite = null;
        if (dataBuilding.name == Settings.BuildingServices.PoliceStation)
        {
            summary = "Preventing crime and protecting the public.\nPatrolling in uniform, on foot and in police cars.";
            description = "Officers communicate using radio devices.\nThe radios can be on both the uniform and in the patrol vehicle.";
            badgeSprite = badgePolice;
        }
        else if (dataBuilding.name == Settings.BuildingServices.FireDepartment)
        {
            summary = "An organization that primarily provides\nfirefighting services for a specific geographic area.";
            description = "A fire service is set up where it can have fire stations strategically deployed throughout the area it serves.";
            badgeSprite = badgeFire;
        }
        else if (dataBuilding.name == Settings.BuildingServices.Hospital)
        {
            summary =  "A health care institution providing patient treatment with specialized medical staff and equipment.";
            description = "Hospitals are largely staffed by professional physicians, surgeons, nurses, and allied health practitioners.";
            badgeSprite = badgeHospital;
        }
        buildingName = GF.instance.AddSpaces(dataBuilding.name.ToString());
        if (dataBuilding.level == 0)
        {
            hint = "Build services to maximize bonuses";
            GameCtrl.instance.servicesBuildingsDetailsCtrl.Show(buildingName, hint, summary, description, badgeSprite);
        }
        else
        {
            hint = "Upgrade services to maximize bonuses";
            GameCtrl.instance.servicesBuildingsDetailsCtrl.Show(buildingName, hint, summary, description, badgeSprite);
        }

        GameCtrl.instance.servicesBuildingsTitle.Hide();

        GameCtrl.instance.servicesBuildingsDetailsCtrl.Show(buildingName, hint, summary, description, badgeSprite);
        // The popup is placed on this card and parented to it.
        GameCtrl.instance.servicesBuildingsDetailsCtrl.transform.position = transform.position;
        GameCtrl.instance.servicesBuildingsDetailsCtrl.transform.SetParent(gameObject.transform);
    }


    void SetSliderMinAndMax()
    {
        slider_time.minValue = 0;
        // Early player levels build in the shorter starting time, as BuildClicked sets it.
        slider_time.maxValue = data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost ? GameCtrl.instance.timeForBuildingWhenStarting : buildingSO.buildTime;
    }

    /// <summary>
    /// Shows the crane sprite and computes and displays the first build price.
    /// </summary>
    void PopulateBeforeBuilt()
    {
        ShowBottomItems("before_build");
        image.sprite = sprite_crane;
        txt_requirement.text = "Requires <#ff5a36>" + ScriptableObjects.instance.buildingsProduction[0].name + "</color>";
        buildingPrice = GetBuildingPrice();
        txt_money.text = buildingPrice.ToString("n0");
    }

    /// <summary>
    /// Sets isBuilding so that DoUpdate starts polling the timer.
    /// </summary>
    void PopulateWhileBuilding()
    {
        isBuilding = true;
        SetSliderMinAndMax();
        ShowBottomItems("while_building");
        image.sprite = sprite_crane;
    }

    /// <summary>
    /// Shows sub-level progress within the current whole level.
    /// </summary>
    void PopulateAfterBuilt()
    {
        image.sprite = buildingSO.sprite;
        float fraction;
        float level = dataBuilding.level;
        float end = Mathf.FloorToInt(level) + 1;
        float start = Mathf.FloorToInt(level);
         // The bar's end is built as a decimal from the whole level. At level 3.2, start is 3 and
         // the fraction parsed from "0.3" is 0.3, so the bar runs from 3 to 3.3 with value 3.2.
         // The upgrade layout takes over at 3.3.
         float.TryParse("0." + start, NumberStyles.Float, CultureInfo.InvariantCulture, out fraction);
         float sEnd = start + fraction;
        
        slider.minValue = start;
        slider.maxValue = sEnd;
        slider.value = level;

        txt_lvl_start.text = "Lvl " + start;
        txt_lvl_end.text = "Lvl " + end;
        ShowBottomItems("already_build");

        GetNewInitiative();

        // For early player levels the details button gets a delayed shake. Its scale is reset and
        // any running tweens killed first, so repeated populates do not stack.
        if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
        {
            btn_details.transform.localScale = new Vector3(1, 1, 1);

            DOTween.Kill(btn_details.transform, false);
            btn_details.transform.DOShakeScale(.5f, .5f, 10, 25f).SetDelay(1f);
        }
    }

    /// <summary>
    /// At max level both labels show the whole level. Level 20 gives a bar from 20 to 20.2, because
    /// "0.20" parses to 0.2.
    /// </summary>
    void PopulateWhenMaxLevelReached()
    {
        image.sprite = buildingSO.sprite;
        float fraction;
        float level = dataBuilding.level;
        float end = Mathf.FloorToInt(level);
        float start = Mathf.FloorToInt(level);

        float.TryParse("0." + start, NumberStyles.Float, CultureInfo.InvariantCulture, out fraction);
        float sEnd = start + fraction;

        slider.minValue = start;
        slider.maxValue = sEnd;
        slider.value = level;

        txt_lvl_start.text = "Lvl " + start;
        txt_lvl_end.text = "Lvl " + end;
        ShowBottomItems("max_level_reached");
        GetNewInitiative();
    }

    void PopulateBeforeUpgrade()
    {
        ShowBottomItems("before_upgrade");
        image.sprite = buildingSO.sprite;
        buildingPrice = GetBuildingPrice();
        txt_money.text = buildingPrice.ToString("n0");
        GetNewInitiative();
    }

    /// <summary>
    /// Half the base cost times the next whole level, using integer division. With costMoney 1000,
    /// level 0 costs 500 and level 3.3 costs 2000; with costMoney 999, level 0 costs 499.
    /// </summary>
    int GetBuildingPrice()
    {
        return buildingSO.costMoney * (Mathf.FloorToInt(dataBuilding.level) + 1) / 2;
    }

    /// <summary>
    /// Generates needs only when no cooldown is running and the list is empty, then sets the
    /// details sprite according to whether the goods suffice.
    /// </summary>
    void GetNewInitiative()
    {
        if (dataBuilding.needs.timeLeft > 0)
        {
            btn_details.GetComponent<Image>().sprite = btn_details_industry_in_progress;
        }
        else
        {
            if (dataBuilding.needs.needs.Count == 0)
            {  
                Vector2Int minMaxStars = MinMaxStars();
                // The star count comes from MinMaxStars and the multiplier from the building's
                // multiply range, with all unlocked goods as the pool.
                dataBuilding.needs = GameCtrl.instance.GetAllQuestsByStars(0, Random.Range(minMaxStars.x, minMaxStars.y), Random.Range(buildingSO.multiply_min, buildingSO.multiply_max), GameCtrl.instance.allUnlockedGoods, "money");
            }

            if (dataBuilding.needs.needs.Count != 0)
            {
                CheckInitiative();
            }
        }
    }

    /// <summary>
    /// Sets the details sprite to ready or not ready depending on whether GameCtrl reports enough
    /// goods for the current needs. The panel calls this for every card.
    /// </summary>
    public void CheckInitiative()
    {
        if (GameCtrl.instance.HaveEnoughGoods(dataBuilding.needs))
        {
            btn_details.GetComponent<Image>().sprite = btn_details_ready;
        }
        else
        {
            btn_details.GetComponent<Image>().sprite = btn_details_not_ready;
        }
    }

    /// <summary>
    /// The lower bound is the star level, at least 5, and the upper bound is three times that.
    /// Random.Range on ints excludes the upper bound, so level 7 yields 7 to 20.
    /// </summary>
    Vector2Int MinMaxStars()
    {
        var level = data.GetLevelByStars().level;
        //we calculate initiative 1st from number of stars

        Vector2Int returnValue = default(Vector2Int);
        returnValue.x = level;
        if (returnValue.x < 5)
            returnValue.x = 5;
        returnValue.y = returnValue.x * 3;
        return returnValue;
    }

    /// <summary>
    /// Reads the fractional digits of the level as a number and reports whether they equal the
    /// whole part, as in 3.3 or 12.12.
    /// </summary>
    bool IsAtEndOfLevel()
    {
        float level = dataBuilding.level;
        // Float formatting drops trailing zeros, so 10.10 prints as 10.1 and would read as
        // fraction 1. These levels are matched directly instead.
        if (level == 10.1f
            || level == 20.2f||
            level == 30.3f)
        {
            return true;
        }
        
        float wholePart = Mathf.FloorToInt(level);
        float fraction = -1;
        // The level is written with '.' for decimals; with no fraction the part stays -1 and never
        // matches.
        if (level.ToString(CultureInfo.InvariantCulture).Split('.').Length > 1)
        {
            float.TryParse(level.ToString(CultureInfo.InvariantCulture).Split('.')[1], out fraction);
        }
        return Mathf.Approximately(wholePart, fraction);
    }

    int GetPopulation()
    {
        return 100;
    }

    int GetPopulationNext()
    {
        return 150;
    }

   /// <summary>
   /// Must run before Init, because SetData indexes the saved records by this id.
   /// </summary>
   public void SetID(int _id)
    {
        id = _id;
    }
}
