/*
 * Drives one residence tile on the city screen. It chooses one of five views from the saved
 * building data, charges for building or upgrading, counts down construction and offers ways to
 * finish early, and manages the tile's initiative needs and riddle. The owner calls SetID, then
 * Init, then Populate, and polls DoUpdate to advance the countdown. State is shared through
 * dataBuilding, the entry in GameCtrl's data at index id, and through buildingPrice and cost,
 * which the populate and timer code cache for the click handlers. Each action ends in Populate,
 * which reads level and timeLeft again; levels are floats whose decimal digits count sub-levels.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class ResidencyBuildingCtrl : MonoBehaviour {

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

    public Sprite crystalSprite;
    public Sprite moneySprite;
    public Sprite passportSprite;
    public Image costImage;

    public List<BadgeCtrl> badges;

    /// <summary>
    /// True while a construction countdown is shown. UpdateTimer polls the timer only in that case,
    /// and the finish-early handlers clear it before revealing.
    /// </summary>
    private bool isBuilding;
    private BuildingResidencySO buildingSO;
    private BuildingsResidency dataBuilding;
    private Image image;
    private DataCtrl data;
    /// <summary>
    /// Seconds left on construction, refreshed by UpdateTimer and passed to the boost cost and to
    /// AddResidencyBonusTime.
    /// </summary>
    private float time;
    /// <summary>
    /// Crystal price of finishing now, taken from GameCtrl.GetCostForTimers. It starts at 1, not 0,
    /// so CompleteBuildingClicked does not finish for free before the first timer tick sets it.
    /// </summary>
    private int cost = 1;
    /// <summary>
    /// Index into data.buildingsResidency and the key for every TimerCtrl call.
    /// </summary>
    private int id;
    /// <summary>
    /// Cached by PopulateBeforeBuilt and PopulateBeforeUpgrade. BuildClicked and UpgradeClicked
    /// read this cached value, so the tile must have been populated in one of those states first.
    /// </summary>
    private int buildingPrice;
    /// <summary>
    /// Handle of the pending ShowDetails coroutine, kept so that releasing the pointer can cancel
    /// it.
    /// </summary>
    private Coroutine cr;
    private float minLevelOfServices;
    /// <summary>
    /// Reused by GetBadgeLevels and ShowDetails. Callers get this same array back, so each call
    /// overwrites the previous result.
    /// </summary>
    private bool[] servicesBool;
    /// <summary>
    /// All true means every service counts as keeping up, so DealBadges hides the first three
    /// badges in states where no warnings should show.
    /// </summary>
    private bool[] servicesBoolEmpty = new bool[]{true,true,true};

    /// <summary>
    /// Does nothing while the tile is inactive or before Init has set buildingSO.
    /// </summary>
    public void DoUpdate() {
        if (!gameObject.activeInHierarchy) { return; }

        if (buildingSO != null) {
            UpdateTimer();
        }
    }

    /// <summary>
    /// While building, reads the remaining time from TimerCtrl, updates the countdown and the boost
    /// label, and hands off to BuildingComplete at zero. Otherwise it keeps the details button in
    /// step with the initiative cooldown and, once all tutorials are done, refills an empty
    /// initiative.
    /// </summary>
    void UpdateTimer() {
        if (isBuilding) {
            time = TimerCtrl.instance.GetResidencyTimeLeft(id);
            txt_time.text = GF.instance.FormatTime((int) Mathf.Ceil(time));
            // The slider runs from 0 to the build's time (see SetSliderMinAndMax), so it fills as
            // the remaining time falls.
            slider_time.value = slider_time.maxValue - time;

            // An exact zero ends construction. BuildingComplete clears isBuilding and repopulates,
            // so the next call takes the else branch.
            if (time == 0) {
                BuildingComplete();
            }
            // Runs on the finishing tick as well, so cost and its label still refresh then.
            CalculateCost();
        }
        else {
            // During the initiative cooldown the details button shows the in-progress sprite and
            // the refill below is skipped.
            if (dataBuilding.needs.timeLeft > 0) {
                btn_details.GetComponent<Image>().sprite = btn_details_industry_in_progress;
                return;
            }
            else {
                if (TutorialCtrl.instance.EndOfAllTutorials() && dataBuilding.needs.needs.Count == 0) {
                    //while last tutorial is not completed we don't show initiative
                    dataBuilding.needs.needs = new List<Need>();
                    GetNewInitiative();
                }
            }
        }
    }

    /// <summary>
    /// A cost of 0 labels the button FREE, and CompleteBuildingClicked then finishes without the
    /// speed-up panel.
    /// </summary>
    void CalculateCost() {
        cost = GameCtrl.instance.GetCostForTimers(time);
        if (cost == 0) {
            txt_timer_cost.text = "FREE";
        }
        else {
            txt_timer_cost.text = "BOOST";
        }
    }

    /// <summary>
    /// Called when the timer reaches zero; Populate then picks the view from the saved timeLeft and
    /// level.
    /// </summary>
    void BuildingComplete() {
        isBuilding = false;
        Populate();
    }

    /// <summary>
    /// Fades the border glow in over one second, then GlowBack fades it out over one second after a
    /// half-second pause.
    /// </summary>
    public void GlowBuilding() {
        borderGlow.DOFade(1, 1).OnComplete(GlowBack);
    }

    void GlowBack() {
        borderGlow.DOFade(0, 1).SetDelay(0.5f);
    }

    /// <summary>
    /// Completes a construction or upgrade for the player. It marks the building revealed, pays out
    /// stars, refreshes boosters, population and achievements, then repopulates so the level and
    /// details button replace the ribbon and reveal light.
    /// </summary>
    public void RevealBuilding() {
        SoundsCtrl.instance.PlayRevealBuildingSound();
        dataBuilding.revealed = true;
        // Stars scale with the configured costs and the whole level, with a floor of 10. For
        // example, costMoney 1000 at level 2.4 gives (10 + 0 + 0) * 2 = 20, while costMoney 300 at
        // level 1 gives 3, which is raised to 10.
        int stars = ((buildingSO.costMoney / 100) + (buildingSO.costCrystals * 5)+ (buildingSO.costPassports * 5)) * Mathf.FloorToInt(dataBuilding.level);
        if (stars < 10) {
            stars = 10;
        }
        data.UpdateStars(stars);
        GameCtrl.instance.ShowStarsCollectedAnimation(gameObject.transform.position);
        GameCtrl.instance.UpdateBoosters();
        GameCtrl.instance.SetPopulation();
        GameCtrl.instance.ShowPopulationCollectedAnimation(gameObject.transform.position);
        // Server records are skipped while tutorials run; the key carries the id and the whole
        // level.
        if (TutorialCtrl.instance.EndOfAllTutorials()) {
            GameCtrl.instance.serverCtrl.RecordOnServer("Residency_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));
        }
        GameCtrl.instance.UpdateAchievements();
        Populate();

        // In clickWillUpgrade mode, level 1 is reported as a new build and higher levels as
        // upgrades.
        if (GameCtrl.instance.clickWillUpgrade) {
            if (dataBuilding.level == 1) {
                GameCtrl.instance.SetProgressString("Residency - " + dataBuilding.name + " built");
            } else {
                GameCtrl.instance.SetProgressString("Residency - " + dataBuilding.name + " upgraded to level " + dataBuilding.level);
            }
        }
    }

    /// <summary>
    /// Reloads data and this building's entry whenever GameCtrl holds a different data object than
    /// the cached one, so both references follow a swapped save. It indexes by id, so SetID has to
    /// run first.
    /// </summary>
    void SetData() {
        if (data == null || data != GameCtrl.instance.data) {
            data = GameCtrl.instance.data;
            dataBuilding = data.buildingsResidency[id];
        }
    }

    /// <summary>
    /// Sets the configured art and title only. It does not pick a view, so Populate must follow
    /// before the tile shows its buttons.
    /// </summary>
    public void Init(BuildingResidencySO so) {
        SetData();
        buildingSO = so;
        image = img.GetComponent<Image>();
        image.sprite = buildingSO.sprite;
        img_lock.SetActive(false);
        txt_title.text = GF.instance.AddSpaces(buildingSO.name.ToString());
        txt_title.gameObject.SetActive(true);
    }

    public void Populate() {
        DoPopulate();
    }

    IEnumerator PopulateCoroutine() {
        yield return new WaitForEndOfFrame();
        DoPopulate();
    }

    /// <summary>
    /// Picks the view in this order: a running timer, level 0, whole level 20 or more, then the
    /// position within the level. For example, with timeLeft 0, level 3.2 shows the built view, 3.3
    /// shows the upgrade view and 20 shows the max view.
    /// </summary>
    void DoPopulate() {

        if (dataBuilding.timeLeft > 0) {
            //building is in progress
            PopulateWhileBuilding();
        }
        else {
            if (dataBuilding.level == 0) {
                //building never was built
                PopulateBeforeBuilt();
            }
            else {
                if (dataBuilding.level < 20) {
                    if (IsAtEndOfLevel()) {
                        //building has reached the end of level

                        PopulateBeforeUpgrade();
                    }
                    else {
                        //building is being used
                        PopulateAfterBuilt();
                    }
                }
                else {
                    PopulateWhenMaxLevelReached();
                }
            }
        }
    }

    void OnMouseDown() {
    }

    /// <summary>
    /// Charges the build price in one currency, chosen as the first non-zero cost among money,
    /// crystals and passports in that order, then starts the timer and repopulates. When the player
    /// is short, it opens a shortfall panel that retries through this same method, or the shop for
    /// crystals.
    /// </summary>
    public void BuildClicked() {
        if (GameCtrl.instance.ArePanelsOpen()) { return; }

        SoundsCtrl.instance.PlayButtonSound();
        bool enough = false;
        // If all three costs are zero, enough stays false and no else branch matches, so the click
        // only plays the sound.
        if (buildingSO.costMoney != 0) {
            if (data.money - buildingPrice >= 0) {
                enough = true;
            }
        }
        else if (buildingSO.costCrystals != 0) {
            if (data.crystals - buildingPrice >= 0) {
                enough = true;
            }
        }
        else if (buildingSO.costPassports != 0) {
             if (data.passports - buildingPrice >= 0) {
                enough = true;
            }
        }

        if (enough) {
            if (buildingSO.costMoney != 0) {
                data.UpdateMoney(-buildingPrice);
                data.SetMoneySpent(buildingPrice);
                GameCtrl.instance.UpdateAchievements();
            }
            else if (buildingSO.costCrystals != 0) {
                data.UpdateCrystals(-buildingPrice);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "Build", buildingPrice);
            }
            else if (buildingSO.costPassports != 0) {
                data.UpdatePassports(-buildingPrice);

            }

            // Clearing revealed makes the finished tile show the ribbon and reveal light until
            // RevealBuilding sets the flag again.
            if (dataBuilding.revealed) {
                dataBuilding.revealed = false;
            }

            isBuilding = true;

            // During the build step of the tutorial, the timer is set to zero and the reveal
            // happens at once, with no server record or analytics.
            if (TutorialCtrl.instance.tutorial.helper == "buildStructure") {
                TimerCtrl.instance.SetTimeForNewResidencyBuilding(id, 0);
                RevealBuilding();
            }
            else {
                if (TutorialCtrl.instance.EndOfAllTutorials()) {
                    // The recorded level is the one being built: the whole level plus one, so 1
                    // from level 0.
                    GameCtrl.instance.serverCtrl.RecordOnServer("Residency_Build_" + id + "_" +(Mathf.FloorToInt(dataBuilding.level)+1));
                }
                Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
                {
                    { "Type", "Residency" },
                    { "BuildingID", id },
                    { "Level", Mathf.FloorToInt(dataBuilding.level)+1 }
                });

                // Player levels up to maxLevelTimeBoost get the short starting time.
                // SetSliderMinAndMax uses the same rule for the length of the bar.
                if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost) {
                    TimerCtrl.instance.SetTimeForNewResidencyBuilding(id,GameCtrl.instance.timeForBuildingWhenStarting);
                }
                else {
                    TimerCtrl.instance.SetTimeForNewResidencyBuilding(id, buildingSO.buildTime);
                }
                SoundsCtrl.instance.PlayStartConstructionSound();
            }
            // Populate picks its view from dataBuilding.timeLeft, so it runs after the timer has
            // been set and updated.
            TimerCtrl.instance.DoUpdate();

            Populate();
        }
        else {
            if (buildingSO.costMoney != 0) {
                // The panel receives the shortfall as its amount; for example, a price of 2000
                // with 1500 money passes 500.
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.money, BuildClicked,"money");
            }
            else if (buildingSO.costCrystals != 0) {
                GameCtrl.instance.shopPanelCtrl.Show();
            }
            else if (buildingSO.costPassports != 0) {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.passports, BuildClicked,"passports");
            }
        }
    }

    /// <summary>
    /// Follows the same payment and timer flow as BuildClicked, but from the before-upgrade view,
    /// with its own tutorial step and level key.
    /// </summary>
    public void UpgradeClicked() {
        if (GameCtrl.instance.ArePanelsOpen()) { return; }

        SoundsCtrl.instance.PlayButtonSound();
        bool enough = false;
        if (buildingSO.costMoney != 0) {
            if (data.money - buildingPrice >= 0) {
                enough = true;
            }
        }
        else if (buildingSO.costCrystals != 0) {
            if (data.crystals - buildingPrice >= 0) {
                enough = true;
            }
        }
        else if (buildingSO.costPassports != 0) {
            if (data.passports - buildingPrice >= 0) {
                enough = true;
            }
        }

        if (enough) {
            if (buildingSO.costMoney != 0) {
                data.UpdateMoney(-buildingPrice);
                data.SetMoneySpent(buildingPrice);
                GameCtrl.instance.UpdateAchievements();
            }
            else if (buildingSO.costCrystals != 0) {
                data.UpdateCrystals(-buildingPrice);
                AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "Build", buildingPrice);
            }
            else if (buildingSO.costPassports != 0) {
                data.UpdatePassports(-buildingPrice);
            }
            if (dataBuilding.revealed) {
                dataBuilding.revealed = false;
            }
            isBuilding = true;

            // The upgrade step of the tutorial finishes instantly, as in BuildClicked.
            if (TutorialCtrl.instance.tutorial.helper == "upgradeStructure") {
                TimerCtrl.instance.SetTimeForNewResidencyBuilding(id, 0);
                RevealBuilding();
            }
            else {
                if (TutorialCtrl.instance.EndOfAllTutorials()) {
                    // CeilToInt names the level being upgraded to, so at 3.3 it records 4.
                    GameCtrl.instance.serverCtrl.RecordOnServer("Residency_Build_" + id + "_" + Mathf.CeilToInt(dataBuilding.level));
                }
                Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
                {
                    { "Type", "Residency" },
                    { "BuildingID", id },
                    { "Level", Mathf.CeilToInt(dataBuilding.level) }
                });
                if (data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost) {
                    TimerCtrl.instance.SetTimeForNewResidencyBuilding(id,GameCtrl.instance.timeForBuildingWhenStarting);
                }
                else {
                    TimerCtrl.instance.SetTimeForNewResidencyBuilding(id, buildingSO.buildTime);
                }
                SoundsCtrl.instance.PlayStartConstructionSound();

            }
            TimerCtrl.instance.DoUpdate();

            Populate();
        }
        else {
            if (buildingSO.costMoney != 0) {
                // Retrying from the shortfall panel goes through UpgradeClicked again.
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.money, UpgradeClicked, "money");
            }
            else if (buildingSO.costCrystals != 0) {
                GameCtrl.instance.shopPanelCtrl.Show();
            }
            else if (buildingSO.costPassports != 0) {
                NotEnoughMoneyPanel.instance.Show(buildingPrice - data.passports, UpgradeClicked, "passports");
            }
        }
    }

    public BuildingResidencySO GetBuildingSO() {
        return buildingSO;
    }
    
    /// <summary>
    /// Closes a fulfilled initiative. It reports the completion, empties the needs list, calls
    /// IncrementSubLevel and repopulates, which lets GetNewInitiative draw new needs in views that
    /// call it. It then shows the rate panel, and shows an interstitial only when the rate panel is
    /// not visible.
    /// </summary>
    public void CompleteInitiative() {
        GameCtrl.instance.InitiativeCompleted(Settings.BuildingTypes.Residency);
        dataBuilding.needs.needs = new List<Need>();
        dataBuilding.IncrementSubLevel();
        Populate();
        if (RatePanel.instance) { RatePanel.instance.Show(); }
        if(!GameCtrl.instance.ratePanelVisible) { AppodealCtrl.instance.ShowInterstitial("complete_initiative"); }
    }

    /// <summary>
    /// Opens the change-initiative panel for this residency id.
    /// </summary>
    public void ReloadInitiativeClicked() {
        SoundsCtrl.instance.PlayButtonSound();
        ChangeInitiativePanel.instance.Show(id, "residency","skip_initiative");
    }

    /// <summary>
    /// Discards the current needs, draws a new set and rebinds the shared title panel to it.
    /// </summary>
    public void ReloadInitiative() {
        dataBuilding.needs.needs = new List<Need>();
        GetNewInitiative();
        GameCtrl.instance.residencyBuildingsTitle.Init(this, dataBuilding.needs);
    }

    /// <summary>
    /// Index i selects both the service in data.buildingsServices and the badge the panel anchors
    /// to. Both levels go through GetRealLevel with their timeLeft and revealed values.
    /// </summary>
    public void ShowBadgeInfo(int i) {
        GameCtrl.instance.servicesInfoPanel.Show(GF.instance.AddSpaces(data.buildingsServices[i].name.ToString()),
            GameCtrl.instance.GetRealLevel(data.buildingsServices[i].level,data.buildingsServices[i].timeLeft,data.buildingsServices[i].revealed),
            GF.instance.AddSpaces(dataBuilding.name.ToString()),
            GameCtrl.instance.GetRealLevel(dataBuilding.level,dataBuilding.timeLeft,dataBuilding.revealed),
            badges[i].gameObject);
    }

    public void HideBadgeInfo() {
        GameCtrl.instance.servicesInfoPanel.Hide();
    }

    /// <summary>
    /// Pays the current boost cost in crystals and finishes construction at once by adding the
    /// remaining time as bonus time. Without enough crystals it opens the shop.
    /// </summary>
    public void CrystalClicked() {
        if (GameCtrl.instance.ArePanelsOpen()) { return; }
        SoundsCtrl.instance.PlayButtonSound();
        if (data.crystals - cost >= 0) {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddResidencyBonusTime", cost);
            TimerCtrl.instance.AddResidencyBonusTime(id, (int) time);
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
        }
        else {
            GameCtrl.instance.shopPanelCtrl.Show();
        }
    }

    /// <summary>
    /// Finishes at once when the boost is free. Otherwise it opens the speed-up panel, with
    /// GetTimeLeft for its display and CrystalClicked and VideoWatched as the two ways to finish.
    /// </summary>
    public void CompleteBuildingClicked() {
        if (GameCtrl.instance.ArePanelsOpen()) { return; }
        SoundsCtrl.instance.PlayButtonSound();  
        if (cost == 0)
        {
            TimerCtrl.instance.AddResidencyBonusTime(id, (int)time);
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
    /// Reward path from the speed-up panel; it finishes the same way as a free boost, with no
    /// charge.
    /// </summary>
    public void VideoWatched() {
        TimerCtrl.instance.AddResidencyBonusTime(id, (int)time);
        TimerCtrl.instance.DoUpdate();
        isBuilding = false;
        RevealBuilding();
    }

    float GetTimeLeft() {
        return dataBuilding.timeLeft;
    }
    /// <summary>
    /// Sets the visibility of every bottom control for one status string; the local show only flips
    /// each SetActive call between on and off. An unknown status changes nothing.
    /// </summary>
    void ShowBottomItems(string status) {
        bool show;
        
        if (status == "before_build") {
            show = false;
            // Residencies with id 0, 1 or 2 can always be built. Others stay locked, showing the
            // requirement text, until their linked production or landmark building is revealed.
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Production) {
                if (id == 0 || id == 1 || id == 2) {
                    btn_build.gameObject.SetActive(!show);
                    txt_money.gameObject.SetActive(!show);
                    txt_requirement.gameObject.SetActive(show);
                    img_lock.SetActive(show);
                }
                else {
                    if (data.buildingsProduction[buildingSO.linkId].revealed == false) {
                        btn_build.gameObject.SetActive(show);
                        txt_money.gameObject.SetActive(show);
                        txt_requirement.gameObject.SetActive(!show);
                        img_lock.SetActive(!show);
                    }
                    else {
                        btn_build.gameObject.SetActive(!show);
                        txt_money.gameObject.SetActive(!show);
                        txt_requirement.gameObject.SetActive(show);
                        img_lock.SetActive(show);
                    }
                }
            }
            else if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks) {
                if (data.buildingsLandmarks[buildingSO.linkId].revealed == false) {
                    btn_build.gameObject.SetActive(show);
                    txt_money.gameObject.SetActive(show);
                    txt_requirement.gameObject.SetActive(!show);
                    img_lock.SetActive(!show);
                }
                else {
                    btn_build.gameObject.SetActive(!show);
                    txt_money.gameObject.SetActive(!show);
                    txt_requirement.gameObject.SetActive(show);
                    img_lock.SetActive(show);
                }
            }
            btn_upgrade.gameObject.SetActive(show);
            go_in_progress.gameObject.SetActive(show);
            go_level.gameObject.SetActive(show);
            go_ribbon.gameObject.SetActive(show);
            reveal_light.gameObject.SetActive(show);
            DealBadges(servicesBoolEmpty);
            btn_details.gameObject.SetActive(show);
        }
        else if (status == "while_building") {
            show = false;
            btn_build.gameObject.SetActive(show);
            txt_money.gameObject.SetActive(show);
            txt_requirement.gameObject.SetActive(show);
            img_lock.SetActive(show);
            btn_upgrade.gameObject.SetActive(show);
            go_in_progress.gameObject.SetActive(!show);
            go_level.gameObject.SetActive(show);
            go_ribbon.gameObject.SetActive(show);
            reveal_light.gameObject.SetActive(show);
            DealBadges(servicesBoolEmpty);
            btn_details.gameObject.SetActive(show);
            // Hides the shared initiative title, which DetailsClicked may have moved onto this
            // tile.
            GameCtrl.instance.residencyBuildingsTitle.gameObject.SetActive(false);
        }
        else if (status == "already_build") {
            show = true;
            btn_build.gameObject.SetActive(!show);
            txt_money.gameObject.SetActive(!show);
            txt_requirement.gameObject.SetActive(!show);
            img_lock.SetActive(!show);
            btn_upgrade.gameObject.SetActive(!show);
            go_in_progress.gameObject.SetActive(!show);
            // A revealed tile shows its level, the details button and service badges. A finished
            // but unrevealed tile shows the ribbon and reveal light instead.
            if (dataBuilding.revealed == true) {
                go_level.gameObject.SetActive(show);
                go_ribbon.gameObject.SetActive(!show);
                reveal_light.gameObject.SetActive(!show);
                btn_details.gameObject.SetActive(show);
                DealBadges(GetBadgeLevels());
            }
            else {
                go_level.gameObject.SetActive(!show);
                go_ribbon.gameObject.SetActive(show);
                reveal_light.gameObject.SetActive(show);
                btn_details.gameObject.SetActive(!show);
                DealBadges(servicesBoolEmpty);
            }
        }
        else if (status == "before_upgrade") {
            // Shows the price and the upgrade button along with badges for lagging services, and
            // keeps the details button.
            show = false;
            btn_build.gameObject.SetActive(show);
            txt_money.gameObject.SetActive(!show);
            txt_requirement.gameObject.SetActive(show);
            img_lock.SetActive(show);
            btn_upgrade.gameObject.SetActive(!show);
            go_in_progress.gameObject.SetActive(show);
            go_level.gameObject.SetActive(show);
            go_ribbon.gameObject.SetActive(show);
            reveal_light.gameObject.SetActive(show);
            DealBadges(GetBadgeLevels());
            btn_details.gameObject.SetActive(!show);
        }
        else if (status == "max_level_reached") {
            // Nothing is left to buy, so only the details button and service badges stay.
            show = false;
            btn_build.gameObject.SetActive(show);
            txt_money.gameObject.SetActive(show);
            txt_requirement.gameObject.SetActive(show);
            img_lock.SetActive(show);
            btn_upgrade.gameObject.SetActive(show);
            go_in_progress.gameObject.SetActive(show);
            go_level.gameObject.SetActive(show);
            go_ribbon.gameObject.SetActive(show);
            reveal_light.gameObject.SetActive(show);
            DealBadges(GetBadgeLevels());
            btn_details.gameObject.SetActive(!show);
        }
    }

    /// <summary>
    /// Starts a delayed details popup. The 0.1 second wait in ShowDetails lets a short tap end
    /// before anything appears.
    /// </summary>
    public void BuildingPointerDown() {
        if (GameCtrl.instance.ArePanelsOpen()) { return; }
        GameCtrl.instance.residencyBuildingsTitle.Hide();
        cr = StartCoroutine(ShowDetails());
    }

    public void BuildingPointerUp() {
        if (GameCtrl.instance.ArePanelsOpen()) { return; }

        // Stopping the coroutine cancels a popup that is still waiting, and HideDetails removes
        // one already shown.
        if (cr != null) { StopCoroutine(cr); }
        HideDetails();

        // In clickWillUpgrade mode, each release jumps to the next whole level, for example from
        // 3.2 to 4, and reveals it, up to level 20.
        if (GameCtrl.instance.clickWillUpgrade && dataBuilding.level < 20) {
            dataBuilding.level = Mathf.FloorToInt(dataBuilding.level) + 1;
            RevealBuilding();
        }
    }

    /// <summary>
    /// While the initiative cooldown runs, opens the change-initiative panel. Otherwise it makes
    /// sure an initiative and a riddle exist, then binds the shared title panel and moves it onto
    /// this tile.
    /// </summary>
    public void DetailsClicked() {
        SoundsCtrl.instance.PlayButtonSound();
        GameCtrl.instance.residencyBuildingsTitle.Hide();
        if (dataBuilding.needs.timeLeft > 0) {
            ChangeInitiativePanel.instance.Show(id, "residency", "skip_initiative");
        }else {
            if (dataBuilding.needs.needs.Count == 0) {
                GetNewInitiative();
            }
            GetRiddle();
            GameCtrl.instance.residencyBuildingsTitle.Init(this,dataBuilding.needs);
            GameCtrl.instance.residencyBuildingsTitle.transform.position = transform.position;
            GameCtrl.instance.residencyBuildingsTitle.transform.SetParent(gameObject.transform); //parent positions right
        }
    }

    /// <summary>
    /// A riddleID of 0 means no riddle is chosen; clearing it makes the next GetRiddle ask
    /// RiddlesCtrl for a new one.
    /// </summary>
    public void ResetRiddle() {
        dataBuilding.riddleID = 0;
    }

    public void GetRiddle() {
        if (dataBuilding.riddleID == 0) {
            dataBuilding.riddleID = RiddlesCtrl.instance.GetAvailableRiddleId();
        }
    }

    public Riddle GetRiddleObject() {
        return RiddlesCtrl.instance.GetSelectedRiddle(dataBuilding.riddleID);
    }

    void HideDetails() {
        GameCtrl.instance.residencyBuildingsDetailsCtrl.Hide();
    }

    /// <summary>
    /// Gathers the current, service-capped and next population and the service flags. At level 0
    /// the current value reads "0". Otherwise the services cap is colored, and when it falls below
    /// the current population, that population follows in parentheses, as in "80 (95)".
    /// </summary>
    IEnumerator ShowDetails() {
        yield return new WaitForSeconds(0.1f);
        string buildingName;
        string currentLevel;
        string maxLevel;

        int currentPopulation =  GameCtrl.instance.GetCurrentPopulation(buildingSO, dataBuilding);
        int maxPopulationByServices = GameCtrl.instance.GetPopulationByServices(buildingSO, dataBuilding);
        int maxPopulation = GameCtrl.instance.GetPopulationNext(buildingSO, dataBuilding);

        // GetBadgeLevels returns the shared servicesBool array, and this assignment keeps it
        // there.
        servicesBool = GetBadgeLevels();
        buildingName = GF.instance.AddSpaces(dataBuilding.name.ToString());
        if (dataBuilding.level == 0) {
            currentLevel = "0";
            maxLevel = "" + maxPopulation;
             GameCtrl.instance.residencyBuildingsDetailsCtrl.Show(buildingName, currentLevel, maxLevel, servicesBool);
        }
        else {
            if (maxPopulationByServices >= currentPopulation) {
                currentLevel = "<" + GF.instance.GreenOrRed(maxPopulationByServices,0) + ">" + maxPopulationByServices + "</color>";
            }
            else {
                currentLevel = "<" + GF.instance.GreenOrRed(maxPopulationByServices,currentPopulation) + ">" + maxPopulationByServices + " (" + currentPopulation + ")</color>";
            }
            maxLevel = "" + maxPopulation;
        }
        GameCtrl.instance.residencyBuildingsTitle.Hide();
        GameCtrl.instance.residencyBuildingsDetailsCtrl.Show(buildingName, currentLevel, maxLevel, servicesBool);
        GameCtrl.instance.residencyBuildingsDetailsCtrl.transform.position = transform.position;
        GameCtrl.instance.residencyBuildingsDetailsCtrl.transform.SetParent(gameObject.transform); //parent positions right
    }

    void SetSliderMinAndMax() {
        slider_time.minValue = 0;
        // Early player levels build in the shorter starting time, as BuildClicked sets it.
        slider_time.maxValue = data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost ? GameCtrl.instance.timeForBuildingWhenStarting : buildingSO.buildTime;
    }

    /// <summary>
    /// Shows the crane, the requirement naming the linked building, and the price with the icon of
    /// the currency GetBuildingPrice uses. It also caches buildingPrice for BuildClicked.
    /// </summary>
    void PopulateBeforeBuilt() {
        ShowBottomItems("before_build");
        image.sprite = sprite_crane;
        if (buildingSO.linkBuilding == Settings.BuildingTypes.Production) {
            txt_requirement.text = "Requires <#ff5a36>" + GF.instance.AddSpaces(data.buildingsProduction[buildingSO.linkId].name.ToString()) + "</color>";
        }
        if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks) {
            txt_requirement.text = "Requires <#ff5a36>" + GF.instance.AddSpaces(data.buildingsLandmarks[buildingSO.linkId].name.ToString()) + "</color>";
        }

        buildingPrice = GetBuildingPrice();

        if (buildingSO.costMoney != 0) {
            costImage.sprite = moneySprite;
        }
        else if (buildingSO.costCrystals != 0) {
            costImage.sprite = crystalSprite;
        }
        else if (buildingSO.costPassports != 0) {
            costImage.sprite = passportSprite;
        }
        // The n0 format adds group separators for the current culture and drops decimals, for
        // example 12500 as 12,500.
        txt_money.text = buildingPrice.ToString("n0");
    
    }

    /// <summary>
    /// Turns isBuilding on so UpdateTimer starts polling, including when a saved timer is still
    /// running.
    /// </summary>
    void PopulateWhileBuilding() {
        isBuilding = true;
        SetSliderMinAndMax();
        ShowBottomItems("while_building");
        image.sprite = sprite_crane;
    }

    /// <summary>
    /// Draws the level bar for the current whole level and refreshes the initiative.
    /// </summary>
    void PopulateAfterBuilt() {
        image.sprite = buildingSO.sprite;
        float fraction = 0;
        float lvlFloat = dataBuilding.level;
        // startLvl is the current whole level, shown on the left label, and endLvl the next one,
        // shown on the right.
        float endLvl = Mathf.FloorToInt(lvlFloat) + 1;
        float startLvl = Mathf.FloorToInt(lvlFloat);
        // The number of sub-levels equals the whole level, written as decimal digits: level 3 ends
        // at 3.3 and level 12 at 12.12. So the bar for 3.2 runs from 3 to 3.3 with its value at
        // 3.2. IsAtEndOfLevel tests for the same endpoint.
        float.TryParse("0." + startLvl, NumberStyles.Float, CultureInfo.InvariantCulture, out fraction);
        float sliderEnd = startLvl + fraction;
        slider.minValue = startLvl;
        slider.maxValue = sliderEnd;
        slider.value = lvlFloat;

        txt_lvl_start.text = "Lvl " + startLvl;
        txt_lvl_end.text = "Lvl " + endLvl;
        ShowBottomItems("already_build");
        GetNewInitiative();

        // On early player levels the details button is shaken. DOKill and the scale reset first
        // stop any running shake and undo its distortion, so shakes do not stack.
        if(data.currentLevel <= GameCtrl.instance.maxLevelTimeBoost)
        { 
            btn_details.transform.localScale = new Vector3(1f,1f,1f);
            btn_details.transform.DOKill();
            btn_details.transform.DOShakeScale(0.5f,0.5f,10,25).SetDelay(1);
        }
    }

   /// <summary>
   /// Shows the badge for each false flag, meaning a service behind this building, and hides it for
   /// each true flag. Each badge shown is shaken after one second. The badges list needs at least
   /// as many entries as the array.
   /// </summary>
   void DealBadges(bool[] _servicesBool)
    {
        for (int i = 0; i < _servicesBool.Length; i++)
        {
            bool value = _servicesBool[i];
            badges[i].SetActive(!value);

            if (value == false) {
                badges[i].transform.localScale = new Vector3(1f,1f,1f);
                badges[i].transform.DOKill();
                badges[i].transform.DOShakeScale(0.5f,0.5f,10,25).SetDelay(1);
            }
        }
    }

    /// <summary>
    /// At max level both labels show the same whole level, while the bar keeps the sub-level range.
    /// </summary>
    void PopulateWhenMaxLevelReached() {
        image.sprite = buildingSO.sprite;
        float fraction = 0;
        float lvlFloat = dataBuilding.level;
        float endLvl = Mathf.FloorToInt(lvlFloat);
        float startLvl = Mathf.FloorToInt(lvlFloat);
        float.TryParse("0." + startLvl, NumberStyles.Float, CultureInfo.InvariantCulture, out fraction);
        float sliderEnd = startLvl + fraction;
        slider.minValue = startLvl;
        slider.maxValue = sliderEnd;
        slider.value = lvlFloat;

        txt_lvl_start.text = "Lvl " + startLvl;
        txt_lvl_end.text = "Lvl " + endLvl;
        ShowBottomItems("max_level_reached");
        GetNewInitiative();
    }

    /// <summary>
    /// Shows the price of the next level and caches buildingPrice for UpgradeClicked.
    /// </summary>
    void PopulateBeforeUpgrade() {
        ShowBottomItems("before_upgrade");
        image.sprite = buildingSO.sprite;

        buildingPrice = GetBuildingPrice();

        if (buildingSO.costMoney != 0) {
            costImage.sprite = moneySprite;
        }
        else if (buildingSO.costCrystals != 0) {
            costImage.sprite = crystalSprite;
        }
        else if (buildingSO.costPassports != 0) {
            costImage.sprite = passportSprite;
        }
        txt_money.text = buildingPrice.ToString("n0");
        GetNewInitiative();
    }

    /// <summary>
    /// Uses the first non-zero cost, multiplied by the next whole level and halved with integer
    /// division. costMoney 1000 gives 1000 * 1 / 2 = 500 at level 0 and 1000 * 4 / 2 = 2000 at 3.3;
    /// costCrystals 3 at level 0 gives 1. With all costs zero it returns 0.
    /// </summary>
    int GetBuildingPrice() {
        int price = 0;

        if (buildingSO.costMoney != 0) {
            price = buildingSO.costMoney * (Mathf.FloorToInt(dataBuilding.level)+1) / 2;
        }
        else if (buildingSO.costCrystals != 0) {
            price = buildingSO.costCrystals * (Mathf.FloorToInt(dataBuilding.level)+1) / 2;
        }
        else if (buildingSO.costPassports != 0) {
            price = buildingSO.costPassports * (Mathf.FloorToInt(dataBuilding.level)+1) / 2;
        }
        return price;
    }

    /// <summary>
    /// During the initiative cooldown, only the in-progress sprite is set. An empty needs list is
    /// replaced by quests from GameCtrl, using a random star target from MinMaxStars and a random
    /// multiplier from the building's range, paid in money. A non-empty result then updates the
    /// details sprite.
    /// </summary>
    void GetNewInitiative() {
        if (dataBuilding.needs.timeLeft > 0) {
            btn_details.GetComponent<Image>().sprite = btn_details_industry_in_progress;
            return;
        }
        if (dataBuilding.needs.needs.Count == 0) {
            Vector2Int minMaxStars = MinMaxStars();
            // Random.Range with int bounds excludes the maximum, so a star range of 5 to 15 yields
            // 5 to 14.
            dataBuilding.needs = GameCtrl.instance.GetAllQuestsByStars(0, Random.Range(minMaxStars.x,minMaxStars.y), Random.Range(buildingSO.multiply_min, buildingSO.multiply_max), GameCtrl.instance.allUnlockedGoods, "money");
        }
        if (dataBuilding.needs.needs.Count != 0) {
            CheckInitiative();
        }
    }

    public void CheckInitiative() {
        // The ready and not-ready sprites differ between production-linked and landmark-linked
        // buildings. Any other link type leaves the sprite unchanged.
        if (GameCtrl.instance.HaveEnoughGoods(dataBuilding.needs)) {
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Production) {
                btn_details.GetComponent<Image>().sprite = btn_details_ready;
                return;
            }
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks) {
                btn_details.GetComponent<Image>().sprite = btn_details_airplane_ready;
                return;
            }
        }
        else {
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Production) {
                btn_details.GetComponent<Image>().sprite = btn_details_not_ready;
                return;
            }
            if (buildingSO.linkBuilding == Settings.BuildingTypes.Landmarks) {
                btn_details.GetComponent<Image>().sprite = btn_details_airplane_not_ready;
            }
        }
    }

    /// <summary>
    /// The star range follows the star level, with a lower bound of at least 5 and an upper bound
    /// three times the lower. Star level 2 gives 5 to 15, and level 8 gives 8 to 24.
    /// </summary>
    Vector2Int MinMaxStars() {
        int level = data.GetLevelByStars().level;
        Vector2Int minmax = new Vector2Int();
        minmax.x = level;
        if (minmax.x < 5) {
            minmax.x = 5;
        }
        minmax.y = minmax.x * 3;
        return minmax;
    }

    /// <summary>
    /// True when the digits after the decimal point read as the whole level, as in 3.3 or 12.12.
    /// Levels 10, 20 and 30 are listed explicitly because their endpoints 10.1, 20.2 and 30.3 lose
    /// a trailing zero, so their digits read 1, 2 or 3. A whole number has no decimal point, leaves
    /// fraction at -1 and returns false.
    /// </summary>
    bool IsAtEndOfLevel() {
        float lvlFloat = dataBuilding.level;

        if (lvlFloat == 10.1f || lvlFloat == 20.2f || lvlFloat == 30.3f) {
            return true;
        }

        float wholePart = Mathf.FloorToInt(lvlFloat);
        float fraction = -1;
        if (lvlFloat.ToString(CultureInfo.InvariantCulture).Split('.').Length > 1) {
            float.TryParse(lvlFloat.ToString(CultureInfo.InvariantCulture).Split('.')[1], out fraction);
        }
        return Mathf.Approximately(wholePart, fraction);
    }

    float GetMinLevelOfServices() {
        minLevelOfServices = dataBuilding.level;
        for (int i = 0; i < data.buildingsServices.Length; i++) {
            if (data.buildingsServices[i].GetTimeLeft() == 0) {
                if (data.buildingsServices[i].GetRevealed()) {
                    minLevelOfServices = Mathf.Min(minLevelOfServices, data.buildingsServices[i].level);
                }
                else {
                    minLevelOfServices = Mathf.Min(minLevelOfServices, data.buildingsServices[i].level-1);
                }
            }
            else {
                minLevelOfServices = Mathf.Min(minLevelOfServices, data.buildingsServices[i].level);
            }
        }
        return minLevelOfServices;
    }

    /// <summary>
    /// Flags a service as keeping up when its effective whole level is at least this building's
    /// whole level. A finished but unrevealed service counts one level lower, while one under
    /// construction counts at its stored level. For example, residency 4.2 with a finished,
    /// unrevealed service at level 4 compares 4 with 3, so that flag is false and its badge shows.
    /// </summary>
    bool[] GetBadgeLevels() {
        // The array is sized once from the service count and reused afterwards.
        if (servicesBool == null) {
            servicesBool = new bool[data.buildingsServices.Length];
        }
        float currentLevel = 0;
        for (int i = 0; i < data.buildingsServices.Length; i++) {
            if (data.buildingsServices[i].GetTimeLeft() == 0) {
                if (data.buildingsServices[i].GetRevealed()) {
                    currentLevel = data.buildingsServices[i].level;
                }
                else {
                    currentLevel = data.buildingsServices[i].level-1;
                }
            }
            else {
                currentLevel = data.buildingsServices[i].level;
            }
            if (Mathf.FloorToInt(dataBuilding.level) <= Mathf.FloorToInt(currentLevel)) {
                servicesBool[i] = true;
            }
            else {
                servicesBool[i] = false;
            }
        }
        return servicesBool;
    }

    /// <summary>
    /// Must be called before Init, because SetData uses id to index the saved buildings.
    /// </summary>
    public void SetID(int _id) {
        id = _id;
    }
}
