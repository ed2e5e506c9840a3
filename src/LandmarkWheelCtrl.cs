/*
 * Draws one landmark and runs its build, boost and reveal flow. Static settings come from
 * buildingSO and saved progress from the matching entry of data.buildingsLandmarks. Show runs
 * Init, which resolves id and dataBuilding, and then Populate, which picks one of five visual
 * states from dataBuilding. While isBuilding is set, each DoUpdate call pulls the remaining time
 * from TimerCtrl, redraws the timer and boost label, and hands off to the landmarks view when the
 * time reaches zero. Every finishing path (free, crystals, video) pushes the remaining time into
 * TimerCtrl as bonus time and then runs RevealBuilding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using TMPro;

public class LandmarkWheelCtrl : MonoBehaviour
{
    [Header ("Building Area")]
    public Sprite sprite_crane;
    public GameObject img_lock;
    public GameObject reveal_light;
    public Image image;
    public GameObject ribbon;

    [Header ("Not built Area")]  
    public GameObject progress;
    public GameObject btn_build;
    public Slider slider_time;
    public TMP_Text txt_time;
    public TMP_Text txt_timer_cost;
    public TMP_Text txt_description;

    public LandmarkWheelBuildingsBottomBarCtrl bottomBarCtrl;

    string status;
    private DataCtrl data;

    private int id;
    /// <summary>
    /// Seconds left on the build, as last read from TimerCtrl by UpdateTimer. CalculateCost prices
    /// this value, and the finishing paths pass it, truncated to int, as bonus time.
    /// </summary>
    private float time;
    private Needs allNeeds;
    /// <summary>
    /// Gates UpdateTimer. It is set when a build starts or a running build is drawn, and cleared on
    /// every completion path and whenever the level is above zero.
    /// </summary>
    private bool isBuilding = false;

    public BuildingLandmarksSO buildingSO;
    public LandmarksTitleAreaCtrl titleAreaCtrl;

    [Header ("Top area")]
    public GameObject topArea;
    public TMP_Text txt_title;
    public TMP_Text txt_population;
    public TMP_Text txt_tax;

    BuildingsLandmarks dataBuilding;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Show()
    {
        // Init must run first, because Populate reads dataBuilding to choose the state.
        Init();

        this.gameObject.SetActive(true);
        Populate(buildingSO);
        titleAreaCtrl.Populate(buildingSO.name.ToString());
    }

    public void Hide ()
    {
        this.gameObject.SetActive(false);
    }

    void SetData ()
    {
        // Re-reads the shared data whenever GameCtrl holds a different object than the cached one.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init ()
    {
        SetData();

        id = (int)buildingSO.name;

        // The saved entry is indexed by the landmark's enum value, its place in buildingsLandmarks.
        dataBuilding = data.buildingsLandmarks[id];
    }

    public void DoUpdate()
    {
        // A hidden wheel skips the timer and bottom bar refresh.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        if (buildingSO != null)
        {
            UpdateTimer ();

            bottomBarCtrl.DoUpdate ();
        }

    }

    public void Populate (BuildingLandmarksSO _buildingSO)
    {
        buildingSO = _buildingSO;

        this.gameObject.SetActive(true);

        // State choice: locked wins. At level 0, a running timer (timeLeft above 0) means under
        // construction, otherwise the build button shows. Above level 0 the timer is not
        // consulted, and only revealed picks between the ribbon and the finished landmark.
        float lvl = dataBuilding.level;

        if (dataBuilding.locked)
        {
            PopulateWhenLocked();
        }
        else if (lvl == 0)
        {
            if (dataBuilding.timeLeft > 0)
            {
                PopulateWhileBuilding ();
            }
            else
            {
                PopulateBeforeBuilt();
            }
        }
        else
        {
            isBuilding = false;

            if (!dataBuilding.revealed)
            {
                PopulateBeforeReveal();
            }
            else
            {
                PopulateAfterBuilt ();
            }
        }

        PopulateTopArea();

        // Runs the timer refresh at once so the text and slider are filled on the first draw.
        DoUpdate();
    }

    public void SetRibbonVisibility (bool value)
    {
        ribbon.SetActive (value);
        reveal_light.SetActive (value);
    }    

    public void Populate ()
    {
        // Goes back through Show so Init reads the landmark's id and data again before drawing.
        Show ();
    }

    void UpdateTimer ()
    {
        if (isBuilding)
        {
            time = TimerCtrl.instance.GetLandmarksTimeLeft (id);
            // Rounds up for display, so 12.3 seconds left shows as 13.
            txt_time.text = GF.instance.FormatTime ((int) Mathf.Ceil (time));
            // The slider shows elapsed time within 0..buildTime; for example, buildTime 600 with
            // 450 seconds left gives 150.
            slider_time.value = buildingSO.buildTime - time;

            // Only an exact zero from TimerCtrl counts as finished.
            if (time == 0)
            {
                BuildingComplete ();
            }

            CalculateCost ();
        }
    }

    /// <summary>
    /// Crystal price of the boost. It holds 2 until CalculateCost first runs, and a value of 0 lets
    /// CompleteBuildingClicked finish without the speed-up panel.
    /// </summary>
    int cost = 2;
    void CalculateCost ()
    {
        cost = GameCtrl.instance.GetCostForTimers (time);

        if (cost == 0)
        {
            // A zero cost labels the button FREE; any other cost shows BOOST.
            txt_timer_cost.text = "FREE";
        }
        else
        {
            txt_timer_cost.text = "BOOST";
        }
    }

    void BuildingComplete ()
    {
        isBuilding = false;
        // Redraws the landmarks view for the current top selection, which repopulates the wheel
        // from saved data.
        GameCtrl.instance.landmarksCtrl.Show (GameCtrl.instance.selectedTop);
    }

    public void RevealBuilding ()
    {
        SoundsCtrl.instance.PlayRevealBuildingSound ();

        // Order: mark revealed and grant the landmark's stars, then refresh boosters, achievements
        // and population before redrawing.
        dataBuilding.revealed = true;

        data.UpdateStars (buildingSO.stars);

        GameCtrl.instance.ShowStarsCollectedAnimation (GameCtrl.instance.buildingAreaCtrl.transform.position);

        GameCtrl.instance.UpdateBoosters ();

        GameCtrl.instance.UpdateAchievements ();

        GameCtrl.instance.SetPopulation ();
        GameCtrl.instance.ShowPopulationCollectedAnimation (this.gameObject.transform.position);

        // The event name carries the id and the level floored to a whole number.
        GameCtrl.instance.serverCtrl.RecordOnServer ("Landmarks_Rev_"+id+"_"+Mathf.FloorToInt(dataBuilding.level));

        GameCtrl.instance.landmarksCtrl.Show (GameCtrl.instance.selectedTop);

        if (GameCtrl.instance.clickWillUpgrade)
        {
            // Level 1 is reported as built, and any higher level as an upgrade to that level.
            if (dataBuilding.level == 1)
            {
                GameCtrl.instance.SetProgressString ("Landmarks - " + dataBuilding.name + " built");
            }
            else
            {
                GameCtrl.instance.SetProgressString ("Landmarks - " + dataBuilding.name + " upgraded to level " + dataBuilding.level);
            }
        }
    }

    public void CrystalClicked ()
    {
        if (GameCtrl.instance.ArePanelsOpen ())
        {
            return;
        }

        // Pays only when the crystals cover the cost; for example, 5 crystals and a cost of 3
        // leave 2. Otherwise the shop opens.
        if (data.crystals - cost >= 0)
        {
            data.UpdateCrystals (-cost);
            AnalyticsCtrl.instance.CustomEventDiamondsSpent ("DiamondsSpent", "AddLandmarksBonusTime", cost);

            // Adds the remaining seconds as bonus time so the timer ends now, then reveals the
            // building.
            TimerCtrl.instance.AddLandmarksBonusTime (id, (int) time);
            TimerCtrl.instance.DoUpdate ();
            isBuilding = false;

            RevealBuilding ();

        }
        else
        {
            GameCtrl.instance.shopPanelCtrl.Show ();
        }
    }

    public void CompleteBuildingClicked ()
    {
        if (GameCtrl.instance.ArePanelsOpen ())
        {
            return;
        }
        else
        if (cost == 0)
        {
                     
            // A zero cost finishes the same way as the paid path, but without charging.
            TimerCtrl.instance.AddLandmarksBonusTime (id, (int) time);
            TimerCtrl.instance.DoUpdate ();
            isBuilding = false;

            RevealBuilding ();
        }
        else
        {
            // SpeedUpPanel gets three callbacks: GetTimeLeft for the saved time, CrystalClicked
            // for paying, and VideoWatched for the video path.
            SpeedUpPanel.instance.Show (id, GetTimeLeft, CrystalClicked, VideoWatched, "building_boost");
        }
    }

    public void VideoWatched ()
    {
        // Same finish as the paid path, with no crystal charge.
        TimerCtrl.instance.AddLandmarksBonusTime (id, (int) time);
        TimerCtrl.instance.DoUpdate ();
        isBuilding = false;

        RevealBuilding ();
    }

    float GetTimeLeft ()
    {
        // Reads the saved timeLeft, not the time field refreshed by UpdateTimer.
        return dataBuilding.timeLeft;
    }

    public void BuildClicked ()
    {
        if (GameCtrl.instance.ArePanelsOpen ())
        {
            return;
        }
        isBuilding = true;

        // Clearing revealed makes the finished build go through RevealBuilding again.
        if (dataBuilding.revealed)
        {
            dataBuilding.revealed = false;
        }

        // Logs the level being built, so at level 0 this records 1.
        GameCtrl.instance.serverCtrl.RecordOnServer ("Landmarks_Build_"+id+"_"+Mathf.FloorToInt(dataBuilding.level + 1));
        
        Analytics.CustomEvent ("StartedBuilding", new Dictionary<string, object>
        {
            { "Type", "Landmarks" },
            { "BuildingID", id },
            { "Level", Mathf.FloorToInt(dataBuilding.level + 1)}
        });

        TimerCtrl.instance.SetTimeForNewLandmarksBuilding (id, buildingSO.buildTime);
        TimerCtrl.instance.DoUpdate ();
        // Populate goes through Show and Init, so id and dataBuilding are re-read and the state is
        // picked again.
        Populate ();
    }

    void SetSliderMinAndMax ()
    {
        slider_time.minValue = 0;
        slider_time.maxValue = buildingSO.buildTime;
    }

    void PopulateBeforeBuilt ()
    {
        image.sprite = sprite_crane;
        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive (false);
        btn_build.SetActive(true);
        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);
    }

    void PopulateWhileBuilding ()
    {
        // The construction sound plays on each redraw while the timer runs.
        SoundsCtrl.instance.PlayStartConstructionSound();
        
        isBuilding = true;

        SetSliderMinAndMax ();

        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(true);
        btn_build.SetActive(false);
        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);

        image.sprite = sprite_crane;
    }
    
    void PopulateBeforeReveal ()
    {
        ribbon.SetActive(true);
        reveal_light.SetActive(true);
        progress.SetActive(false);
        btn_build.SetActive(false);
        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);

        image.sprite = buildingSO.sprite;
    }
    
    void PopulateAfterBuilt ()
    {
        // The landmark's own sound plays on each redraw of the finished state.
        SoundsCtrl.instance.PlaySound(buildingSO.sound);
        
        ribbon.SetActive(false);
        reveal_light.SetActive(false);
        progress.SetActive(false);
        btn_build.SetActive(false);
        bottomBarCtrl.PopulateAfterBuilt ();
        txt_description.gameObject.SetActive(false);
        img_lock.SetActive(false);

        image.sprite = buildingSO.sprite;
    }

    void PopulateWhenLocked ()
    {
        ribbon.SetActive(false);
        reveal_light.SetActive(false); 
        progress.SetActive(false);
        btn_build.SetActive(false);
        bottomBarCtrl.Hide();
        txt_description.gameObject.SetActive(true);
        img_lock.SetActive(true);

        // A TextMeshPro colour tag wraps the required level.
        txt_description.text = "Requires <#ff5a36>Level " + buildingSO.unlockAt + "</color>.";

        image.sprite = sprite_crane;
    }

    void PopulateTopArea ()
    {
    }

    public void LoadGame (string gameName)
    {
        SceneManagerCtrl.instance.LoadScene (gameName);
    }
}
