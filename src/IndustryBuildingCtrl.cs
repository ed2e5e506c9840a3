/*
 * Drives one industry building tile in a city-building UI and keeps it in step with the shared
 * save data. SetID and Init link the tile to its record in
 * GameCtrl.instance.data.buildingsIndustry, and DoPopulate then picks one of five views from that
 * record's timeLeft and level. Build and upgrade clicks charge whichever single currency the
 * scriptable object prices in and start a TimerCtrl countdown. The externally called DoUpdate
 * polls that countdown until it reaches zero, and boosts finish it early and call RevealBuilding
 * to award stars. Initiatives (needs lists) are generated here and checked against stock to pick
 * the details button sprite. SetID must run before Init, and Init before Populate or DoUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using System.Collections;
using DG.Tweening;

public class IndustryBuildingCtrl : MonoBehaviour
{
    /// <summary>
    /// Boost price for the running countdown, recomputed by CalculateCost on each poll while
    /// building; CompleteBuildingClicked treats 0 as a free finish and CrystalClicked charges this
    /// many crystals.
    /// </summary>
    [SerializeField]
    private int cost = 1;
    /// <summary>
    /// Passing this to DealBadges hides badges 0 to 2, because a badge is shown only where its
    /// entry is false.
    /// </summary>
    [SerializeField]
    bool[] servicesBoolEmpty = {true, true, true};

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
    public Sprite btn_details_airplane_ready;
    public Sprite btn_details_airplane_not_ready;
	public Sprite btn_details_industry_in_progress;
    public GameObject go_level;
    public Sprite crystalSprite, moneySprite, passportSprite;
    public Image costImage;

    /// <summary>
    /// Indexed by service index in DealBadges and ShowBadgeInfo, so it needs at least as many
    /// entries as the array passed in, and at least three for servicesBoolEmpty.
    /// </summary>
    public List<BadgeCtrl> badges;

    /// <summary>
    /// True from a paid build or upgrade, or from PopulateWhileBuilding, until completion or a
    /// boost; UpdateTimer polls TimerCtrl only while it is set.
    /// </summary>
    private bool isBuilding;
    private BuildingIndustrySO buildingSO;
    /// <summary>
    /// Entry of data.buildingsIndustry at id, set in SetData; level, revealed, needs and riddleID
    /// are written straight into it.
    /// </summary>
    private BuildingsIndustry dataBuilding;
    private Image image;
    private DataCtrl data;
    /// <summary>
    /// Seconds left as last read from TimerCtrl; it is the input to the boost price and the bonus
    /// time added by every boost path.
    /// </summary>
    private float time;
    private int id;
    /// <summary>
    /// Set only by PopulateBeforeBuilt and PopulateBeforeUpgrade; BuildClicked and UpgradeClicked
    /// compare against and charge this cached value.
    /// </summary>
    private int buildingPrice;
    /// <summary>
    /// Allocated once by GetBadgeLevels and refilled on each call, so every caller gets back this
    /// same array.
    /// </summary>
    private bool[] servicesBool;
    /// <summary>
    /// Handle to the delayed ShowDetails coroutine, so BuildingPointerUp can stop it before it
    /// fires.
    /// </summary>
    private Coroutine cr;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The Unity Update above is empty; this is the per-frame hook. It does nothing while the
    /// object is inactive in the hierarchy or before Init has assigned buildingSO.
    /// </summary>
    public void DoUpdate()
    {
        if (!this.gameObject.activeInHierarchy) return;

        if (buildingSO != null)
        {
            UpdateTimer();
        }
    }

    /// <summary>
    /// While building, the slider fills as the countdown drops. Example: maxValue 60 and 45.3 s
    /// left show the time formatted from 46 and a slider value of 14.7. When not building, it
    /// either shows the in-progress sprite during an initiative cooldown, or, once tutorials are
    /// over, generates an initiative when the needs list is empty.
    /// </summary>
    private void UpdateTimer()
    {
        if (isBuilding)
        {
            time = TimerCtrl.instance.GetIndustryTimeLeft(id);
            txt_time.text = GF.instance.FormatTime(Mathf.CeilToInt(time));
            slider_time.value = slider_time.maxValue - time;

            // Exact compare, so completion relies on TimerCtrl reporting exactly 0. CalculateCost
            // still runs on that same pass.
            if (time == 0)
            {
                BuildingComplete();
            }

            CalculateCost();
        }
		else if (dataBuilding.needs.timeLeft > 0)
		{
			btn_details.GetComponent<Image>().sprite = btn_details_industry_in_progress;
		}
        else if (TutorialCtrl.instance.EndOfAllTutorials() && dataBuilding.needs.needs.Count == 0)
        {
            // The list is already empty here; a fresh list is assigned before GetNewInitiative,
            // which generates only when Count is 0.
            dataBuilding.needs.needs = new List<Need>();
            GetNewInitiative();
        }
    }

    /// <summary>
    /// Asks GameCtrl for the price of the remaining seconds and labels the boost button FREE at 0,
    /// otherwise BOOST.
    /// </summary>
    private void CalculateCost()
    {
        cost = GameCtrl.instance.GetCostForTimers(time);

        if(cost == 0)
        {
            txt_timer_cost.text = "FREE";
            return;
        }

        txt_timer_cost.text = "BOOST";
    }

    /// <summary>
    /// DoPopulate decides the view from dataBuilding.timeLeft and not from this flag, so if that
    /// value is still above zero, PopulateWhileBuilding sets the flag back to true.
    /// </summary>
    private void BuildingComplete()
    {
        isBuilding = false;
        Populate();
    }
    
    /// <summary>
    /// Fades the glow in over 1 s, then GlowBack fades it out over 1 s after a 0.5 s delay.
    /// </summary>
    public void GlowBuilding()
    {
        borderGlow.DOFade(1, 1)
                     .OnComplete(GlowBack);
    }
    
    private void GlowBack()
    {
        borderGlow.DOFade(0, 1).SetDelay(0.5f);
    }

    /// <summary>
    /// Marks the building revealed, awards stars, logs the event and refreshes the view. This is
    /// the end of every boost path and of the clickWillUpgrade path.
    /// </summary>
    public void RevealBuilding()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound();

        dataBuilding.revealed = true;

        //stars to collect after completing industry
        int starsCollected = (buildingSO.costMoney / 100 + buildingSO.costCrystals * 5 + buildingSO.costPassports * 5) * Mathf.FloorToInt(dataBuilding.level);

        // Any smaller award, including zero, is raised to 10 stars.
        if (starsCollected < 10)
        {
            starsCollected = 10;
        }

        data.UpdateStars(starsCollected);
        GameCtrl.instance.ShowStarsCollectedAnimation(this.gameObject.transform.position);
        GameCtrl.instance.UpdateBoosters();

        if (TutorialCtrl.instance.EndOfAllTutorials())
        {
            // Server records are written only after all tutorials end; the level is floored, so
            // level 3.3 is logged as 3.
            GameCtrl.instance.serverCtrl.RecordOnServer("Industry_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));
        }

        GameCtrl.instance.UpdateAchievements();

        // Runs after revealed is set, so the already_build view shows the level and badges instead
        // of the ribbon and reveal light.
        Populate();

        if (GameCtrl.instance.clickWillUpgrade)
        {
            // Float compare against 1, so only an exact level of 1 counts as "built"; any other
            // level is reported as an upgrade.
            if (dataBuilding.level == 1)
            {
                GameCtrl.instance.SetProgressString("Industry - " + dataBuilding.name + " built");
            }
            else
            {
                GameCtrl.instance.SetProgressString("Industry - " + dataBuilding.name + " upgraded to level " + dataBuilding.level);
            }
        }

    }

    /// <summary>
    /// Re-reads dataBuilding only when GameCtrl.instance.data is a different object from the cached
    /// one. It indexes by id, so SetID must have run first.
    /// </summary>
    private void SetData()
    {
        if(data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
            dataBuilding = data.buildingsIndustry[id];
        }
    }

    /// <summary>
    /// SetData runs first so dataBuilding exists before any Populate; this also clears the lock and
    /// shows the spaced-out title.
    /// </summary>
    public void Init(BuildingIndustrySO so)
    {
        SetData();
        buildingSO = so;
        image = img.GetComponent<Image>();
        image.sprite = buildingSO.sprite;
        img_lock.SetActive(false);
        txt_title.text = GF.instance.AddSpaces(buildingSO.name.ToString());
        txt_title.gameObject.SetActive(true);

    }

    /// <summary>
    /// Runs DoPopulate at once, on the same frame.
    /// </summary>
    public void Populate()
    {
        DoPopulate();
    }

    /// <summary>
    /// Waits for the end of the current frame, then runs DoPopulate.
    /// </summary>
    IEnumerator PopulateCoroutine()
    {
        yield return new WaitForEndOfFrame();
        DoPopulate();
    }

    /// <summary>
    /// Order matters: a running timer wins over every level check. Examples: level 0 gives the
    /// before-built view, 3.1 after-built, 3.3 before-upgrade (IsAtEndOfLevel), and 20 or more the
    /// max-level view.
    /// </summary>
    private void DoPopulate()
    {
        if (dataBuilding.timeLeft > 0)
        {
            PopulateWhileBuilding();
        }
        else if (dataBuilding.level == 0)
        {
            PopulateBeforeBuilt();
        }
        else if (dataBuilding.level < 20)
        {
            if(IsAtEndOfLevel())
                PopulateBeforeUpgrade();
            else
                PopulateAfterBuilt();
        }
        else
        {
            PopulateWhenMaxLevelReached();
        }
    }

    void OnMouseDown()
    {
        Debug.Log(this);
    }

    /// <summary>
    /// The currency is the first non-zero cost in the order money, crystals, passports. If all
    /// three are zero, no branch matches and nothing is charged or shown.
    /// </summary>
    public void BuildClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        SoundsCtrl.instance.PlayButtonSound();
        bool buyPossible = false;

        if (buildingSO.costMoney != 0)
        {
            // Compares against the cached buildingPrice, which is only correct if a before-built
            // or before-upgrade Populate has run.
            if (data.money - buildingPrice >= 0)
            {
                buyPossible = true;
            }
        }
        else if (buildingSO.costCrystals != 0)
        {
            if (data.crystals - buildingPrice >= 0)
            {
                buyPossible = true;
            }
        }
        else if (buildingSO.costPassports != 0)
        {
            if (data.passports - buildingPrice >= 0)
            {
                buyPossible = true;
            }
        }

        if (buyPossible)
        {
            if(buildingSO.costMoney != 0){
                data.UpdateMoney(-buildingPrice);
				data.SetMoneySpent(buildingPrice);
                GameCtrl.instance.UpdateAchievements();
            }
            else if (buildingSO.costCrystals != 0)
            {
                data.UpdateCrystals(-buildingPrice);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "Build", buildingPrice);
            }
            else if (buildingSO.costPassports != 0)
            {
                data.UpdatePassports(-buildingPrice);
            }

            // Cleared so that when the countdown ends, the already_build view shows the ribbon and
            // reveal light until RevealBuilding sets it again.
            if (dataBuilding.revealed)
            {
                dataBuilding.revealed = false;
            }
            
            isBuilding = true;


            if (TutorialCtrl.instance.EndOfAllTutorials())
            {
                // Logs the level being built, so level 0 is reported as 1 and 3.3 as 4.
                GameCtrl.instance.serverCtrl.RecordOnServer("Industry_Build_" + id + "_" + (Mathf.FloorToInt(dataBuilding.level) + 1));
            }

            Analytics.CustomEvent("StartedBuilding",
                      new Dictionary<string, object>
                              {
                                     { "Type", "Industry" },
                                     { "BuildingID", id},
                                     { "Level", (Mathf.FloorToInt(dataBuilding.level) + 1)},
                              });

            // Player levels up to maxLevelTimeBoost get the shorter starting build time;
            // SetSliderMinAndMax uses the same test, so the slider range matches the duration.
            if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
            {
                TimerCtrl.instance.SetTimeForNewIndustryBuilding(id, GameCtrl.instance.timeForBuildingWhenStarting);
            }
            else
            {
                TimerCtrl.instance.SetTimeForNewIndustryBuilding(id, buildingSO.buildTime);
            }

            SoundsCtrl.instance.PlayStartConstructionSound();
            // Populate runs after TimerCtrl.DoUpdate because DoPopulate shows the while-building
            // view only when dataBuilding.timeLeft is above zero.
            TimerCtrl.instance.DoUpdate();
            Populate();
        }
        else
        {
            if(buildingSO.costMoney != 0)
            {
                // Passes the shortfall, for example price 500 with 320 money gives 180, and
                // BuildClicked as the callback to run again.
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.money, new FunctionToCallDelegateVoid(BuildClicked), "money");
            }
            else if (buildingSO.costCrystals != 0)
            {
                GameCtrl.instance.shopPanelCtrl.Show();
            }
            else if (buildingSO.costPassports != 0)
            {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.passports, new FunctionToCallDelegateVoid(BuildClicked), "passports");
            }
                
        }
    }

    /// <summary>
    /// Same charging and timer steps as BuildClicked. The logged level uses CeilToInt, so 3.3 logs
    /// 4 while a whole 3 logs 3. Its shortfall panels also call back into BuildClicked.
    /// </summary>
    public void UpgradeClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        SoundsCtrl.instance.PlayButtonSound();
        bool buyPossible = false;

        if (buildingSO.costMoney != 0)
        {
            if (data.money - buildingPrice >= 0)
            {
                buyPossible = true;
            }
        }
        else if (buildingSO.costCrystals != 0)
        {
            if (data.crystals - buildingPrice >= 0)
            {
                buyPossible = true;
            }
        }
        else if (buildingSO.costPassports != 0)
        {
            if (data.passports - buildingPrice >= 0)
            {
                buyPossible = true;
            }
        }

        if (buyPossible)
        {
            if(buildingSO.costMoney != 0){
                data.UpdateMoney(-buildingPrice);
				data.SetMoneySpent(buildingPrice);
                GameCtrl.instance.UpdateAchievements();
            }
            else if (buildingSO.costCrystals != 0)
            {
                data.UpdateCrystals(-buildingPrice);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "Build", buildingPrice);
            }
            else if (buildingSO.costPassports != 0)
            {
                data.UpdatePassports(-buildingPrice);
            }

            if (dataBuilding.revealed)
            {
                dataBuilding.revealed = false;
            }

            isBuilding = true;

            if (TutorialCtrl.instance.EndOfAllTutorials())
            {
                // CeilToInt here versus floor+1 in BuildClicked; the two agree on fractional
                // levels only.
                GameCtrl.instance.serverCtrl.RecordOnServer("Industry_Build_" + id + "_" + Mathf.CeilToInt(dataBuilding.level));
            }

            Analytics.CustomEvent("StartedBuilding",
                      new Dictionary<string, object>
                              {
                                     { "Type", "Industry" },
                                     { "BuildingID", id},
                                     { "Level", Mathf.CeilToInt(dataBuilding.level)},
                              });

            if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
            {
                TimerCtrl.instance.SetTimeForNewIndustryBuilding(id, GameCtrl.instance.timeForBuildingWhenStarting);
            }
            else
            {
                TimerCtrl.instance.SetTimeForNewIndustryBuilding(id, buildingSO.buildTime);
            }

            SoundsCtrl.instance.PlayStartConstructionSound();
            TimerCtrl.instance.DoUpdate();
            Populate();
        }
        else
        {
            if (buildingSO.costMoney != 0)
            {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.money, new FunctionToCallDelegateVoid(BuildClicked), "money");
            }
            else if (buildingSO.costCrystals != 0)
            {
                GameCtrl.instance.shopPanelCtrl.Show();
            }
            else if (buildingSO.costPassports != 0)
            {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.passports, new FunctionToCallDelegateVoid(BuildClicked), "passports");
            }

        }
    }

    public BuildingIndustrySO GetBuildingSO()
    {
        return buildingSO;
    }

    /// <summary>
    /// Clears the needs so the Populate below, through GetNewInitiative, can generate a new list.
    /// The rate panel's Show is called before ratePanelVisible is read, so that flag decides
    /// whether the interstitial ad also appears.
    /// </summary>
    public void CompleteInitiative()
    {
        GameCtrl.instance.InitiativeCompleted(Settings.BuildingTypes.Industry);
        dataBuilding.needs.needs = new List<Need>();
        dataBuilding.IncrementSubLevel();
        Populate();

        if (RatePanel.instance)
        {
            RatePanel.instance.Show();
        } 
            
        if(!GameCtrl.instance.ratePanelVisible)
        {
            AppodealCtrl.instance.ShowInterstitial("complete_initiative");
        }
    }

    /// <summary>
    /// Opens the change panel for this building id under the "industry" type.
    /// </summary>
    public void ReloadInitiativeClicked()
    {
        SoundsCtrl.instance.PlayButtonSound();
        ChangeInitiativePanel.instance.Show(id, "industry", "skip_initiative");
    }

    /// <summary>
    /// Regenerates the initiative and re-inits the shared title panel with the new needs list.
    /// </summary>
    public void ReloadInitiative()
    {
        dataBuilding.needs.needs = new List<Need>();
        GetNewInitiative();
        GameCtrl.instance.industryBuildingsTitle.Init(this, dataBuilding.needs);
    }

    /// <summary>
    /// i indexes both data.buildingsServices and badges. The panel gets the service name and real
    /// level alongside this building's name and real level, anchored on the badge.
    /// </summary>
    public void ShowBadgeInfo(int i)
    {
        GameCtrl.instance.servicesInfoPanel.Show(GF.instance.AddSpaces(data.buildingsServices[i].name.ToString()), GameCtrl.instance.GetRealLevel(data.buildingsServices[i].level, 
                                                data.buildingsServices[i].timeLeft, 
                                                data.buildingsServices[i].revealed), GF.instance.AddSpaces(dataBuilding.name.ToString()), 
                                                GameCtrl.instance.GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed), 
                                                badges[i].gameObject);
    }

    public void HideBadgeInfo()
    {
        GameCtrl.instance.servicesInfoPanel.Hide();
    }

    /// <summary>
    /// Spends cost crystals, then adds bonus time equal to the seconds left, truncated by the int
    /// cast (45.7 s adds 45). It clears isBuilding before RevealBuilding repopulates. If crystals
    /// are short, it opens the shop and changes nothing.
    /// </summary>
    public void CrystalClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        SoundsCtrl.instance.PlayButtonSound();

        if (data.crystals - cost >= 0)
        {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddIndustryBonusTime", cost); 
            TimerCtrl.instance.AddIndustryBonusTime(id, (int)time);
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
        }
        else
        {
            GameCtrl.instance.shopPanelCtrl.Show();
        }

    }

    /// <summary>
    /// At zero cost it finishes like a paid boost at no charge. Otherwise SpeedUpPanel gets the
    /// crystal and video callbacks plus GetTimeLeft for live time.
    /// </summary>
    public void CompleteBuildingClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;
     
        SoundsCtrl.instance.PlayButtonSound();

        if (cost == 0)
        {
            TimerCtrl.instance.AddIndustryBonusTime(id, (int)time);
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
    /// The same finish as the free path in CompleteBuildingClicked, with nothing charged.
    /// </summary>
    public void VideoWatched() 
    {
        TimerCtrl.instance.AddIndustryBonusTime(id, (int)time);
        TimerCtrl.instance.DoUpdate();
        isBuilding = false;
        RevealBuilding();
    }

    /// <summary>
    /// Reads the shared record's timeLeft rather than the cached time field.
    /// </summary>
    float GetTimeLeft()
    {
        return dataBuilding.timeLeft;
    }

    /// <summary>
    /// Sets which widgets show for a view name; any other string changes nothing. Badges appear
    /// only where the passed array holds false.
    /// </summary>
    private void ShowBottomItems(string status)
    {
        if (status == "before_build")
        {
            bool visible = false;

            // The build button and price appear only once the linked production or landmark
            // building at linkId is revealed; until then, the requirement text and lock show.
            // Other link types leave these four widgets unchanged.
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Production)
            {
                //if first site is not build - show lock
                if (!data.buildingsProduction[buildingSO.linkId].revealed)
                {
                    btn_build.gameObject.SetActive(visible);
                    txt_money.gameObject.SetActive(visible);
                    txt_requirement.gameObject.SetActive(!visible);
                    img_lock.SetActive(!visible);
                }
                else
                {
                    btn_build.gameObject.SetActive(!visible);
                    txt_money.gameObject.SetActive(!visible);
                    txt_requirement.gameObject.SetActive(visible);
                    img_lock.SetActive(visible);
                }
            }
            else if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks)
            {
                //if first site is not build - show lock
                if (!data.buildingsLandmarks[buildingSO.linkId].revealed)
                {
                    btn_build.gameObject.SetActive(visible);
                    txt_money.gameObject.SetActive(visible);
                    txt_requirement.gameObject.SetActive(!visible);
                    img_lock.SetActive(!visible);
                }
                else
                {
                    btn_build.gameObject.SetActive(!visible);
                    txt_money.gameObject.SetActive(!visible);
                    txt_requirement.gameObject.SetActive(visible);
                    img_lock.SetActive(visible);
                }
            }

            btn_upgrade.gameObject.SetActive(visible);
            go_in_progress.gameObject.SetActive(visible);
            go_level.gameObject.SetActive(visible);
            go_ribbon.gameObject.SetActive(visible);
            reveal_light.gameObject.SetActive(visible);
            DealBadges(servicesBoolEmpty);
            btn_details.gameObject.SetActive(visible);
        }
        else if (status == "while_building")
        {
            bool visible = false;

            btn_build.gameObject.SetActive(visible);
            txt_money.gameObject.SetActive(visible);
            txt_requirement.gameObject.SetActive(visible);
            img_lock.SetActive(visible);
            btn_upgrade.gameObject.SetActive(visible);
            go_in_progress.gameObject.SetActive(!visible);
            go_level.gameObject.SetActive(visible);
            go_ribbon.gameObject.SetActive(visible);
            reveal_light.gameObject.SetActive(visible);
            DealBadges(servicesBoolEmpty);
            btn_details.gameObject.SetActive(visible);
            // The shared initiative title panel is hidden while this building is under
            // construction.
            GameCtrl.instance.industryBuildingsTitle.gameObject.SetActive(false);
        }
        else if (status == "already_build")
        {
            bool visible = true;

            btn_build.gameObject.SetActive(!visible);
            txt_money.gameObject.SetActive(!visible);
            txt_requirement.gameObject.SetActive(!visible);
            img_lock.SetActive(!visible);
            btn_upgrade.gameObject.SetActive(!visible);
            go_in_progress.gameObject.SetActive(!visible);

            // A finished but unrevealed building shows the ribbon and reveal light with no level,
            // details button or badges, waiting for RevealBuilding.
            if (dataBuilding.revealed)
            {
                go_level.gameObject.SetActive(visible);
                go_ribbon.gameObject.SetActive(!visible);
                reveal_light.gameObject.SetActive(!visible);
                btn_details.gameObject.SetActive(visible);
                DealBadges(GetBadgeLevels());
            }
            else
            {
                go_level.gameObject.SetActive(!visible);
                go_ribbon.gameObject.SetActive(visible);
                reveal_light.gameObject.SetActive(visible);
                btn_details.gameObject.SetActive(!visible);
                DealBadges(servicesBoolEmpty);
            }


        }
        else if (status == "before_upgrade")
        {
            // Upgrade button and price are shown; the build button, lock and level bar are hidden.
            bool visible = false;

            btn_build.gameObject.SetActive(visible);
            txt_money.gameObject.SetActive(!visible);
            txt_requirement.gameObject.SetActive(visible);
            img_lock.SetActive(visible);
            btn_upgrade.gameObject.SetActive(!visible);
            go_in_progress.gameObject.SetActive(visible);
            go_level.gameObject.SetActive(visible);
            go_ribbon.gameObject.SetActive(visible);
            reveal_light.gameObject.SetActive(visible);
            btn_details.gameObject.SetActive(!visible);
            DealBadges(GetBadgeLevels());
        }
        else if (status == "max_level_reached")
        {
            // Only the details button and service badges remain.
            bool visible = false;

            btn_build.gameObject.SetActive(visible);
            txt_money.gameObject.SetActive(visible);
            txt_requirement.gameObject.SetActive(visible);
            img_lock.SetActive(visible);
            btn_upgrade.gameObject.SetActive(visible);
            go_in_progress.gameObject.SetActive(visible);
            go_level.gameObject.SetActive(visible);
            go_ribbon.gameObject.SetActive(visible);
            reveal_light.gameObject.SetActive(visible);
            btn_details.gameObject.SetActive(!visible);
            DealBadges(GetBadgeLevels());
        }
    }

    /// <summary>
    /// Starts ShowDetails, which waits 0.1 s, so a quick tap released sooner never shows the
    /// details panel.
    /// </summary>
    public void BuildingPointerDown()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        GameCtrl.instance.industryBuildingsTitle.Hide();
        cr = StartCoroutine(ShowDetails());
    }

    public void BuildingPointerUp()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        // cr is null if the press started while panels were open.
        if (cr != null)
            StopCoroutine(cr);
        HideDetails();

        // Debug-style upgrade: the level jumps to the next whole number (3.4 becomes 4) and is
        // revealed at once, stopping at 20.
        if (GameCtrl.instance.clickWillUpgrade)
        {
            if (dataBuilding.level >= 20)
                return;

            dataBuilding.level = Mathf.FloorToInt(dataBuilding.level) + 1;
            RevealBuilding();
        }
        
    }

    /// <summary>
    /// During an initiative cooldown it opens the skip panel and stops there. Otherwise it makes
    /// sure needs and a riddle exist, then moves the title panel onto this building and parents it
    /// here.
    /// </summary>
    public void DetailsClicked()
    {
        GameCtrl.instance.industryBuildingsTitle.Hide();
        SoundsCtrl.instance.PlayButtonSound();

        if (dataBuilding.needs.timeLeft > 0)
        {
            ChangeInitiativePanel.instance.Show(id, "industry", "skip_initiative");
            return;
        }
        else if (dataBuilding.needs.needs.Count == 0)
        {
            GetNewInitiative();
        }

        GetRiddle();
        GameCtrl.instance.industryBuildingsTitle.Init(this, dataBuilding.needs);
        GameCtrl.instance.industryBuildingsTitle.transform.position = transform.position;
		GameCtrl.instance.industryBuildingsTitle.transform.SetParent(gameObject.transform);
    }

    /// <summary>
    /// riddleID 0 means no riddle is assigned; the next GetRiddle will fetch one.
    /// </summary>
    public void ResetRiddle()
    {
        dataBuilding.riddleID = 0;
    }

    /// <summary>
    /// Keeps an assigned riddle and only asks RiddlesCtrl for one when the id is 0.
    /// </summary>
    public void GetRiddle()
    {
        if (dataBuilding.riddleID == 0)
        {
            dataBuilding.riddleID = RiddlesCtrl.instance.GetAvailableRiddleId();
        }
    }

    public Riddle GetRiddleObject()
    {
        return RiddlesCtrl.instance.GetSelectedRiddle(dataBuilding.riddleID);
    }

    private void HideDetails()
    {
        GameCtrl.instance.industryBuildingsDetailsCtrl.Hide();
    }

    /// <summary>
    /// After 0.1 s, builds two rows for the details panel. Each row shows only the services boost
    /// when it is at least the building's own boost; otherwise it shows both. Example:
    /// time_services 5 and time 8 give "-5.00 (-8.00%)". Level 0 shows zeros.
    /// </summary>
    IEnumerator ShowDetails()
    {
       
        yield return new WaitForSeconds(0.1f);

        // These locals shadow the time field, so the timer value is not changed here.
        float tax, tax_services, time, time_services;
        string first_row, second_row, first_row_value, second_row_value;

        tax = GameCtrl.instance.GetTaxBoost(buildingSO, dataBuilding);
        tax_services = GameCtrl.instance.GetTaxBoostByServices(buildingSO, dataBuilding);
        time = GameCtrl.instance.GetTimeBoost(buildingSO, dataBuilding);
        time_services = GameCtrl.instance.GetTimeBoostByServices(buildingSO, dataBuilding);
        servicesBool = GetBadgeLevels();
        first_row = GF.instance.AddSpaces(dataBuilding.name.ToString());
        second_row = GF.instance.AddSpaces(buildingSO.branch.ToString()) + " timers:";

        if (dataBuilding.level == 0)
        {
            first_row_value = "0%";
            second_row_value = "0 % ";
            GameCtrl.instance.industryBuildingsDetailsCtrl.Show(first_row, second_row, first_row_value, second_row_value, servicesBool);
        }
        else
        {
            if (time_services >= time)
            {
                // GreenOrRed's result is placed inside angle brackets to form the opening color
                // tag that the closing </color> ends.
                first_row_value = "<" + GF.instance.GreenOrRed(time_services, 0f) + ">-" + time_services.ToString("F2") + "%</color>";
            }
            else
            {
                first_row_value = "<" + GF.instance.GreenOrRed(time_services, time) + ">-" + time_services.ToString("F2") + " (-" + time.ToString("F2") + "%)</color>";
            }


            if (tax_services >= tax)
            {
                second_row_value = "<" + GF.instance.GreenOrRed(tax_services, 0f) + ">+" + tax_services.ToString("F2") + "%</color>";
            }
            else
            {
                second_row_value = "<" + GF.instance.GreenOrRed(tax_services, tax) + ">+" + tax_services.ToString("F2") + " (+" + tax.ToString("F2") + "%)</color>";
            }

            GameCtrl.instance.industryBuildingsDetailsCtrl.Show(first_row, second_row, first_row_value, second_row_value, servicesBool);
        }

        GameCtrl.instance.industryBuildingsTitle.Hide();
        // Runs on both level branches, then the panel is moved onto this building and parented to
        // it.
        GameCtrl.instance.industryBuildingsDetailsCtrl.Show(first_row, second_row, first_row_value, second_row_value, servicesBool);
        GameCtrl.instance.industryBuildingsDetailsCtrl.transform.position = this.transform.position;
        GameCtrl.instance.industryBuildingsDetailsCtrl.transform.SetParent(this.gameObject.transform);
    }

    void SetSliderMinAndMax()
    {
        slider_time.minValue = 0;
        // Early player levels build in the shorter starting time, as BuildClicked sets it.
        slider_time.maxValue = data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost ? GameCtrl.instance.timeForBuildingWhenStarting : buildingSO.buildTime;
    }

    /// <summary>
    /// Shows the crane sprite, the requirement text for the linked building, and the price with the
    /// matching currency icon.
    /// </summary>
    void PopulateBeforeBuilt()
    {
        ShowBottomItems("before_build");
        image.sprite = sprite_crane;

        if (buildingSO.linkBuilding == Settings.BuildingTypes.Production)
        {
            txt_requirement.text = "Requires" + " <#ff5a36>" + GF.instance.AddSpaces(data.buildingsProduction[buildingSO.linkId].name.ToString()) + "</color>";
        }
        if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks)
        {
            txt_requirement.text = "Requires" + " <#ff5a36>" + GF.instance.AddSpaces(data.buildingsLandmarks[buildingSO.linkId].name.ToString()) + "</color>";
        }

        buildingPrice = GetBuildingPrice();

        if (buildingSO.costMoney != 0)
        {
            costImage.sprite = moneySprite;
        }
        else if(buildingSO.costCrystals != 0)
        {
            costImage.sprite = crystalSprite;
        }
        else if (buildingSO.costPassports != 0)
        {
            costImage.sprite = passportSprite;
        }

        txt_money.text = buildingPrice.ToString("n0");
    }

    /// <summary>
    /// Setting isBuilding here resumes polling when the view is built while a countdown is already
    /// running.
    /// </summary>
    void PopulateWhileBuilding()
    {
        isBuilding = true;
        SetSliderMinAndMax();
        ShowBottomItems("while_building");
        image.sprite = sprite_crane;
    }

    /// <summary>
    /// Level bands: the slider runs from the whole level to whole plus "0." followed by the whole
    /// part. Example: level 3.1 gives a range of 3 to 3.3 at 3.1, and level 12.05 gives 12 to
    /// 12.12. These band ends match IsAtEndOfLevel.
    /// </summary>
    void PopulateAfterBuilt()
    {
        image.sprite = buildingSO.sprite;
        float tempValue;
        float fl = dataBuilding.level;
        float next_fl = Mathf.FloorToInt(fl) + 1;
        float curr_fl = Mathf.FloorToInt(fl);
        // Invariant culture keeps '.' as the separator, so "0.3" parses as 0.3 in any locale.
        float.TryParse("0." + curr_fl, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
        float max_fl = curr_fl + tempValue;
        slider.minValue = curr_fl;
        slider.maxValue = max_fl;
        slider.value = fl;
        txt_lvl_start.text = "Lvl " + curr_fl;
        txt_lvl_end.text = "Lvl " + next_fl;

        ShowBottomItems("already_build");
        GetNewInitiative();

        // At early player levels the details button is shaken once after a 1 s delay, after
        // killing any tween already running on it.
        if(data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
        {
            //SHAKE
            btn_details.transform.localScale = new Vector3(1, 1, 1);
            DOTween.Kill(btn_details.transform, false);
            btn_details.transform.DOShakeScale(0.5f, 0.5f, 10, 25, false)
                   .SetDelay(1);
        }
    }

    /// <summary>
    /// An entry of true hides its badge. Each shown badge is reset to scale 1, has old tweens
    /// killed, and shakes after 1 s.
    /// </summary>
    void DealBadges(bool[] _servicesBool)
    {
        for (int i = 0; i < _servicesBool.Length; i++)
        {
            bool active = _servicesBool[i];
            
            badges[i].SetActive(!active);

            if (!active)
            {
                badges[i].transform.localScale = new Vector3(1, 1, 1);
                DOTween.Kill(badges[i].transform, false);
                badges[i].transform.DOShakeScale(0.5f, 0.5f, 10, 25, false)
                       .SetDelay(1);
            }
        }
    }

    /// <summary>
    /// Both labels show the same level. At level 20 the slider range is 20 to 20.2, since "0.20"
    /// parses as 0.2.
    /// </summary>
    void PopulateWhenMaxLevelReached()
    {
        image.sprite = buildingSO.sprite;
        float tempValue;
        float fl = dataBuilding.level;
        float curr_fl = Mathf.FloorToInt(fl);
        float next_fl = Mathf.FloorToInt(fl);
        float.TryParse("0." + next_fl, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue);
        float max_fl = next_fl + tempValue;
        slider.minValue = next_fl;
        slider.maxValue = max_fl;
        slider.value = fl;
        txt_lvl_start.text = "Lvl " + curr_fl;
        txt_lvl_end.text = "Lvl " + next_fl;
        ShowBottomItems("max_level_reached");
        GetNewInitiative();
    }

    /// <summary>
    /// Caches the upgrade price that UpgradeClicked will charge and sets the currency icon.
    /// </summary>
    void PopulateBeforeUpgrade()
    {
        ShowBottomItems("before_upgrade");
        image.sprite = buildingSO.sprite;

        buildingPrice = GetBuildingPrice();

        if (buildingSO.costMoney != 0)
        {
            costImage.sprite = moneySprite;
        }
        else if (buildingSO.costCrystals != 0)
        {
            costImage.sprite = crystalSprite;
        }
        else if (buildingSO.costPassports != 0)
        {
            costImage.sprite = passportSprite;
        }

        txt_money.text = buildingPrice.ToString("n0");
        GetNewInitiative();
    }

    /// <summary>
    /// Example: costMoney 1000 at level 0 gives 1000*1/2 = 500, and at level 3.3 gives 1000*4/2 =
    /// 2000. Integer division makes costCrystals 5 at level 0 cost 2. All costs zero gives 0.
    /// </summary>
    private int GetBuildingPrice()
    {
        int price = 0;

        if (buildingSO.costMoney != 0)
        {
            price = buildingSO.costMoney * (Mathf.FloorToInt(dataBuilding.level) + 1) / 2;
        }
        else if (buildingSO.costCrystals != 0)
        {
            price = buildingSO.costCrystals * (Mathf.FloorToInt(dataBuilding.level) + 1) / 2;
        }
        else if (buildingSO.costPassports != 0)
        {
            price = buildingSO.costPassports * (Mathf.FloorToInt(dataBuilding.level) + 1) / 2;
        }

        return price;
    }

    private void GetNewInitiative()
    {
		// During the cooldown only the sprite changes; no needs are generated or checked.
		if (dataBuilding.needs.timeLeft > 0)
		{
			btn_details.GetComponent<Image>().sprite = btn_details_industry_in_progress;
            return;
		}

        if (dataBuilding.needs.needs.Count == 0)
        {
            Vector2Int minmax = MinMaxStars();
            // The star count comes from Random.Range on the ints from MinMaxStars, so the upper
            // bound is excluded: (5, 15) yields 5 to 14.
            dataBuilding.needs = GameCtrl.instance.GetAllQuestsByStars(0, UnityEngine.Random.Range(minmax.x, minmax.y), UnityEngine.Random.Range(buildingSO.multiply_min, buildingSO.multiply_max), GameCtrl.instance.allUnlockedGoods, "money");
        }

        // Checked again because generation may still return an empty list.
        if (dataBuilding.needs.needs.Count != 0)
        {
            CheckInitiative();
        }
    }

    /// <summary>
    /// Picks the ready or not-ready sprite by whether there are enough goods, in the factory or
    /// airplane variant by link type; other link types leave the sprite unchanged.
    /// </summary>
    public void CheckInitiative()
    {


        if (GameCtrl.instance.HaveEnoughGoods(dataBuilding.needs))
        {
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Production)
            {
                btn_details.GetComponent<Image>().sprite = btn_details_ready;
            }
            else if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks)
            {
                btn_details.GetComponent<Image>().sprite = btn_details_airplane_ready;
            }
        }
        else
        {
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Production)
            {
                btn_details.GetComponent<Image>().sprite = btn_details_not_ready;
            }
            else if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks)
            {
                btn_details.GetComponent<Image>().sprite = btn_details_airplane_not_ready;
            }
        }
    }

    /// <summary>
    /// The lower bound is the player's star level with a floor of 5, and the upper is three times
    /// that: level 2 gives (5, 15), level 8 gives (8, 24).
    /// </summary>
    private Vector2Int MinMaxStars()
    {
        int level = data.GetLevelByStars().level;
        Vector2Int minmax = new Vector2Int();
        minmax.x = level;
        if (minmax.x < 5)
        {
            minmax.x = 5;
        }
        minmax.y = minmax.x * 3;

        return minmax;
    }


    /// <summary>
    /// A fractional level is at the end of its band when the digits after the point equal the whole
    /// part, e.g. 3.3 or 7.7. 10.1, 20.2 and 30.3 are matched directly because the string split
    /// would read their fraction as "1", "2" or "3", not as the whole part. A whole level such as 4
    /// has no '.' part, so fraction stays -1 and the result is false.
    /// </summary>
    private bool IsAtEndOfLevel()
    {

        float lvl = dataBuilding.level;

        // An exact float compare, so it matches only levels stored as these same float literals.
        if (lvl == 10.1f || lvl == 20.2f || lvl == 30.3f)
        {
            return true;
        }
        else
        {
            float wholePart = Mathf.FloorToInt(lvl);
            float fraction = -1;


            // The level is written with '.' as the decimal separator, whatever the culture.
            string[] parts = lvl.ToString(CultureInfo.InvariantCulture).Split('.');

            if (parts.Length > 1)
            {
                float.TryParse(lvl.ToString(CultureInfo.InvariantCulture).Split('.')[1], out fraction);
            }

            // Examples: 3.3 splits to "3" and "3" and returns true; 3.1 returns false; 12.12 gives
            // a fraction of 12 and returns true.
            return Mathf.Approximately(wholePart, fraction);
        }

    }

    /// <summary>
    /// Each entry is true when this building's whole level is at most the service's effective whole
    /// level. A service whose timer is done but not yet revealed counts one level lower. Example:
    /// industry 3.2 and a revealed service at 3 give true; unrevealed, 2 gives false, so its badge
    /// shows.
    /// </summary>
    bool[] GetBadgeLevels()
    {
        // Sized once from the services count; later calls reuse this length.
        if (servicesBool == null)
            servicesBool = new bool[data.buildingsServices.Length];

        float lvl = 0;
 
        for (int i = 0; i < data.buildingsServices.Length; i++)
        {
            if (data.buildingsServices[i].GetTimeLeft() == 0)
            {
                if (data.buildingsServices[i].GetRevealed())
                {
                    lvl = data.buildingsServices[i].level;
                }
                else
                {
                    lvl = data.buildingsServices[i].level - 1;
                }
            }
            else
            {
                lvl = data.buildingsServices[i].level;
            }

            if (Mathf.FloorToInt(dataBuilding.level) <= Mathf.FloorToInt(lvl))
            {
                servicesBool[i] = true;
            }
            else
            {
                servicesBool[i] = false;
            }
        }

        return servicesBool;
    }

    /// <summary>
    /// Must be called before Init, since SetData indexes data.buildingsIndustry with this id.
    /// </summary>
    public void SetID(int _id)
    {
        id = _id;
    }
}
