/*
 * Drives the panel for a single landmark building. Init looks up the building's saved record,
 * using the scriptable object's name cast to int as the index. Populate then reads that record and
 * shows one state: locked, under construction, not yet built, built but not revealed, built and
 * revealed, or max level. While a build timer runs, an outside caller's DoUpdate polls TimerCtrl
 * to refresh the countdown, the slider and the boost cost, and re-shows the landmarks view when
 * the timer reaches zero. Build and upgrade clicks spend passports and start the timer. The
 * crystal, video and free-finish paths add the remaining time as a bonus and then call
 * RevealBuilding, which awards stars and population.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.Analytics;

public class LandmarkStadiumCtrl : MonoBehaviour
{	
	[Header("Building Area")]
	public Sprite sprite_crane;
	public GameObject img_lock;
	public GameObject reveal_light;
	public Image image;
	public GameObject ribbon;

    [Header("Not built Area")]
    public GameObject progress;
    public LandmarkStadiumBuildingsBottomBarCtrl bottomBarCtrl;	
	public Slider slider_time;
	public TMPro.TMP_Text txt_time, txt_timer_cost, txt_description;
    

    string status;
	DataCtrl data;
	int id;
	/// <summary>
	/// Seconds left as last polled from TimerCtrl; the boost cost and the bonus time added on
	/// completion are both based on it.
	/// </summary>
	float time;
	/// <summary>
	/// Goods needed for the next level, rebuilt by GetNewNeedsForBuild; the build and upgrade
	/// clicks check this same object.
	/// </summary>
	Needs allNeeds;
	/// <summary>
	/// Gates UpdateTimer. It is set when a build starts or the under-construction state is shown,
	/// and cleared on every completion path.
	/// </summary>
	bool isBuilding;
	
	public BuildingLandmarksSO buildingSO;
	public LandmarksTitleAreaCtrl titleAreaCtrl;

	[Header("Top area")]
	public GameObject topArea;
	public TMPro.TMP_Text txt_title;
	public TMPro.TMP_Text txt_population, txt_tax;
    BuildingsLandmarks dataBuilding;
    /// <summary>
    /// Crystal price of finishing early. It starts at 2 and is replaced on every timer tick by
    /// CalculateCost.
    /// </summary>
    int cost = 2;

	void Start()
	{
		        
	}

	void Update()
	{
        
	}

	public void Show()
	{
		// Init must run first, because Populate reads dataBuilding, which only Init assigns.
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
		// Re-caches the data object whenever GameCtrl has swapped it.
		if(data == null || data != GameCtrl.instance.data)
		{
			data = GameCtrl.instance.data;
		}
	}

	public void Init()
	{
		SetData();
        // The enum value of the building's name is the index into the saved landmarks array.
        id = (int)buildingSO.name;
		dataBuilding = data.buildingsLandmarks[id];
	}

	public void DoUpdate()
	{
		// Hidden panels skip the timer poll entirely.
		if(!gameObject.activeInHierarchy)
		{
			return;
		}        
        
		if(buildingSO != null)
		{
			UpdateTimer();
		}
	}

	public void Populate(BuildingLandmarksSO _buildingSO)
	{
		this.buildingSO = _buildingSO;
		gameObject.SetActive(true);

		// Checks run in priority order: locked beats a running timer, and a running timer beats
		// any level-based state.
		if(dataBuilding.locked)
        {
			PopulateWhenLocked();
		}
        else if(dataBuilding.timeLeft > 0)
		{			
			PopulateWhileBuilding();
		}
		else
		{
			isBuilding = false;
			// Example with needs of length 3: level 0 shows the build offer, levels 1–2 show the
			// reveal or after-built state, and level 3 shows max level.
			if(dataBuilding.level == 0)
			{			
				PopulateBeforeBuilt();
			} 
			else if(dataBuilding.level < buildingSO.needs.Length)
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
			else 
			{				
				PopulateWhenMaxLevelReached();
			}
		}

		// The top area is refreshed whatever state was chosen.
		PopulateTopArea();
	}

	public void SetRibbonVisibility(bool value)
	{
		ribbon.SetActive(value);
		reveal_light.SetActive(value);
	}

	/// <summary>
	/// Goes through Show, so Init re-reads the saved record before repopulating.
	/// </summary>
	public void Populate()
	{
		Show();
	}

	void UpdateTimer()
	{	
		if(!isBuilding)
		{
			return;
		}

		time = TimerCtrl.instance.GetLandmarksTimeLeft(id);
		// Rounded up so that, for example, 0.3 s left still shows as 1 s.
		txt_time.text = GF.instance.FormatTime((int)Mathf.Ceil(time));
		// The slider shows elapsed time: with buildTime 600 and 150 s left it sits at 450, within
		// the range set by SetSliderMinAndMax.
		slider_time.value = buildingSO.buildTime - time;

		// Completion fires only when TimerCtrl reports exactly 0; the whole landmarks view is then
		// shown again for the selected top button.
		if(time == 0)
		{
			BuildingComplete();
		}
		// Recomputed every tick so the button label and the price CrystalClicked charges follow
		// the remaining time.
		CalculateCost();    
	}

	void CalculateCost()
    {
		// A cost of 0 also lets CompleteBuildingClicked finish without opening the speed-up panel.
		cost = GameCtrl.instance.GetCostForTimers(time);
		if(cost == 0)
        {
            txt_timer_cost.text = "FREE";
            return;
        }
        txt_timer_cost.text = "BOOST";
    }

	void BuildingComplete()
	{
		this.isBuilding = false;
		GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
	}

	public void RevealBuilding()
	{
		SoundsCtrl.instance.PlayRevealBuildingSound();

		// The revealed flag is set before the stars and population updates and before the view is
		// re-shown, so the next Populate leaves the before-reveal state.
		this.dataBuilding.revealed = true;
		data.UpdateStars(buildingSO.stars);

		GameCtrl.instance.ShowStarsCollectedAnimation(GameCtrl.instance.buildingAreaCtrl.transform.position);

		GameCtrl.instance.UpdateBoosters();
		GameCtrl.instance.UpdateAchievements();
		GameCtrl.instance.SetPopulation();

		GameCtrl.instance.ShowPopulationCollectedAnimation(gameObject.transform.position);

		//record on server
		GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Rev_" + id + "_" + Mathf.FloorToInt(dataBuilding.level));

		GameCtrl.instance.landmarksCtrl.Show(GameCtrl.instance.selectedTop);
		// Level 1 after a reveal means the first build finished; higher levels are reported as
		// upgrades.
		if(GameCtrl.instance.clickWillUpgrade)
		{
			if (dataBuilding.level == 1)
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
		if(GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}
        
		// The cost is checked against the crystals held; if it falls short, the shop opens
		// instead.
		if(data.crystals-cost >= 0)
		{
			data.UpdateCrystals(-cost);
			AnalyticsCtrl.instance.CustomEventDiamondsSpent ("DiamondsSpent", ("AddLandmarksBonusTime"), cost);
			// Adds the remaining seconds, truncated, as bonus time (12.7 s adds 12). DoUpdate then
			// runs before the reveal so the timer reflects it.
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
		if(GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}
        
        // Uses the cost from the last timer tick; at 0 the build finishes at once.
        if(cost == 0)
        {
            TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
			TimerCtrl.instance.DoUpdate();
			isBuilding = false;
            RevealBuilding();
            return;
        }
        
        // The speed-up panel gets callbacks to read the time left, to pay with crystals, or to
        // finish after a video.
        SpeedUpPanel.instance.Show(id, GetTimeLeft, CrystalClicked, VideoWatched, "building_boost");
	}

	/// <summary>
	/// Runs the same finishing sequence as the free and crystal paths.
	/// </summary>
	public void VideoWatched()
	{
		TimerCtrl.instance.AddLandmarksBonusTime(id, (int)time);
		TimerCtrl.instance.DoUpdate();
		isBuilding = false;
		RevealBuilding();     
	}

    /// <summary>
    /// Reads the saved record's timeLeft, not the polled time field.
    /// </summary>
    float GetTimeLeft()
    {
        return dataBuilding.timeLeft;
    }

	/// <summary>
	/// Checks goods first, then passports priced by the current level; only passports are deducted
	/// here.
	/// </summary>
	public void UpgradeClicked()
	{
		if(GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}
        
		if(GameCtrl.instance.HaveEnoughGoods(allNeeds))
		{
			if(GameCtrl.instance.HaveEnoughPassports(buildingSO.passports[(int)dataBuilding.level]))
			{
				data.UpdatePassports(-buildingSO.passports[(int)dataBuilding.level]);
				bottomBarCtrl.UpdateStorage();
				
				isBuilding = true;

				if(dataBuilding.revealed)
				{
					// Clearing revealed makes the next completed level wait for a reveal again.
					dataBuilding.revealed = false;
				}

				//record on server
				GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_" + id + "_" + (Mathf.FloorToInt(dataBuilding.level)+1));
                
                //analytics
				Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
				{
					{ "Type", "Landmarks" },
					{ "BuildingID", id },
					{ "Level", (Mathf.FloorToInt(dataBuilding.level)+1) }
				});

				// Starts the timer and then repopulates; once the record's timeLeft is above zero,
				// the under-construction state is chosen.
				TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
				TimerCtrl.instance.DoUpdate();
				Populate();
			} 
			else 
			{
				// Shows the passport shortfall and passes this method back so the action can be
				// retried.
				NotEnoughMoneyPanel.instance.Show(buildingSO.passports[(int)dataBuilding.level] - data.passports, UpgradeClicked, "passports");
			}
		}
		else
		{
			NotEnoughResourcesPanel.instance.SetBuildingsObject("landmarks");
			NotEnoughResourcesPanel.instance.Populate(allNeeds);
		}
	}

	/// <summary>
	/// Follows the same steps as UpgradeClicked.
	/// </summary>
	public void BuildClicked()
	{
		if(GameCtrl.instance.ArePanelsOpen())
		{
			return;
		}
        
		if(GameCtrl.instance.HaveEnoughGoods(allNeeds))
		{
			if(GameCtrl.instance.HaveEnoughPassports(buildingSO.passports[(int)dataBuilding.level]))
			{
				data.UpdatePassports(-buildingSO.passports[(int)dataBuilding.level]);
				bottomBarCtrl.UpdateStorage();

				isBuilding = true;

				if(dataBuilding.revealed)
				{
					dataBuilding.revealed = false;
				}
                
				//record on server
				GameCtrl.instance.serverCtrl.RecordOnServer("Landmarks_Build_" + id + "_" + (Mathf.FloorToInt(dataBuilding.level)+1));
                
                //analytics
				Analytics.CustomEvent("StartedBuilding", new Dictionary<string, object>
				{
					{ "Type", "Landmarks" },
					{ "BuildingID", id },
					{ "Level", (Mathf.FloorToInt(dataBuilding.level)+1) }
				});

				TimerCtrl.instance.SetTimeForNewLandmarksBuilding(id, buildingSO.buildTime);
				TimerCtrl.instance.DoUpdate();
				Populate();
			} 
			else 
			{
				// Shows the shortfall, with BuildClicked as the retry callback.
				NotEnoughMoneyPanel.instance.Show(buildingSO.passports[(int)dataBuilding.level] - data.passports, BuildClicked, "passports");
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
		// The maximum equals buildTime, so the elapsed value from UpdateTimer fills the slider
		// exactly at completion.
		slider_time.maxValue = buildingSO.buildTime;
	}

	void PopulateBeforeBuilt()
	{
		image.sprite = sprite_crane;
		
		ribbon.SetActive(false);
		reveal_light.SetActive(false);
		progress.SetActive(false);

		// Needs and the passport price are both taken at the current level index.
		GetNewNeedsForBuild();
		bottomBarCtrl.Init(allNeeds, buildingSO.passports[(int)dataBuilding.level]);
		bottomBarCtrl.PopulateBeforeBuilt();

		txt_description.gameObject.SetActive(false);
		img_lock.SetActive(false);
	}

	void PopulateWhileBuilding()
	{
		// Plays each time this state is shown, including when the panel is reopened mid-build.
		SoundsCtrl.instance.PlayStartConstructionSound();

		this.isBuilding = true;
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
		// Ribbon and light mark a finished level that still waits for the player's reveal.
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
		SoundsCtrl.instance.PlaySound(buildingSO.sound);

		ribbon.SetActive(false);
		reveal_light.SetActive(false);
		progress.SetActive(false);

		GetNewNeedsForBuild();
		bottomBarCtrl.Init(allNeeds, buildingSO.passports[(int)dataBuilding.level]);
		bottomBarCtrl.PopulateAfterBuilt();

		txt_description.gameObject.SetActive(false);
		img_lock.SetActive(false);

		image.sprite = buildingSO.sprite;
	}

	void PopulateWhenMaxLevelReached()
	{
		// A max-level building still shows the ribbon until it is revealed.
		if(dataBuilding.revealed)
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
		// Rich-text colour tag around the spaced name of the building that unlocks this one.
		txt_description.text = "Requires <#ff5a36>" + GF.instance.AddSpaces(buildingSO.unlockAtBuilding.ToString()) + "</color>.";

		image.sprite = sprite_crane;
	}

	void PopulateTopArea()
	{
		// GetRealLevel combines level, timer and revealed flag; 0 means nothing is shown as built
		// yet, so a build invitation appears instead of boosts.
		int revealedLevel = (int)GameCtrl.instance.GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed);
		if (revealedLevel == 0)
		{
			txt_title.gameObject.SetActive(false);
			txt_population.gameObject.SetActive(true);
			txt_tax.gameObject.SetActive(false);

			txt_population.text = "Build " + GF.instance.AddSpaces(buildingSO.name.ToString()) + " to increase population and tax income.\n";
		}
		else
		{
			txt_title.gameObject.SetActive(true);
			txt_population.gameObject.SetActive(true);
			txt_tax.gameObject.SetActive(true);

			txt_title.text = "Level " + revealedLevel;
			// The boost is the per-level value times the level, for example 5 × 3 → "+15%", with
			// F0 rounding to whole numbers.
			txt_population.text = "Population Boost: <" + GF.instance.GreenOrRed(1, 0) + ">+" + (GetPopulationBoost(revealedLevel).ToString("F0")) + "%</color>";
			txt_tax.text = "Tax Boost: <" + GF.instance.GreenOrRed(1, 0) + ">+" + (GetTaxBoost(revealedLevel).ToString("F0")) + "%</color>";
		}
	}

	float GetPopulationBoost(int revealedLevel)
	{
		return buildingSO.populationBoost * revealedLevel;
	}

	float GetTaxBoost(int revealedLevel)
	{
		return buildingSO.taxBoost * revealedLevel;
	}

	void GetNewNeedsForBuild()
	{
		allNeeds = new Needs();
		// The needs entry at the current level lists the goods for the next level; that entry's
		// stars and money are passed along with each good.
		int count = buildingSO.needs[(int)dataBuilding.level].needs.Count;
		int level = (int)dataBuilding.level;

		for(int i = 0; i < count; i++)
		{
			allNeeds.AddNeed (buildingSO.needs[level].needs[i].name, buildingSO.needs[level].needs[i].count, buildingSO.needs[level].stars, buildingSO.needs[level].money);
		}
	}

	/// <summary>
	/// Returns a star range whose minimum is the player's level raised to at least 5 and whose
	/// maximum is three times that: level 3 gives (5,15), level 8 gives (8,24).
	/// </summary>
	Vector2Int MinMaxStars()
	{
		int min = data.GetLevelByStars().level;
		Vector2Int vector = new Vector2Int();
		vector.x = min;

		if(vector.x < 5)
		{
			vector.x = 5;
		}
		
		vector.y = vector.x * 3;
		return vector;
	}
}
