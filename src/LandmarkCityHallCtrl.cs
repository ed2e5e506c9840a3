/*
 * Runs the city hall landmark panel, which can be locked by player level, ready to build, under
 * construction, awaiting reveal, or built with the tax bar. Init takes the landmark index from
 * GameCtrl's selectedTop, and Populate picks a state view. DoUpdate ticks both the build timer and
 * the bottom bar's tax display. Build, boost, video and reveal handlers change the saved record,
 * report to the tutorial and re-show the view; server logging waits until all tutorials are over.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;
using static UnityEngine.ParticleSystem;

public class LandmarkCityHallCtrl : MonoBehaviour
{

    [Header("Building Area")]
    public Sprite sprite_crane;
    public GameObject img_lock;
    public GameObject reveal_light;
    public Image image;
    public GameObject ribbon;

    [Header("Not built Area")]
    public GameObject progress;
    public LandmarkCityHallBuildingsBottomBarCtrl bottomBarCtrl;
    float level;
    string status;
    bool revealed;
    DataCtrl data;

    int id;

    public Slider slider_time;
    public TMP_Text txt_time;
    public TMP_Text txt_timer_cost;

    public TMP_Text txt_description;

    int cost = 2;

    float time;
    bool isBuilding;
    public BuildingLandmarksSO buildingSO;
    public LandmarksTitleAreaCtrl titleAreaCtrl;

    public LandmarkCityHallTopAreaCtrl topAreaCtrl;

    BuildingsLandmarks dataBuilding;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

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
    }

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
        // The index comes from the currently selected landmark rather than from the asset.
        id = GameCtrl.instance.selectedTop;
        dataBuilding = data.buildingsLandmarks[id];
    }

    public void DoUpdate()
    {
        if (gameObject.activeInHierarchy == false)
            return;

        if (buildingSO != null)
        {
            UpdateTimer();
            bottomBarCtrl.DoUpdate();
        }
    }

    public void Populate(BuildingLandmarksSO _buildingSO)
    {
        buildingSO = _buildingSO;
        gameObject.SetActive(true);

        float level = dataBuilding.level;

        // The sprite is set before the locked check (crane at level 0, building art above it), so
        // the locked view shows it too.
        if (level == 0)
        {
            image.sprite = sprite_crane;
        }
        else
        {
            image.sprite = buildingSO.sprite;
        }

        if (dataBuilding.locked)
        {
            PopulateWhenLocked();
            return;
        }

        if (level == 0)
        {
            // Storing time here gives the boost handlers a current value before the first tick.
            time = TimerCtrl.instance.GetLandmarksTimeLeft(id);
            if (time > 0f)
            {
                PopulateWhileBuilding();
                return;
            }
            PopulateBeforeBuilt();
            return;
        }
        else
        {
            // Any level above zero leads to the reveal ribbon or the built view.
            isBuilding = false;
            if (dataBuilding.revealed == false)
            {
                PopulateBeforeReveal();
                return;
            }            
            PopulateAfterBuilt();
        }
    }

    public void Populate()
    {
        Show();
    }

    void UpdateTimer()
    {
        if (isBuilding)
        {
            time = TimerCtrl.instance.GetLandmarksTimeLeft(id);
            txt_time.text = GF.instance.FormatTime(Mathf.CeilToInt(time));

            slider_time.value = buildingSO.buildTime - time;

          
            // When the countdown hits exactly zero, the view is reshown and a running city hall
            // speed-up tutorial step is advanced by a background click.
            if (time == 0f)
            {               
                BuildingComplete();
                if (TutorialCtrl.instance.tutorial.helper == "cityhallspeedup") TutorialCtrl.instance.BGClicked();
            }

            

            CalculateCost();
        }
    }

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
        GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
    }

    /// <summary>
    /// Marks the record revealed, grants stars, refreshes boosters and achievements, and re-shows
    /// the view. It sets the progress string to "built" at level 1 and "upgraded to level N"
    /// beyond; the server log is skipped during tutorials.
    /// </summary>
    public void RevealBuilding()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound();
        dataBuilding.revealed = true;
        data.UpdateStars( buildingSO.stars);

        //animacja nad miastem plus gwiazdki
        GameCtrl.instance.ShowStarsCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);

        GameCtrl.instance.UpdateBoosters();
        GameCtrl.instance.UpdateAchievements();

        if (TutorialCtrl.instance.EndOfAllTutorials())
        {
            GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));
        }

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


        // Charges only when crystals are at least cost, e.g. 3 crystals against cost 2. It passes
        // the floored remaining seconds to TimerCtrl as bonus time and reveals immediately; a
        // shortfall opens the shop.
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

        // Free boosts finish at once and, during the city hall speed-up tutorial, skip one
        // tutorial index before advancing. Paid boosts open the speed-up panel with the crystal
        // and video callbacks.
        if (cost == 0)
        {
            TimerCtrl.instance.AddLandmarksBonusTime(id, Mathf.FloorToInt(time));
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
            if (TutorialCtrl.instance.tutorial.helper == "cityhallspeedup")
            {
                TutorialCtrl.instance.SkipTutorialIndex(1);
                TutorialCtrl.instance.BGClicked();
            }
        }
        else
        {
            SpeedUpPanel.instance.Show(id, GetTimeLeft, CrystalClicked, VideoWatched, "building_boost");
        }
    }

   
    /// <summary>
    /// Video reward path: it finishes the build like a crystal boost but charges nothing.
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
    /// No goods or passports are checked or spent in this method. It clears revealed so the new
    /// level passes through the reveal step, starts the timer at buildTime, and repopulates.
    /// </summary>
    public void BuildClicked()
    {
        if (GameCtrl.instance.ArePanelsOpen())
            return;

        if (dataBuilding.revealed == true)
        {
            dataBuilding.revealed = false;
        }
        isBuilding = true;
        if (TutorialCtrl.instance.EndOfAllTutorials())
        {
            GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_" + id + "_" + (Mathf.FloorToInt(dataBuilding.level) + 1));
        }

        Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
        {
            { "Type", "Landmarks" },
            { "BuildingID", id },
            { "Level", Mathf.FloorToInt(dataBuilding.level)+1}
        });
        TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
        TimerCtrl.instance.DoUpdate();

        Populate();
    }

    void SetSliderMinAndMax()
    {
        slider_time.minValue = 0;
        slider_time.maxValue = buildingSO.buildTime;
    }


    /// <summary>
    /// Only the bottom bar's build button is offered; Populate has already set the sprite.
    /// </summary>
    void PopulateBeforeBuilt()
    {
       

        ribbon.SetActive(false);

        reveal_light.SetActive(false);

        progress.SetActive(false);

        bottomBarCtrl.PopulateBeforeBuilt();

        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);

    }

    void PopulateWhileBuilding()
    {
        SoundsCtrl.instance.PlayStartConstructionSound();
        // Setting isBuilding lets DoUpdate resume the countdown when the panel reopens mid-build.
        isBuilding = true;
        SetSliderMinAndMax();

        ribbon.SetActive(false);
        reveal_light.SetActive(false);

        progress.SetActive(true);

        bottomBarCtrl.Hide();

        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
    }

    void PopulateBeforeReveal()
    {
        ribbon.SetActive(true);
        reveal_light.SetActive(true);
        progress.SetActive(false);
        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
    }

    void PopulateAfterBuilt()
    {
        SoundsCtrl.instance.PlaySound(buildingSO.sound);
        ribbon.SetActive(false);
        reveal_light.SetActive(false);

        progress.SetActive(false);

       
        bottomBarCtrl.PopulateAfterBuilt();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
    }

    void PopulateWhenLocked()
    {
     

        ribbon.SetActive(false);
        reveal_light.SetActive(false);

        progress.SetActive(false);


        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(true);
        img_lock.SetActive(true);
        // The locked text names the required player level from unlockAt.
        txt_description.text = "Requires <#ff5a36>Level " + buildingSO.unlockAt + "</color>.";
    }


}
