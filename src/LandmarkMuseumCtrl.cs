/*
 * Drives the panel for a single landmark. Show first runs Init, which takes the save data and the
 * selected index from GameCtrl and looks up that landmark's entry. Populate then picks one of five
 * looks: locked, not built, building, built but not revealed, or revealed. The choice comes from
 * the entry's level, locked and revealed flags and the remaining timer. While isBuilding is set,
 * DoUpdate refreshes the countdown. BuildClicked starts a timer. CompleteBuildingClicked,
 * CrystalClicked and VideoWatched each end it early by adding bonus time, then call
 * RevealBuilding, which marks the landmark revealed, adds stars and records progress.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class LandmarkMuseumCtrl : MonoBehaviour 
{
    /// <summary>
    /// Only the first instance to run Awake is stored; later ones leave it unchanged.
    /// </summary>
    public static LandmarkMuseumCtrl instance;
	[Header("Building Area")]
	public Sprite sprite_crane;
	public GameObject img_lock;
	public GameObject reveal_light;
	public Image image;
	public GameObject ribbon;
	[Header("Not built Area")]
	public GameObject progress;
	public LandmarkMuseumBuildingsBottomBarCtrl bottomBarCtrl;
	
	public Slider slider_time;
	public TMP_Text txt_time;
	public TMP_Text txt_timer_cost;
	public TMP_Text txt_description;

	private float level = 0;
	private DataCtrl data;
	private int id;
	private float time;
	/// <summary>
	/// Starts at 2 and is overwritten by CalculateCost on each building tick; CrystalClicked and
	/// CompleteBuildingClicked use the last computed value.
	/// </summary>
	private int cost = 2;
	/// <summary>
	/// Gates UpdateTimer; set by BuildClicked and PopulateWhileBuilding, cleared once built or
	/// finished early.
	/// </summary>
	private bool isBuilding;

	public BuildingLandmarksSO buildingSO;
	public LandmarksTitleAreaCtrl titleAreaCtrl;
	public LandmarkAchievementsCtrl achievementsCtrl;

	/// <summary>
	/// Entry for the selected landmark, set in Init; Populate (with a BuildingLandmarksSO) reads
	/// it, so Init must run first.
	/// </summary>
	private BuildingsLandmarks dataBuilding; 

    private void Awake()
	{
        if (instance == null) instance = this;
    }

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
		Init();
		gameObject.SetActive(true);
		Populate(buildingSO);
		titleAreaCtrl.Populate(buildingSO.name.ToString());
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		achievementsCtrl.Hide();
	}

	private void SetData()
	{
		// Re-reads the reference only when GameCtrl now holds a different data object.
		if (data == null || data != GameCtrl.instance.data)
		{
			data = GameCtrl.instance.data;
		}
	}

	public void Init()
	{
		SetData();
		id = GameCtrl.instance.selectedTop;

		dataBuilding = data.buildingsLandmarks[id];
	}

	public void DoUpdate()
	{
		if (!gameObject.activeInHierarchy) return;

		if (buildingSO != null)
		{
			UpdateTimer();
		}
	}

	
	public void Populate(BuildingLandmarksSO _buildingSO)
	{
		buildingSO = _buildingSO;
		gameObject.SetActive(true);

		float level = dataBuilding.level;
		// Level 0 shows the crane sprite even when the landmark is locked.
		if (level == 0) { image.sprite = sprite_crane; }
		else { image.sprite = buildingSO.sprite; }

		if ( dataBuilding.locked )
		{
			PopulateWhenLocked();
			return;
		}	

		// For level 0, a timer of 0 gives the not-built view with the build bar, and 30 seconds
		// left gives the building view.
		if (level == 0) //NOT BUILT
		{
			time = TimerCtrl.instance.GetLandmarksTimeLeft(id);

			if (time > 0)
			{
				PopulateWhileBuilding();
				return;
			}

			PopulateBeforeBuilt();
		}
		else  //BUILT
		{
			isBuilding = false;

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

	public void Populate()
	{
		Show();
	}

	public void CollectClicked(Achievements _achievement)
	{
		_achievement.collected = true;
		Populate();
	}

	private void UpdateTimer()
	{
		if (isBuilding) //BUILDING
		{
			time = TimerCtrl.instance.GetLandmarksTimeLeft(id);
			// Rounds up, so 0.4 seconds left shows as 1 rather than 0.
			txt_time.text = GF.instance.FormatTime((int)Mathf.Ceil(time));

			// The slider runs from 0 to buildTime, so this is the elapsed time: buildTime 60 with
			// 15 left gives 45.
			slider_time.value = buildingSO.buildTime - time;

			// BuildingComplete runs only when the returned time is exactly 0; CalculateCost still
			// runs after it.
			if (time == 0)
			{
				BuildingComplete();
			}

			CalculateCost();
		}
	}

	private void CalculateCost()
	{
		// A cost of 0 shows FREE and lets CompleteBuildingClicked finish without opening the
		// speed-up panel.
		cost = GameCtrl.instance.GetCostForTimers(time);

		if (cost == 0)
		{
			txt_timer_cost.text = "FREE";
			return;
		}

		txt_timer_cost.text = "BOOST";
	}

	private void BuildingComplete()
	{
		isBuilding = false;
        GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
		
	}

	public void RevealBuilding()
	{
		SoundsCtrl.instance.PlayRevealBuildingSound();
		dataBuilding.revealed = true;
		data.UpdateStars(buildingSO.stars);
		GameCtrl.instance.ShowStarsCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);

		//UPDATE ACHIEVEMENTS
		GameCtrl.instance.UpdateAchievements();

		GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);

		// For id 3 at level 2 this records "Landmarks_Rev_3_2".
		GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Rev_" + id + "_" + (Mathf.FloorToInt( dataBuilding.level )) );

		if (GameCtrl.instance.clickWillUpgrade)
		{
			// Level exactly 1 means a first build; higher levels are reported as upgrades.
			if ( dataBuilding.level == 1) //UPGRADE TO 1 === NEW BUIDLING BUILT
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
		if (GameCtrl.instance.ArePanelsOpen()) { return; }
		// With 5 crystals and cost 2 the spend goes through, leaving 3; otherwise the shop opens.
		if ((data.crystals - cost) >= 0)
		{
			data.UpdateCrystals(-cost);
			AnalyticsCtrl.instance.CustomEventDiamondsSpent("DiamondsSpent", "AddLandmarksBonusTime", cost);
			// Adds the remaining time, truncated (12.7 becomes 12), as bonus time, then lets
			// TimerCtrl update before the reveal.
			TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
			TimerCtrl.instance.DoUpdate();
            isBuilding = false;
			RevealBuilding();
			return;
		}

		GameCtrl.instance.shopPanelCtrl.Show();
	}

	public void LeaderboardsClicked()
	{
		GameServicesCtrl.instance.ShowLeaderboards();
	}

	public void AchievementsClicked()
	{
		GameServicesCtrl.instance.ShowAchievements();
	}

	public void CompleteBuildingClicked()
	{
		if (GameCtrl.instance.ArePanelsOpen()) { return; }
		if (cost == 0)
		{
            TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
            TimerCtrl.instance.DoUpdate();
            isBuilding = false;
            RevealBuilding();
            return;
		}

		// The panel gets GetTimeLeft as a delegate plus the crystal and video handlers as its
		// completion paths.
		SpeedUpPanel.instance.Show(id, GetTimeLeft, this.CrystalClicked, this.VideoWatched, "building_boost");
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
		return dataBuilding.timeLeft;
	}

	public void BuildClicked()
	{
		if (GameCtrl.instance.ArePanelsOpen()) { return; }

		if (dataBuilding.revealed)
		{
			// Clearing this makes the finished upgrade pass through the unrevealed state again.
			dataBuilding.revealed = false;
		}

		isBuilding = true;
		// Uses the level being built, so level 1 records "Landmarks_Build_<id>_2".
		GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_" + id + "_" + (Mathf.FloorToInt( dataBuilding.level ) + 1) );


        Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
        {
            {"Type", "Landmarks"},
            {"BuildingID", id},
            {"Level", Mathf.FloorToInt( dataBuilding.level ) + 1},
        });

		TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
		TimerCtrl.instance.DoUpdate();
		// Populate goes through Show, so the new timer is read again and the view is chosen from
		// it.
		Populate();
	}

	private void SetSliderMinAndMax()
	{
		slider_time.minValue = 0f;
		slider_time.maxValue = buildingSO.buildTime;
	}

	private void PopulateBeforeBuilt()
	{
		ribbon.SetActive(false);
		reveal_light.SetActive(false);
		progress.SetActive(false);
		bottomBarCtrl.PopulateBeforeBuilt();
		txt_description.gameObject.SetActive(false);
		img_lock.SetActive(false);
		achievementsCtrl.Hide();
	}

	private void PopulateWhileBuilding()
	{
		// The construction sound plays every time Populate lands in this state, including on
		// reopening the panel.
		SoundsCtrl.instance.PlayStartConstructionSound();
		isBuilding = true;
		SetSliderMinAndMax();
		ribbon.SetActive(false);
		reveal_light.SetActive(false);
		progress.SetActive(true);
		bottomBarCtrl.Hide();
		txt_description.gameObject.SetActive(false);
		img_lock.SetActive(false);
		achievementsCtrl.Hide();
	}

	private void PopulateBeforeReveal()
	{
		ribbon.SetActive(true);
		reveal_light.SetActive(true);
		progress.SetActive(false);
		bottomBarCtrl.Hide();
		txt_description.gameObject.SetActive(false);
		img_lock.SetActive(false);
		achievementsCtrl.Hide();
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
		// Only the revealed view shows achievements; every other state hides them.
		achievementsCtrl.Populate();
	}

	private void PopulateWhenLocked()
	{
		ribbon.SetActive(false);
		reveal_light.SetActive(false);
		progress.SetActive(false);
		bottomBarCtrl.Hide();
		txt_description.gameObject.SetActive(true);
		img_lock.SetActive(true);
		// The rich-text colour tag highlights the required level number.
		txt_description.text  = "Requires <#ff5a36>Level "+ buildingSO.unlockAt +"</color>.";
		achievementsCtrl.Hide();
	}
}
