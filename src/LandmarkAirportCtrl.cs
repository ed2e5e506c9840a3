/*
 * Drives the panel for one landmark building, picking one of six views from the saved building's
 * locked flag, level and revealed flag, compared with the number of delivery stages in its asset.
 * Init must run before Populate, because it caches the game data and the saved building record
 * that the other methods read and write. Players deliver goods to raise the level stage by stage,
 * then start a timed build, and DoUpdate ticks the countdown. Finishing early, whether free, with
 * crystals or after a video, ends in RevealBuilding. Once revealed, the building offers a randomly
 * generated initiative whose needs stay on the saved record until CompleteInitiative clears them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Analytics;

public class LandmarkAirportCtrl : MonoBehaviour
{

    [Header("Building Area")]
    public Sprite sprite_crane;
    public GameObject img_lock;
    public GameObject reveal_light;
    public Image image;
    public GameObject ribbon;

    [Header("Not built Area")]
    public GameObject progress;
    public LandmarkAirportBuildingsBottomBarCtrl bottomBarCtrl;
    public Slider slider_time;
    public TMP_Text txt_time;
    public TMP_Text txt_timer_cost;
    public TMP_Text txt_description;

    private float level;
    private string status;
    private bool revealed;

    private DataCtrl data;
    private int id;
    /// <summary>
    /// Seconds left on this landmark's build timer. Populate and each UpdateTimer tick read it from
    /// TimerCtrl, and the speed-up paths add it back as bonus time.
    /// </summary>
    private float time;
    /// <summary>
    /// The needs currently offered: either a delivery stage built from the asset, or the initiative
    /// stored on the saved record.
    /// </summary>
    private Needs allNeeds;

    /// <summary>
    /// Gates UpdateTimer. It is set when the countdown view is shown or a build starts, and cleared
    /// when the build finishes or is skipped.
    /// </summary>
    private bool isBuilding;

    public BuildingLandmarksSO buildingSO;

    public LandmarksTitleAreaCtrl titleAreaCtrl;
    public LandmarkAirportBottomAreaCtrl bottomAreaCtrl;
    private BuildingsLandmarks dataBuilding;


    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Init comes first because Populate reads the saved record that Init looks up by the asset's
    /// id.
    /// </summary>
    public void Show()
    {
        Init();
        gameObject.SetActive(true);

        Populate(buildingSO);
        titleAreaCtrl.Populate(buildingSO.name.ToString());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        bottomAreaCtrl.Hide();
    }

    private void SetData()
    {
        // Re-reads the reference when GameCtrl holds a different data object, so the cached field
        // follows it.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init()
    {
        SetData();
        // The asset's name enum doubles as the index into the saved landmark list.
        id = (int)buildingSO.name;
        dataBuilding = data.buildingsLandmarks[id];
    }

    public void DoUpdate()
    {
        // Skips ticking while this panel or one of its parents is inactive.
        if (!gameObject.activeInHierarchy) { return; }

        if (buildingSO != null)
        {
            UpdateTimer();
        }
    }
    public void CompleteInitiative()
    {
        // Emptying the list makes GetNewInitiative, which PopulateAfterBuilt runs, roll a fresh
        // initiative.
        dataBuilding.needs.needs = new List<Need>();
        allNeeds = dataBuilding.needs;
        PopulateAfterBuilt();
    }

    public void Populate(BuildingLandmarksSO _buildingSO)
    {
        buildingSO = _buildingSO;
        gameObject.SetActive(true);

        // Stage thresholds, e.g. with three delivery stages in the asset: level 0 to 2 delivers,
        // level 3 waits on the build timer, and level 4 or more shows the reveal or the finished
        // building.
        float lvl = dataBuilding.level;

        if (dataBuilding.locked)
        {
            PopulateWhenLocked();
            return;
        }
        else if (lvl < buildingSO.needs.Length)
        {
            PopulateWhenDeliver();
            return;
        }
        else if (lvl == buildingSO.needs.Length)
        {
            // At the last stage, a running timer means construction is under way. A timer at zero
            // shows the build button instead.
            time = TimerCtrl.instance.GetLandmarksTimeLeft(id);

            if (time > 0)
            {
                PopulateWhileBuilding();

            }
            else
            {
                PopulateBeforeBuilt();
            }
            return;
        }

        // Only reached past the last stage, where no countdown is shown.
        isBuilding = false;

        if (dataBuilding.level > buildingSO.needs.Length)
        {
            if (!dataBuilding.revealed)
            {
                PopulateBeforeReveal();
            }
            else
            {
                PopulateAfterBuilt();
            }
        }
    }

    /// <summary>
    /// Parameterless overload used after a delivery or a build start. It reruns Init, so the view
    /// reflects the changed record.
    /// </summary>
    public void Populate(){
        Show();
    }

    private void UpdateTimer()
    {
        if (isBuilding)
        {
            time = TimerCtrl.instance.GetLandmarksTimeLeft(id);
            // Seconds are rounded up, so 0.4 s left still shows as one second rather than zero.
            txt_time.text = GF.instance.FormatTime((int)Mathf.Ceil(time));
            // The slider shows elapsed time. With a build time of 600 and 150 left, the value is
            // 450 of the maximum 600 set in SetSliderMinAndMax.
            slider_time.value = buildingSO.buildTime - time;

            if (time == 0)
            {
                // When the countdown reaches zero, the landmarks view is rebuilt for the selected
                // top entry.
                BuildingComplete();
            }
            CalculateCost();
        }
    }

    /// <summary>
    /// Last speed-up price from GameCtrl for the remaining time. It holds 2 until the first timer
    /// tick recomputes it, and both the crystal and free-finish paths charge or test this cached
    /// value.
    /// </summary>
    int cost = 2;
    void CalculateCost()
    {
        cost = GameCtrl.instance.GetCostForTimers(time);

        if (cost == 0)
        {
            // A zero cost lets CompleteBuildingClicked finish without a charge.
            txt_timer_cost.text = "FREE";
        }
        else
        {
            txt_timer_cost.text = "BOOST";
        }
    }

    private void BuildingComplete()
    {
        isBuilding = false;
        GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
    }

    /// <summary>
    /// Common end of every early-finish path. It marks the record revealed, pays out the asset's
    /// stars, refreshes boosters, achievements and population, logs the reveal to the server and
    /// redraws the landmarks view.
    /// </summary>
    public void RevealBuilding()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound();

        dataBuilding.revealed = true;
        data.UpdateStars(buildingSO.stars);

        GameCtrl.instance.ShowStarsCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);

        GameCtrl.instance.UpdateBoosters();
        GameCtrl.instance.UpdateAchievements();

        GameCtrl.instance.SetPopulation();
        GameCtrl.instance.ShowPopulationCollectedAnimation(gameObject.transform.position);

        GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));

        GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);

        if (GameCtrl.instance.clickWillUpgrade)
        {
            // Level 1 counts as the first build; any higher level is reported as an upgrade to
            // that level.
            if (dataBuilding.level == 1)
            {
                GameCtrl.instance.SetProgressString("Landmarks - " + dataBuilding.name+" built");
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
        {
            return;
        }

        // Charges the cached cost only if the balance stays non-negative: 10 crystals and a cost
        // of 4 leaves 6. Otherwise the shop opens.
        if ((data.crystals - cost) >= 0)
        {
            data.UpdateCrystals(-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddLandmarksBonusTime", cost);
            // Adding the whole remaining time as bonus brings the timer to zero, and DoUpdate
            // applies it at once.
            TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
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
        {
            return;
        }

        if (cost == 0)
        {
            TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;

            RevealBuilding();
        }
        else
        {
            // The speed-up panel receives three callbacks: the remaining-time getter, the crystal
            // purchase and the video reward.
            SpeedUpPanel.instance.Show(id, GetTimeLeft, CrystalClicked, VideoWatched, "building_boost");
        }
    }

    public void VideoWatched()
    {
        TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
        TimerCtrl.instance.DoUpdate();
        isBuilding = false;

        RevealBuilding();
    }

    private float GetTimeLeft()
    {
        // Reads the time left stored on the saved record, not the local time field.
        return dataBuilding.timeLeft;
    }

    public void DeliverClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
        {
            return;
        }

        if (GameCtrl.instance.HaveEnoughGoods(allNeeds))
        {
            // Goods are deducted and rewards paid by the bottom bar before the level rises. The
            // next Populate then moves to the next delivery stage or to the build step.
            bottomBarCtrl.UpdateStorage();

            dataBuilding.level += 1;
            GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));

            Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
        {
      {"Type", "Landmarks"},
      {"BuildingID", id},
      {"Level", Mathf.FloorToInt(dataBuilding.level)}
    });

            Populate();
            TimerCtrl.instance.DoUpdate();
        }
        else
        {
            NotEnoughResourcesPanel.instance.SetBuildingsObject("landmarks");
            NotEnoughResourcesPanel.instance.Populate(allNeeds);
        }
    }

    public void BuildClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
        {
            return;
        }

        // Clearing revealed makes the building pass through the reveal view again after this
        // build.
        if (dataBuilding.revealed)
        {
            dataBuilding.revealed = false;
        }

        isBuilding = true;

        // Logs the level being built, one above the current one; the level itself is not changed
        // here.
        GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_"+id+"_"+Mathf.FloorToInt(dataBuilding.level+1));

        Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
      {
        {"Type", "Landmarks"},
        {"BuildingID", id},
        {"Level", Mathf.FloorToInt(dataBuilding.level+1)}
      });

        // Starting the timer before Populate lets Populate find time left above zero and show the
        // countdown view.
        TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
        TimerCtrl.instance.DoUpdate();

        Populate();
    }

    private void SetSliderMinAndMax()
    {
        slider_time.minValue = 0;
        slider_time.maxValue = buildingSO.buildTime;
    }

    private void PopulateWhenDeliver()
    {
        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(false);

        allNeeds = new Needs();
        // The truncated level picks the delivery stage, so level 1 uses needs[1]. Each need
        // carries that stage's stars.
        int needCount = buildingSO.needs[(int)dataBuilding.level].needs.Count;
        int needLevel = (int)dataBuilding.level;

        for (int i = 0; i < needCount; i++)
        {
            allNeeds.AddNeed(buildingSO.needs[needLevel].needs[i].name, buildingSO.needs[needLevel].needs[i].count, buildingSO.needs[needLevel].stars, 0);
        }

        bottomBarCtrl.Init(allNeeds, id);

        txt_description.gameObject.SetActive(false);

        img_lock.SetActive(false);

        bottomAreaCtrl.Hide();

        image.sprite = sprite_crane;
    }

    private void PopulateBeforeBuilt()
    {
        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(false);

        bottomBarCtrl.PopulateBeforeBuilt();

        txt_description.gameObject.SetActive(false);

        img_lock.SetActive(false);

        bottomAreaCtrl.Hide();

        image.sprite = sprite_crane;
    }

    private void PopulateWhileBuilding()
    {
        SoundsCtrl.instance.PlayStartConstructionSound();
        // Setting this lets DoUpdate begin ticking the countdown.
        isBuilding = true;
        SetSliderMinAndMax();

        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(true);

        bottomBarCtrl.Hide();

        txt_description.gameObject.SetActive(false);

        img_lock.SetActive(false);

        bottomAreaCtrl.Hide();

        image.sprite = sprite_crane;
    }

    private void PopulateBeforeReveal()
    {
        ribbon.SetActive(true);
        reveal_light.SetActive(true);
        progress.SetActive(false);

        bottomBarCtrl.Hide();

        txt_description.gameObject.SetActive(false);

        img_lock.SetActive(false);

        bottomAreaCtrl.Hide();

        image.sprite = buildingSO.sprite;
    }

    private void PopulateAfterBuilt()
    {
        SoundsCtrl.instance.PlaySound(buildingSO.sound);
        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(false);

        bottomBarCtrl.Hide();

        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);

        // Rolls or restores the initiative before the bottom area is given allNeeds.
        GetNewInitiative();

        bottomAreaCtrl.Show();
        bottomAreaCtrl.Init(allNeeds);

        image.sprite = buildingSO.sprite;
    }

    private void PopulateWhenLocked()
    {
        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(false);

        bottomBarCtrl.Hide();

        txt_description.gameObject.SetActive(true);
        img_lock.SetActive(true);
        // Rich text colours the required level in the lock message.
        txt_description.text = "Requires <#ff5a36>Level " + buildingSO.unlockAt + "</color>.";

        bottomAreaCtrl.Hide();

        image.sprite = sprite_crane;
    }

    void GetNewInitiative()
    {
        // An empty need list means no initiative is pending. A non-empty one is kept, so the same
        // request survives reopening the panel.
        if (dataBuilding.needs.needs.Count == 0)
        {
            Vector2Int minMax = MinMaxStars();

            // The star budget comes from MinMaxStars and the multiplier from the asset's range.
            // Unity's integer Random.Range excludes its upper bound, so bounds of 5 and 15 give 5
            // to 14 stars.
            dataBuilding.needs = GameCtrl.instance.GetAllQuestsByStars(0, UnityEngine.Random.Range(minMax.x, minMax.y), UnityEngine.Random.Range(buildingSO.multiply_min, buildingSO.multiply_max), GameCtrl.instance.allUnlockedGoods, "passports");
        }
        allNeeds = dataBuilding.needs;
    }

    /// <summary>
    /// Uses the player's level, raised to at least 5, as the lower bound and three times that as
    /// the upper bound. Level 3 gives (5, 15) and level 8 gives (8, 24).
    /// </summary>
    Vector2Int MinMaxStars()
    {

        int lvl = data.GetLevelByStars().level;
        Vector2Int minMax = new Vector2Int();

        minMax.x = lvl;
        if (minMax.x < 5)
        {
            minMax.x = 5;
        }

        minMax.y = minMax.x * 3;

        return minMax;
    }


    /// <summary>
    /// Builds the same stage needs as PopulateWhenDeliver without touching the view.
    /// </summary>
    void GetNewNeeds()
    {
        allNeeds = new Needs();
        int needCount = buildingSO.needs[(int)dataBuilding.level].needs.Count;
        int needLevel = (int)dataBuilding.level;

        for (int i = 0; i < needCount; i++)
        {
            allNeeds.AddNeed(buildingSO.needs[needLevel].needs[i].name, buildingSO.needs[needLevel].needs[i].count, buildingSO.needs[needLevel].stars, 0);
        }

    }
}
