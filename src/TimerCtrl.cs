/*
 * Derives a game clock in whole seconds from the device clock and runs one tick whenever that
 * count changes. Each frame, Update rebinds GameCtrl.instance.data through SetData and refreshes
 * data.timestamp through SetTimeStamp. It then sets data.timeElapsed to timestamp minus
 * oldTimestamp plus timeGlobalBonus. A tick (DoUpdate) first applies lock and level rules, then
 * advances timers and checkmarks, then caps resource totals, and only then lets other controllers
 * redraw. The many small public methods start, adjust or read a single timer against
 * data.timeElapsed, so other code shares the same clock.
 */
using UnityEngine;

public class TimerCtrl : MonoBehaviour
{
    /// <summary>
    /// Points at the first TimerCtrl whose Awake ran. Later instances leave it unchanged and are
    /// not destroyed, so they still run their own Update.
    /// </summary>
    public static TimerCtrl instance;

    /// <summary>
    /// Cached reference to GameCtrl.instance.data. SetData re-reads it at the start of Start and of
    /// each Update, so a replaced data object is picked up before any timestamp math.
    /// </summary>
    DataCtrl data;

    /// <summary>
    /// Value of data.timeElapsed at the last tick. It starts at 0, so the first Update with a
    /// non-zero elapsed value triggers a tick, while an elapsed value of exactly 0 triggers none
    /// until it changes.
    /// </summary>
    private int oldTimeElapsed;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // Data must be bound before SetTimeStamp, which reads and writes data.timestamp and
        // data.oldTimestamp.
        SetData();
        SetTimeStamp();

        // -1 marks a save that has no start anchor yet. Anchoring oldTimestamp to the current
        // timestamp makes the first elapsed value equal timeGlobalBonus. Example: timestamp 5000
        // and bonus 30 give timeElapsed 30.
        if (data.oldTimestamp == -1)
        {
            data.oldTimestamp = data.timestamp;
        }
        data.timeElapsed = data.timestamp - data.oldTimestamp + data.timeGlobalBonus;

        // Same -1 convention: this reference point is set to the current elapsed value, so its
        // first interval starts now instead of at 0.
        if (data.timeAtLastTaxCollect == -1)
        {
            data.timeAtLastTaxCollect = data.timeElapsed;
        }
    }

    void Update()
    {
        SetData();
        SetTimeStamp();
        // Recomputed every frame. Because the result is a difference of the two stamps, the equal
        // shift that SetTimeStamp applies to both leaves it unchanged.
        data.timeElapsed = data.timestamp - data.oldTimestamp + data.timeGlobalBonus;

        // timestamp has whole-second resolution, so this fires at most once per frame, when the
        // second count moves. If several seconds pass between frames, timeElapsed jumps by the
        // full gap but gameTimer still grows by only 1. gameTimer therefore counts ticks, not
        // seconds.
        if (oldTimeElapsed != data.timeElapsed)
        {
            oldTimeElapsed = data.timeElapsed;
            data.gameTimer += 1;
            DoUpdate();
        }
    }

    /// <summary>
    /// Refreshes data.timestamp from a platform clock. When the new reading is lower than the
    /// stored one, both stamps are shifted down by the same amount so that timeElapsed does not
    /// drop.
    /// </summary>
    void SetTimeStamp()
    {
        if(Application.platform != RuntimePlatform.Android) {
            // Seconds since a fixed UTC reference moment, truncated to int. Using UtcNow keeps the
            // value independent of the device's time zone.
            int timeStamp = (int)(System.DateTime.UtcNow - new System.DateTime(2019, 2, 20, 0, 0, 0, 0)).TotalSeconds;

            // A reading below the stored timestamp means the clock went backwards. Example:
            // timestamp 5000, oldTimestamp 1000 and a new reading of 4800 give a bias of 200. The
            // stamps become 4800 and 800, so the base stays 4000, and the size of the jump is
            // recorded on the server.
            if(data.timestamp > timeStamp) {
                int bias = data.timestamp - timeStamp;
                data.timestamp -= bias;
                data.oldTimestamp -= bias;

                GameCtrl.instance.serverCtrl.RecordOnServer("TimeChanged_" + bias);
            }
            else {
                // Forward jumps are taken as they come, so a clock moved ahead adds the full gap
                // to timeElapsed.
                data.timestamp = timeStamp;
            }

            // Keeps oldTimestamp from exceeding timestamp, which would make the base part of
            // timeElapsed negative.
            if(data.oldTimestamp > data.timestamp) {
                data.oldTimestamp = data.timestamp;
            }
        }
        else {
            // On Android the clock is seconds since device boot, which restart from a small value
            // after a reboot; the backward branch below then carries the saved elapsed time onto
            // the new base. Example: timestamp 90000 and oldTimestamp 10000 before a reboot, then
            // a reading of 120. The bias of 89880 gives stamps of 120 and -79880, and the
            // difference is still 80000.
            int timeStamp = ElapsedTime();

            if(data.timestamp > timeStamp) {
                int bias = data.timestamp - timeStamp;
                data.timestamp -= bias;
                data.oldTimestamp -= bias;

                GameCtrl.instance.serverCtrl.RecordOnServer("TimeChanged_" + bias);
            }
            else {
                data.timestamp = timeStamp;
            }

            if(data.oldTimestamp > data.timestamp) {
                data.oldTimestamp = data.timestamp;
                return;
            }
        }
    }

    /// <summary>
    /// Returns Android's SystemClock.elapsedRealtime, which counts milliseconds since boot, divided
    /// down to whole seconds and cast to int. On any other platform it returns 0 without touching
    /// Java.
    /// </summary>
    int ElapsedTime() {
        if(Application.platform != RuntimePlatform.Android) { 
            return 0;
        }

        // The using block disposes the Java class handle after the single static call.
        using (AndroidJavaClass systemClock = new AndroidJavaClass("android.os.SystemClock")) {
            return (int)(systemClock.CallStatic<long> ("elapsedRealtime") / 1000);
        }
    }

    /// <summary>
    /// Rebinds the cached reference whenever GameCtrl.instance.data is a different object, so every
    /// later read in this frame goes to the current save data.
    /// </summary>
    void SetData()
    {
        if ((data == null) || (data != GameCtrl.instance.data))
        {
            data = GameCtrl.instance.data;
        }
    }

    /// <summary>
    /// Refreshes one production slot at once, outside the per-second tick, then redraws the slot
    /// area. i is the production building index and j the index in its bottomSlots list.
    /// </summary>
    public void DoUpdateSlotOccupied(int i, int j)
    {
        SetGoodCurrentTime(i, j);
        UpdateGoodTime(i, j);
        GameCtrl.instance.slotsAreaCtrl.DoUpdate();
    }

	/// <summary>
	/// One tick, in a fixed order. Lock and level rules run before the timers so that checkmarks
	/// see this tick's locks. The caps run before any panel reads totals. The panel refreshes run
	/// last so they draw the state this tick produced. The method is public, so other code can also
	/// force a full refresh.
	/// </summary>
	public void DoUpdate()
	{
        UpdateToggleTimers();
        UpdateAllTimers();
        RestrictHacking();
        GameCtrl.instance.slotsAreaCtrl.DoUpdate();
        GameCtrl.instance.notBuiltAreaCtrl.DoUpdate();
        GameCtrl.instance.industryBuildingsPanel.DoUpdate();
        GameCtrl.instance.residencyBuildingsPanel.DoUpdate();
        GameCtrl.instance.servicesBuildingsPanel.DoUpdate();
        GameCtrl.instance.landmarksCtrl.DoUpdate();
        GameCtrl.instance.panelStorageCtrl.sellResourcesPanelCtrl.DoUpdate();
        GameCtrl.instance.changeInitiativePanel.DoUpdate();
        GameCtrl.instance.speedUpPanel.DoUpdate();
        TopIconVideoRewardCtrl.instance.DoUpdate();
	}

    /// <summary>
    /// Caps resource totals at fixed ceilings on every tick. Values at or below a ceiling are left
    /// untouched, and negative values are not raised.
    /// </summary>
    void RestrictHacking()
    {
        if(data.crystals > 9999)
        {
            data.crystals = 9999;
        }

        if(data.money > 99999999)
        {
            data.money = 99999999;
        }
    
        if(data.passports > 9999)
        {
            data.passports = 9999;
        }
    
        if(data.population > 99999999)
        {
            data.population = 99999999;
        }
    
        if(data.maxCapacity > 400)
        {
            data.maxCapacity = 400;
        }

        // Runs after the maxCapacity cap, so goodsCapacity also ends up at most 400. Example:
        // maxCapacity 500 and goodsCapacity 450 both become 400.
        if(data.goodsCapacity > data.maxCapacity)
        {
            data.goodsCapacity = data.maxCapacity;
        }
    }

    /// <summary>
    /// Stamps the current elapsed value as the start of every countdown. That covers each
    /// production slot and building, the building and needs timers of industry, residency and
    /// services, the landmark, mini game and sale slot timers, and the video reward timer.
    /// Landmarks get no needs timer here.
    /// </summary>
    void SetAllTimeStarted()
    {
        for (int i = 0; i < data.buildingsProduction.Length; i++)
        {
            for(int j = 0; j < data.buildingsProduction[i].bottomSlots.Count; j++)
            {
                SetGoodTimeStarted(i, j);
            }
            SetProductionTimeStarted(i);
        }

        for (int i = 0; i < data.buildingsIndustry.Length; i++)
        {
            SetIndustryTimeStarted(i);
            SetIndustryNeedsTimeStarted(i);
        }

        for (int i = 0; i < data.buildingsResidency.Length; i++)
        {
            SetResidencyTimeStarted(i);
            SetResidencyNeedsTimeStarted(i);
        }

        for (int i = 0; i < data.buildingsServices.Length; i++)
        {
            SetServicesTimeStarted(i);
            SetServicesNeedsTimeStarted(i);
        }

        for (int i = 0; i < data.buildingsLandmarks.Length; i++)
        {
            SetLandmarksTimeStarted(i);
        }

        for (int i = 0; i < data.miniGames.Length; i++)
        {
            SetMiniGamesTimeStarted(i);
        }

        for (int i = 0; i < data.saleSlots.Length; i++)
        {
            SetSaleSlotsTimeStarted(i);
        }

        SetVideoRewardTimeStarted();
    }

    /// <summary>
    /// Advances every timer and sets the left-bar checkmarks by index: 0 production, 1 residency, 2
    /// industry, 3 services, 4 landmarks and 5 quests. Each timer is given timeElapsed through
    /// SetCurrentTime before its UpdateTime call.
    /// </summary>
    void UpdateAllTimers()
    {
        bool checkMark = false;

        // Per-building flag, reset for every production building and every landmark.
        bool canBeCollected;
        for (int i = 0; i < data.buildingsProduction.Length; i++)
        {
            canBeCollected = false;
            // Every slot is updated, but CanBeCollected is only asked until one slot answers true,
            // so a single ready slot marks the whole building.
            for (int j = 0; j < data.buildingsProduction[i].bottomSlots.Count; j++)
            {
                SetGoodCurrentTime(i, j);
                UpdateGoodTime(i, j);
                if(canBeCollected == false)
                {
                    canBeCollected = CanBeCollected(i, j);
                }
            }
            SetProductionCurrentTime(i);
            UpdateProductionTime(i);

            // Sets the building's own mark. The left-bar flag becomes true if any production
            // building has a ready slot.
            GameCtrl.instance.productionButtonsCtrl.UpdateCheckMark(i, canBeCollected);
            if(checkMark == false)
            {
                checkMark = canBeCollected;
            }
        }
        GameCtrl.instance.leftBarCtrl.UpdateCheckMark(0, checkMark);

        checkMark = false;
        for (int i = 0; i < data.buildingsResidency.Length; i++)
        {
            SetResidencyCurrentTime(i);
            UpdateResidencyTime(i);
            SetResidencyNeedsCurrentTime(i);
            UpdateResidencyNeedsTime(i);

            // Only a revealed building whose timer has reached 0, and whose needs the current
            // stock covers, sets the mark. Once one building qualifies, later ones are still
            // updated but no longer checked.
            if(checkMark == false)
            {
                if((data.buildingsResidency[i].GetTimeLeft() == 0) && (data.buildingsResidency[i].GetRevealed() == true))
                {
                    checkMark = GameCtrl.instance.HaveEnoughGoods(data.buildingsResidency[i].needs);
                }
            }
        }
        GameCtrl.instance.leftBarCtrl.UpdateCheckMark(1, checkMark);

        checkMark = false;
        // Same rule as residency, reported on left-bar slot 2.
        for (int i = 0; i < data.buildingsIndustry.Length; i++)
        {
            SetIndustryCurrentTime(i);
            UpdateIndustryTime(i);
            SetIndustryNeedsCurrentTime(i);
            UpdateIndustryNeedsTime(i);

            if(checkMark == false)
            {
                if((data.buildingsIndustry[i].GetTimeLeft() == 0) && (data.buildingsIndustry[i].GetRevealed() == true))
                {
                    checkMark = GameCtrl.instance.HaveEnoughGoods(data.buildingsIndustry[i].needs);
                }
            }
        }
        GameCtrl.instance.leftBarCtrl.UpdateCheckMark(2, checkMark);

        checkMark = false;
        // Same rule again for services, reported on left-bar slot 3.
        for (int i = 0; i < data.buildingsServices.Length; i++)
        {
            SetServicesCurrentTime(i);
            UpdateServicesTime(i);
            SetServicesNeedsCurrentTime(i);
            UpdateServicesNeedsTime(i);

            if(checkMark == false)
            {
                if((data.buildingsServices[i].GetTimeLeft() == 0) && (data.buildingsServices[i].GetRevealed() == true))
                {
                    checkMark = GameCtrl.instance.HaveEnoughGoods(data.buildingsServices[i].needs);
                }
            }
        }
        GameCtrl.instance.leftBarCtrl.UpdateCheckMark(3, checkMark);

        // Each landmark name has its own rule. Any other landmark only has its timer advanced and
        // its button mark cleared.
        checkMark = false;
        for (int i = 0; i < data.buildingsLandmarks.Length; i++)
        {
            canBeCollected = false;
            SetLandmarksCurrentTime(i);
            UpdateLandmarksTime(i);

            // The museum counts only once its timer is 0 and it is revealed. Every reached
            // achievement is passed to UnlockAchievement on every tick, not just once. A reached
            // achievement that is not yet collected marks both the building and the left bar.
            if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.MuseumOfGreatAchievements)
            {
                if( (data.buildingsLandmarks[i].GetTimeLeft() == 0) && (data.buildingsLandmarks[i].GetRevealed() == true) )
                {
                    for(int j = 0; j < data.achievements.Length; j++)
                    {
                        if(data.achievements[j].current >= data.achievements[j].target)
                        {
                            GameServicesCtrl.instance.UnlockAchievement(data.achievements[j].GameCenterId);
                            if(data.achievements[j].collected == false)
                            {
                                checkMark = true;
                                canBeCollected = true;
                            }
                        }
                    }
                }
            }
            else if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.Airport)
            {
                // The cost checked is the needs entry at the airport's level, read from config
                // slot 3 of ScriptableObjects.instance.buildingsLandmarks. The float level is
                // truncated to an index, so a level of 2.0 or 2.9 both read needs[2]. At or past
                // the end of the table, the stored needs are used instead.
                Needs needs = new Needs();
                BuildingLandmarksSO buildingLandmarksSO = ScriptableObjects.instance.buildingsLandmarks[3];
                // Unlike the business center and stadium, the airport is only checked once
                // data.currentLevel reaches the config's unlockAt. Below that, its button mark
                // stays false.
                if(data.currentLevel >= buildingLandmarksSO.unlockAt)
                {
                    int j = (int)(data.buildingsLandmarks[i].level);
                    if(j < buildingLandmarksSO.needs.Length)
                    {
                        int l = buildingLandmarksSO.needs[(int)(data.buildingsLandmarks[i].level)].needs.Count;
                        for (int k = 0; k < l; k++)
                        {
                            // Requirements are copied into the fresh Needs object, so this check
                            // changes nothing in data.
                            needs.AddNeed(buildingLandmarksSO.needs[j].needs[k].name, buildingLandmarksSO.needs[j].needs[k].count, buildingLandmarksSO.needs[j].stars, 0);
                        }
                    }
                    else
                    {
                        needs = data.buildingsLandmarks[i].needs;
                    }

                    if(checkMark == false)
                    {
                        checkMark = GameCtrl.instance.HaveEnoughGoods(needs);
                    }

                    // HaveEnoughGoods is called again here rather than reusing checkMark, because
                    // checkMark may already be true from another landmark.
                    canBeCollected = GameCtrl.instance.HaveEnoughGoods(needs);
                }
            }
            else if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.BusinessCenter)
            {
                // Business center: the same cost lookup as the airport, but from config slot 4 and
                // with no unlockAt check. Its lock is handled in UpdateToggleLocksInLandmarks.
                Needs needs = new Needs();
                BuildingLandmarksSO buildingLandmarksSO = ScriptableObjects.instance.buildingsLandmarks[4];
                int j = (int)(data.buildingsLandmarks[i].level);
                if(j < buildingLandmarksSO.needs.Length)
                {
                    int l = buildingLandmarksSO.needs[(int)(data.buildingsLandmarks[i].level)].needs.Count;
                    for (int k = 0; k < l; k++)
                    {
                        needs.AddNeed(buildingLandmarksSO.needs[j].needs[k].name, buildingLandmarksSO.needs[j].needs[k].count, buildingLandmarksSO.needs[j].stars, 0);
                    }
                }
                else
                {
                    needs = data.buildingsLandmarks[i].needs;
                }

                if(checkMark == false)
                {
                    checkMark = GameCtrl.instance.HaveEnoughGoods(needs);
                }

                canBeCollected = GameCtrl.instance.HaveEnoughGoods(needs);
            }
            else if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.Stadium)
            {
                // Stadium: the same lookup from config slot 5, also without an unlockAt check.
                Needs needs = new Needs();
                BuildingLandmarksSO buildingLandmarksSO = ScriptableObjects.instance.buildingsLandmarks[5];
                int j = (int)(data.buildingsLandmarks[i].level);
                if(j < buildingLandmarksSO.needs.Length)
                {
                    int l = buildingLandmarksSO.needs[(int)(data.buildingsLandmarks[i].level)].needs.Count;
                    for (int k = 0; k < l; k++)
                    {
                        needs.AddNeed(buildingLandmarksSO.needs[j].needs[k].name, buildingLandmarksSO.needs[j].needs[k].count, buildingLandmarksSO.needs[j].stars, 0);
                    }
                }
                else
                {
                    needs = data.buildingsLandmarks[i].needs;
                }

                if(checkMark == false)
                {
                    checkMark = GameCtrl.instance.HaveEnoughGoods(needs);
                }

                canBeCollected = GameCtrl.instance.HaveEnoughGoods(needs);
            }

            // Sets or clears the landmark's own button mark; canBeCollected was reset at the top
            // of this loop.
            GameCtrl.instance.landmarksButtonsCtrl.UpdateCheckMark(i, canBeCollected);
        }
        GameCtrl.instance.leftBarCtrl.UpdateCheckMark(4, checkMark);

        // Mini games and sale slots only have their timers advanced; they feed no checkmark.
        for (int i = 0; i < data.miniGames.Length; i++)
        {
            SetMiniGamesCurrentTime(i);
            UpdateMiniGamesTime(i);
        }

        for (int i = 0; i < data.saleSlots.Length; i++)
        {
            SetSaleSlotsCurrentTime(i);
            UpdateSaleSlotsTime(i);
        }

        checkMark = false;

        int index = -1;
        // Five quest lines are checked. data.quests[i].index selects the active entry in line i,
        // and an index of -1 or past the end of the configured list is skipped. The first line
        // whose entry is met sets the mark and ends the search.
        for(int i = 0; i < 5; i++)
        {
            index = data.quests[i].index;
            if(index < GameCtrl.instance.questsCtrl.quests[i].quests.Count && index > -1)
            {
                if(CanShowCheckmark(GameCtrl.instance.questsCtrl.quests[i].quests[index], i) == true)
                {
                    checkMark = true;
                    break;
                }
            }
        }
        GameCtrl.instance.leftBarCtrl.UpdateCheckMark(5, checkMark);

        // The video reward timer is advanced last, after all checkmarks are set.
        SetVideoRewardCurrentTime();
        UpdateVideoRewardTime();
	}

    /// <summary>
    /// Returns whether the quest's progress value has reached questSO.amount. current starts at -1,
    /// so a quest type or target not handled below is never met unless amount is -1 or lower. This
    /// is not a pure query: an Initiative quest writes to data.quests[id] the first time it is
    /// checked.
    /// </summary>
    public bool CanShowCheckmark(QuestSO questSO, int id)
    {
        int amount = questSO.amount;
        float real = 0f;
        int current = -1;
        // Build quests measure the building's level through GameCtrl.instance.GetRealLevel, from
        // the stored level, time left and revealed flag. The float result is truncated, so 3.7
        // counts as 3.
        if(questSO.type == Settings.QuestType.Build)
        {
            if(questSO.buildingType == Settings.BuildingTypes.Production)
            {
                BuildingsProduction b = data.GetBuildingProductionDataByName(questSO.buildingProduction.ToString());
                real = GameCtrl.instance.GetRealLevel(b.level, b.timeLeft, b.revealed);
            }
            else if(questSO.buildingType == Settings.BuildingTypes.Residency)
            {
                BuildingsResidency b = data.GetBuildingResidencyDataByName(questSO.buildingResidency.ToString());
                real = GameCtrl.instance.GetRealLevel(b.level, b.timeLeft, b.revealed);
            }
            else if(questSO.buildingType == Settings.BuildingTypes.Industry)
            {
                BuildingsIndustry b = data.GetBuildingIndustryDataByName(questSO.buildingIndustry.ToString());
                real = GameCtrl.instance.GetRealLevel(b.level, b.timeLeft, b.revealed);
            }
            else if(questSO.buildingType == Settings.BuildingTypes.Services)
            {
                BuildingsServices b = data.GetBuildingServicesDataByName(questSO.buildingServices.ToString());
                real = GameCtrl.instance.GetRealLevel(b.level, b.timeLeft, b.revealed);
            }
            else if(questSO.buildingType == Settings.BuildingTypes.Landmarks)
            {
                BuildingsLandmarks b = data.GetBuildingLandmarksDataByName(questSO.buildingLandmarks.ToString());
                real = GameCtrl.instance.GetRealLevel(b.level, b.timeLeft, b.revealed);
                // The airport quest is pass or fail. A real level of 7 or more counts as 1 against
                // a forced amount of 1, and anything lower counts as 0, whatever amount the config
                // holds.
                if(questSO.buildingLandmarks == Settings.BuildingLandmarks.Airport)
                {
                    if(real < 7)
                    {
                        real = 0;
                    }
                    else
                    {
                        real = 1;
                    }
                    amount = 1;
                }
            }

            current = (int)real;
        }
        else if(questSO.type == Settings.QuestType.Deliver)
        {
        // Deliver and Have both read the current stock rather than a delivered total. A good takes
        // precedence over passports when both are set.
        if(questSO.good != Settings.Goods.None)
        {
            current = data.GetGoodCount(data.GetGoodByName(questSO.good.ToString()).id);
        }
        else if(questSO.passport != Settings.Passports.None)
        {
            current = data.passports;
        }
    }
        else if(questSO.type == Settings.QuestType.Have)
        {
            if(questSO.good != Settings.Goods.None)
            {
                current = data.GetGoodCount(data.GetGoodByName(questSO.good.ToString()).id);
            }
            else if(questSO.passport != Settings.Passports.None)
            {
                current = data.passports;
            }
        }
        else if(questSO.type == Settings.QuestType.Initiative)
        {
            // The first check of an Initiative quest turns on counting for its building type and
            // resets that counter to 0, so progress starts from 0 at that check. Later checks only
            // read the counter.
            if(questSO.buildingType == Settings.BuildingTypes.Residency)
            {
                if(data.quests[id].countResidencyInitiatives == false)
                {
                    data.quests[id].countResidencyInitiatives = true;
                    data.quests[id].indexResidencyInitiatives = 0;
                }
                current = data.quests[id].indexResidencyInitiatives;
            }
            else if(questSO.buildingType == Settings.BuildingTypes.Industry)
            {
                if(data.quests[id].countIndustryInitiatives == false)
                {
                    data.quests[id].countIndustryInitiatives = true;
                    data.quests[id].indexIndustryInitiatives = 0;
                }
                current = data.quests[id].indexIndustryInitiatives;
            }
            else if(questSO.buildingType == Settings.BuildingTypes.Services)
            {
                if(data.quests[id].countServicesInitiatives == false)
                {
                    data.quests[id].countServicesInitiatives = true;
                    data.quests[id].indexServicesInitiatives = 0;
                }
                current = data.quests[id].indexServicesInitiatives;
            }
        }
        else if(questSO.type == Settings.QuestType.Population)
        {
            // Population compares the total population directly against amount.
            current = data.population;
        }
        
        if(current >= amount)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Applies lock, reveal and level rules to every building category before the timers run in the
    /// same tick.
    /// </summary>
    void UpdateToggleTimers()
    {
        for (int i = 0; i < data.buildingsProduction.Length; i++)
        {
            UpdateToggleTimersInBuilding(i);
        }

        for (int i = 0; i < data.buildingsIndustry.Length; i++)
        {
            UpdateToggleLocksInIndustry(i);
        }

        for (int i = 0; i < data.buildingsResidency.Length; i++)
        {
            UpdateToggleLocksInResidency(i);
        }

        for (int i = 0; i < data.buildingsServices.Length; i++)
        {
            UpdateToggleLocksInServices(i);
        }

        for (int i = 0; i < data.buildingsLandmarks.Length; i++)
        {
            UpdateToggleLocksInLandmarks(i);
        }
    }

    /// <summary>
    /// Production buildings form a chain: each one needs the previous building unlocked, at a
    /// non-zero level and revealed. Example: if building 1 is unlocked at level 1 but not revealed,
    /// building 2 is locked and reset to level 0 but keeps its revealed flag. Once building 1 is
    /// also revealed, building 2 is unlocked.
    /// </summary>
    void UpdateToggleTimersInBuilding(int i)
    {
        // Guarantees on every tick that slot 0 exists and is unlocked; an empty list gets a new
        // unlocked slot.
        if(data.buildingsProduction[i].bottomSlots.Count == 0)
        {
            BottomSlotsStatus bottomSlotsStatus = new BottomSlotsStatus();
            bottomSlotsStatus.locked = false;
            data.buildingsProduction[i].bottomSlots.Add(bottomSlotsStatus);
        }
        else
        {
            data.buildingsProduction[i].bottomSlots[0].locked = false;
        }
        // Building 0 heads the chain and is unlocked on every tick.
        if(i == 0)
        {
            if(data.buildingsProduction[i].locked)
            {
                data.buildingsProduction[i].locked = false;
            }
        }
        else if(i > 0)
        {
            // Locking cascades down the whole chain within one pass, because index i-1 was already
            // processed earlier in this ascending loop.
            if(data.buildingsProduction[i - 1].locked)
            {
                data.buildingsProduction[i].locked = true;
                data.buildingsProduction[i].revealed = false;
                data.buildingsProduction[i].level = 0f;
            }
            else if(data.buildingsProduction[i - 1].level == 0f)
            {
                data.buildingsProduction[i].locked = true;
                data.buildingsProduction[i].revealed = false;
                data.buildingsProduction[i].level = 0f;
            }
            else if(data.buildingsProduction[i - 1].revealed == false)
            {
                data.buildingsProduction[i].locked = true;
                data.buildingsProduction[i].level = 0f;
            }
            else
            {
                data.buildingsProduction[i].locked = false;
            }
        }

        // Production levels are capped at 1.
        if(data.buildingsProduction[i].level > 1f)
        {
            data.buildingsProduction[i].level = 1f;
        }
    }
    
    /// <summary>
    /// Caps industry levels at 20, then locks or unlocks the building from the real level of the
    /// building its config links to. Changes happen only on a transition, so a building that is
    /// already locked is not reset again.
    /// </summary>
    void UpdateToggleLocksInIndustry(int i)
    {
        if(data.buildingsIndustry[i].level > 20f)
        {
            data.buildingsIndustry[i].level = 20f;
        }

        BuildingIndustrySO buildingIndustrySO = data.GetIndustryBuildingSOByName(data.buildingsIndustry[i].name.ToString());

        float real = 0f;

        if(buildingIndustrySO.linkBuilding == Settings.BuildingTypes.Production)
        {
            real = GameCtrl.instance.GetRealLevel(data.buildingsProduction[buildingIndustrySO.linkId].level, data.buildingsProduction[buildingIndustrySO.linkId].timeLeft, data.buildingsProduction[buildingIndustrySO.linkId].revealed);

            // A linked production building at real level 0 locks this building and resets it to
            // unrevealed at level 0. Any higher real level unlocks it.
            if(real == 0)
            {
                if(data.buildingsIndustry[i].locked == false)
                {
                    data.buildingsIndustry[i].locked = true;
                    data.buildingsIndustry[i].revealed = false;
                    data.buildingsIndustry[i].level = 0f;
                }
            }
            else
            {
                if(data.buildingsIndustry[i].locked == true)
                {
                    data.buildingsIndustry[i].locked = false;
                }
            }
        }
        else if(buildingIndustrySO.linkBuilding == Settings.BuildingTypes.Landmarks)
        {
            real = GameCtrl.instance.GetRealLevel(data.buildingsLandmarks[buildingIndustrySO.linkId].level, data.buildingsLandmarks[buildingIndustrySO.linkId].timeLeft, data.buildingsLandmarks[buildingIndustrySO.linkId].revealed);

            // Only the landmark at linkId 2 is handled, and it must reach real level 7. A link to
            // any other landmark id, or to another building type, leaves the lock untouched.
            if(buildingIndustrySO.linkId == 2)
            {
                if(real < 7)
                {
                    if(data.buildingsIndustry[i].locked == false)
                    {
                        data.buildingsIndustry[i].locked = true;
                        data.buildingsIndustry[i].revealed = false;
                        data.buildingsIndustry[i].level = 0f;
                    }
                }
                else
                {
                    if(data.buildingsIndustry[i].locked == true)
                    {
                        data.buildingsIndustry[i].locked = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same rules as industry, with one exception for production-linked entries at the start of the
    /// array.
    /// </summary>
    void UpdateToggleLocksInResidency(int i)
    {
        if(data.buildingsResidency[i].level > 20f)
        {
            data.buildingsResidency[i].level = 20f;
        }

        BuildingResidencySO buildingResidencySO = data.GetResidencyBuildingSOByName(data.buildingsResidency[i].name.ToString());

        float real = 0f;
        if(buildingResidencySO.linkBuilding == Settings.BuildingTypes.Production)
        {
            // Residency entries 0, 1 and 2 are never locked by their link. If one is found locked,
            // it is unlocked and its level reset to 0.
            if(i == 0 ||
            i == 1 || 
            i == 2)
            {
                if(data.buildingsResidency[i].locked == true)
                {
                    data.buildingsResidency[i].locked = false;
                    data.buildingsResidency[i].level = 0f;
                }
            }
            else
            {
                real = GameCtrl.instance.GetRealLevel(data.buildingsProduction[buildingResidencySO.linkId].level, data.buildingsProduction[buildingResidencySO.linkId].timeLeft, data.buildingsProduction[buildingResidencySO.linkId].revealed);

                if(real == 0)
                {
                    if(data.buildingsResidency[i].locked == false)
                    {
                        data.buildingsResidency[i].locked = true;
                        data.buildingsResidency[i].revealed = false;
                        data.buildingsResidency[i].level = 0f;
                    }
                }
                else
                {
                    if(data.buildingsResidency[i].locked == true)
                    {
                        data.buildingsResidency[i].locked = false;
                    }
                }
            }
        }
        else if(buildingResidencySO.linkBuilding == Settings.BuildingTypes.Landmarks)
        {
            real = GameCtrl.instance.GetRealLevel(data.buildingsLandmarks[buildingResidencySO.linkId].level, data.buildingsLandmarks[buildingResidencySO.linkId].timeLeft, data.buildingsLandmarks[buildingResidencySO.linkId].revealed);

            if(buildingResidencySO.linkId == 2)
            {
                if(real < 7)
                {
                    if(data.buildingsResidency[i].locked == false)
                    {
                        data.buildingsResidency[i].locked = true;
                        data.buildingsResidency[i].revealed = false;
                        data.buildingsResidency[i].level = 0f;
                    }
                }
                else
                {
                    if(data.buildingsResidency[i].locked == true)
                    {
                        data.buildingsResidency[i].locked = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Services only have their level capped at 20; their lock state is not changed here.
    /// </summary>
    void UpdateToggleLocksInServices(int i)
    {
        if(data.buildingsServices[i].level > 20f)
        {
            data.buildingsServices[i].level = 20f;
        }
    }

    /// <summary>
    /// Landmark locks depend on the star-based experience level, not on data.currentLevel. Level
    /// caps: 1 for City Hall, Museum and Amusement Park, 7 for the Airport, 5 for the Business
    /// Center and 6 for the Stadium.
    /// </summary>
    void UpdateToggleLocksInLandmarks(int i)
    {
        int expLevel = data.GetLevelByStars().level;

        BuildingLandmarksSO buildingLandmarksSO = data.GetLandmarksBuildingSOByName(data.buildingsLandmarks[i].name.ToString());

        // The first three landmarks are locked or unlocked only from the config's unlockAt.
        // Locking clears revealed but keeps the stored level.
        if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.CityHall)
        {
            if(data.buildingsLandmarks[i].level > 1f)
            {
                data.buildingsLandmarks[i].level = 1f;
            }

            if(buildingLandmarksSO.unlockAt > expLevel)
            {
                if(data.buildingsLandmarks[i].locked == false)
                {
                    data.buildingsLandmarks[i].locked = true;
                    data.buildingsLandmarks[i].revealed = false;
                }
            }
            else
            {
                if(data.buildingsLandmarks[i].locked == true)
                {
                    data.buildingsLandmarks[i].locked = false;
                }
            }
        }

        if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.MuseumOfGreatAchievements)
        {
            if(data.buildingsLandmarks[i].level > 1f)
            {
                data.buildingsLandmarks[i].level = 1f;
            }

            if(buildingLandmarksSO.unlockAt > expLevel)
            {
                if(data.buildingsLandmarks[i].locked == false)
                {
                    data.buildingsLandmarks[i].locked = true;
                    data.buildingsLandmarks[i].revealed = false;
                }
            }
            else
            {
                if(data.buildingsLandmarks[i].locked == true)
                {
                    data.buildingsLandmarks[i].locked = false;
                }
            }
        }

        if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.AmusementPark)
        {
            if(data.buildingsLandmarks[i].level > 1f)
            {
                data.buildingsLandmarks[i].level = 1f;
            }

            if(buildingLandmarksSO.unlockAt > expLevel)
            {
                if(data.buildingsLandmarks[i].locked == false)
                {
                    data.buildingsLandmarks[i].locked = true;
                    data.buildingsLandmarks[i].revealed = false;
                }
            }
            else
            {
                if(data.buildingsLandmarks[i].locked == true)
                {
                    data.buildingsLandmarks[i].locked = false;
                }
            }
        }

        // The default of 2 is the airport's position in buildingsLandmarks (enum order). It is
        // replaced by i only when the current entry is the airport.
        int airportId = 2;
        // Same unlockAt rule. The airport's own state is what gates the business center and the
        // stadium.
        if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.Airport)
        {
            airportId = i;
            if(data.buildingsLandmarks[i].level > 7f)
            {
                data.buildingsLandmarks[i].level = 7f;
            }

            if(buildingLandmarksSO.unlockAt > expLevel)
            {
                if(data.buildingsLandmarks[i].locked == false)
                {
                    data.buildingsLandmarks[i].locked = true;
                    data.buildingsLandmarks[i].revealed = false;
                }
            }
            else
            {
                if(data.buildingsLandmarks[i].locked == true)
                {
                    data.buildingsLandmarks[i].locked = false;
                }
            }
        }

        // The business center needs the airport unlocked, at a stored level of at least 7 and
        // revealed. The stored level is compared directly, not GetRealLevel. On every tick the
        // condition fails, it is locked, unrevealed and reset to level 0, not only on a
        // transition.
        if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.BusinessCenter)
        {
            if(data.buildingsLandmarks[i].level > 5f)
            {
                data.buildingsLandmarks[i].level = 5f;
            }

            if(data.buildingsLandmarks[airportId].locked == true || data.buildingsLandmarks[airportId].level < 7f)
            {
                data.buildingsLandmarks[i].locked = true;
                data.buildingsLandmarks[i].revealed = false;
                data.buildingsLandmarks[i].level = 0f;
            }
            else
            {
                if(data.buildingsLandmarks[airportId].revealed == false)
                {
                    data.buildingsLandmarks[i].locked = true;
                    data.buildingsLandmarks[i].revealed = false;
                    data.buildingsLandmarks[i].level = 0f;
                }
                else
                {
                    if(data.buildingsLandmarks[i].locked == true)
                    {
                        data.buildingsLandmarks[i].locked = false;
                    }
                }
            }
        }

        // The stadium uses the same airport gate and the same reset as the business center.
        if(data.buildingsLandmarks[i].name == Settings.BuildingLandmarks.Stadium)
        {
            if(data.buildingsLandmarks[i].level > 6f)
            {
                data.buildingsLandmarks[i].level = 6f;
            }

            if(data.buildingsLandmarks[airportId].locked == true || data.buildingsLandmarks[airportId].level < 7f)
            {
                data.buildingsLandmarks[i].locked = true;
                data.buildingsLandmarks[i].revealed = false;
                data.buildingsLandmarks[i].level = 0f;
            }
            else
            {
                if(data.buildingsLandmarks[airportId].revealed == false)
                {
                    data.buildingsLandmarks[i].locked = true;
                    data.buildingsLandmarks[i].revealed = false;
                    data.buildingsLandmarks[i].level = 0f;
                }
                else
                {
                    if(data.buildingsLandmarks[i].locked == true)
                    {
                        data.buildingsLandmarks[i].locked = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The wrappers below reach one timer by index and pass data.timeElapsed as the clock, so every
    /// countdown runs on the game clock rather than wall time.
    /// </summary>
    void SetProductionTimeStarted(int i)
    {
        data.buildingsProduction[i].SetTimeStarted(data.timeElapsed);
    }

    void SetProductionCurrentTime(int i)
    {
        data.buildingsProduction[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateProductionTime(int i)
    {
        data.buildingsProduction[i].UpdateTime();
    }

    /// <summary>
    /// Starts a countdown: the duration is stored first, then the start is stamped with the current
    /// elapsed value. Every SetTimeFor... method below follows the same two steps.
    /// </summary>
    public void SetTimeForNewProductionBuilding(int i, int time)
    {
        data.buildingsProduction[i].SetBuildingTime(time);
        data.buildingsProduction[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetProductionTimeLeft(int i)
    {
        return data.buildingsProduction[i].GetTimeLeft();
    }

    /// <summary>
    /// Forwards the time to SetBonusTime on the building's timer; this class applies no clamp or
    /// check to it.
    /// </summary>
    public void AddProductionBonusTime(int i, int time)
    {
        data.buildingsProduction[i].SetBonusTime(time);
    }

    public void SetBuildingRevealedProduction(int i, bool value)
    {
        data.buildingsProduction[i].SetRevealed(value);
    }

    public bool GetBuildingRevealedProduction(int i)
    {
        return data.buildingsProduction[i].GetRevealed();
    }

    void SetIndustryTimeStarted(int i)
    {
        data.buildingsIndustry[i].SetTimeStarted(data.timeElapsed);
    }

    void SetIndustryCurrentTime(int i)
    {
        data.buildingsIndustry[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateIndustryTime(int i)
    {
        data.buildingsIndustry[i].UpdateTime();
    }

    public void SetTimeForNewIndustryBuilding(int i, int time)
    {
        data.buildingsIndustry[i].SetBuildingTime(time);
        data.buildingsIndustry[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetIndustryTimeLeft(int i)
    {
        return data.buildingsIndustry[i].GetTimeLeft();
    }

    public void AddIndustryBonusTime(int i, int time)
    {
        data.buildingsIndustry[i].SetBonusTime(time);
    }

    public void SetBuildingRevealedIndustry(int i, bool value)
    {
        data.buildingsIndustry[i].SetRevealed(value);
    }

    public bool GetBuildingRevealedIndustry(int i)
    {
        return data.buildingsIndustry[i].GetRevealed();
    }

    /// <summary>
    /// Needs timers live on the building's needs object and run apart from its construction timer,
    /// with the same start, current-time and update steps.
    /// </summary>
    void SetIndustryNeedsTimeStarted(int i)
    {
        data.buildingsIndustry[i].needs.SetTimeStarted(data.timeElapsed);
    }

    void SetIndustryNeedsCurrentTime(int i)
    {
        data.buildingsIndustry[i].needs.SetCurrentTime(data.timeElapsed);
    }

    public void UpdateIndustryNeedsTime(int i)
    {
        data.buildingsIndustry[i].needs.UpdateTime();
    }

    public void SetTimeForNewIndustryNeedsBuilding(int i, int time)
    {
        data.buildingsIndustry[i].needs.SetBuildingTime(time);
        data.buildingsIndustry[i].needs.SetTimeStarted(data.timeElapsed);
    }

    public int GetIndustryNeedsTimeLeft(int i)
    {
        return data.buildingsIndustry[i].needs.GetTimeLeft();
    }

    public void AddIndustryNeedsBonusTime(int i, int time)
    {
        data.buildingsIndustry[i].needs.SetBonusTime(time);
    }

    void SetResidencyTimeStarted(int i)
    {
        data.buildingsResidency[i].SetTimeStarted(data.timeElapsed);
    }

    void SetResidencyCurrentTime(int i)
    {
        data.buildingsResidency[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateResidencyTime(int i)
    {
        data.buildingsResidency[i].UpdateTime();
    }

    public void SetTimeForNewResidencyBuilding(int i, int time)
    {
        data.buildingsResidency[i].SetBuildingTime(time);
        data.buildingsResidency[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetResidencyTimeLeft(int i)
    {
        return data.buildingsResidency[i].GetTimeLeft();
    }

    public void AddResidencyBonusTime(int i, int time)
    {
        data.buildingsResidency[i].SetBonusTime(time);
    }

    public void SetBuildingRevealedResidency(int i, bool value)
    {
        data.buildingsResidency[i].SetRevealed(value);
    }

    public bool GetBuildingRevealedResidency(int i)
    {
        return data.buildingsResidency[i].GetRevealed();
    }

    /// <summary>
    /// Residency needs timers follow the same pattern as the industry ones above.
    /// </summary>
    void SetResidencyNeedsTimeStarted(int i)
    {
        data.buildingsResidency[i].needs.SetTimeStarted(data.timeElapsed);
    }

    void SetResidencyNeedsCurrentTime(int i)
    {
        data.buildingsResidency[i].needs.SetCurrentTime(data.timeElapsed);
    }

    public void UpdateResidencyNeedsTime(int i)
    {
        data.buildingsResidency[i].needs.UpdateTime();
    }

    public void SetTimeForNewResidencyNeedsBuilding(int i, int time)
    {
        data.buildingsResidency[i].needs.SetBuildingTime(time);
        data.buildingsResidency[i].needs.SetTimeStarted(data.timeElapsed);
    }

    public int GetResidencyNeedsTimeLeft(int i)
    {
        return data.buildingsResidency[i].needs.GetTimeLeft();
    }

    public void AddResidencyNeedsBonusTime(int i, int time)
    {
        data.buildingsResidency[i].needs.SetBonusTime(time);
    }

    void SetServicesTimeStarted(int i)
    {
        data.buildingsServices[i].SetTimeStarted(data.timeElapsed);
    }

    void SetServicesCurrentTime(int i)
    {
        data.buildingsServices[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateServicesTime(int i)
    {
        data.buildingsServices[i].UpdateTime();
    }

    public void SetTimeForNewServicesBuilding(int i, int time)
    {
        data.buildingsServices[i].SetBuildingTime(time);
        data.buildingsServices[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetServicesTimeLeft(int i)
    {
        return data.buildingsServices[i].GetTimeLeft();
    }

    public void AddServicesBonusTime(int i, int time)
    {
        data.buildingsServices[i].SetBonusTime(time);
    }

    public void SetBuildingRevealedServices(int i, bool value)
    {
        data.buildingsServices[i].SetRevealed(value);
    }

    public bool GetBuildingRevealedServices(int i)
    {
        return data.buildingsServices[i].GetRevealed();
    }

    /// <summary>
    /// Services needs timers follow the same pattern again.
    /// </summary>
    void SetServicesNeedsTimeStarted(int i)
    {
        data.buildingsServices[i].needs.SetTimeStarted(data.timeElapsed);
    }

    void SetServicesNeedsCurrentTime(int i)
    {
        data.buildingsServices[i].needs.SetCurrentTime(data.timeElapsed);
    }

    public void UpdateServicesNeedsTime(int i)
    {
        data.buildingsServices[i].needs.UpdateTime();
    }

    public void SetTimeForNewServicesNeedsBuilding(int i, int time)
    {
        data.buildingsServices[i].needs.SetBuildingTime(time);
        data.buildingsServices[i].needs.SetTimeStarted(data.timeElapsed);
    }

    public int GetServicesNeedsTimeLeft(int i)
    {
        return data.buildingsServices[i].needs.GetTimeLeft();
    }

    public void AddServicesNeedsBonusTime(int i, int time)
    {
        data.buildingsServices[i].needs.SetBonusTime(time);
    }

    void SetLandmarksTimeStarted(int i)
    {
        data.buildingsLandmarks[i].SetTimeStarted(data.timeElapsed);
    }

    void SetLandmarksCurrentTime(int i)
    {
        data.buildingsLandmarks[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateLandmarksTime(int i)
    {
        data.buildingsLandmarks[i].UpdateTime();
    }

    public void SetTimeForNewLandmarksBuilding(int i, int time)
    {
        data.buildingsLandmarks[i].SetBuildingTime(time);
        data.buildingsLandmarks[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetLandmarksTimeLeft(int i)
    {
        return data.buildingsLandmarks[i].GetTimeLeft();
    }

    public void AddLandmarksBonusTime(int i, int time)
    {
        data.buildingsLandmarks[i].SetBonusTime(time);
    }

    public void SetBuildingRevealedLandmarks(int i, bool value)
    {
        data.buildingsLandmarks[i].SetRevealed(value);
    }

    public bool GetBuildingRevealedLandmarks(int i)
    {
        return data.buildingsLandmarks[i].GetRevealed();
    }

    /// <summary>
    /// Mini game timers get no lock or checkmark logic, only start, advance, query and bonus.
    /// </summary>
    void SetMiniGamesTimeStarted(int i)
    {
        data.miniGames[i].SetTimeStarted(data.timeElapsed);
    }

    void SetMiniGamesCurrentTime(int i)
    {
        data.miniGames[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateMiniGamesTime(int i)
    {
        data.miniGames[i].UpdateTime();
    }

    public void SetTimeForNewMiniGamesBuilding(int i, int time)
    {
        data.miniGames[i].SetBuildingTime(time);
        data.miniGames[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetMiniGamesTimeLeft(int i)
    {
        return data.miniGames[i].GetTimeLeft();
    }

    public void AddMiniGamesBonusTime(int i, int time)
    {
        data.miniGames[i].SetBonusTime(time);
    }

    void SetSaleSlotsTimeStarted(int i)
    {
        data.saleSlots[i].SetTimeStarted(data.timeElapsed);
    }

    void SetSaleSlotsCurrentTime(int i)
    {
        data.saleSlots[i].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateSaleSlotsTime(int i)
    {
        data.saleSlots[i].UpdateTime();
    }

    /// <summary>
    /// The sale slot count, money, lock and name setters only forward to the slot; they do not
    /// touch its timer.
    /// </summary>
    public void SetCountForNewSaleSlots(int i, int value)
    {
        data.saleSlots[i].SetCount(value);
    }

    public void SetMoneyForNewSaleSlots(int i, int value)
    {
        data.saleSlots[i].SetMoney(value);
    }

    public void SetTimeForNewSaleSlots(int i, int time)
    {
        data.saleSlots[i].SetBuildingTime(time);
        data.saleSlots[i].SetTimeStarted(data.timeElapsed);
    }

    public int GetSaleSlotsTimeLeft(int i)
    {
        return data.saleSlots[i].GetTimeLeft();
    }

    public void AddSaleSlotsBonusTime(int i, int time)
    {
        data.saleSlots[i].SetBonusTime(time);
    }

    public void SetSaleSlotsLock(int i, bool value)
    {
        data.saleSlots[i].SetLocked(value);
    }

    public bool GetSaleSlotsLock(int i)
    {
        return data.saleSlots[i].GetLocked();
    }

    public void ResetSaleSlots(int i)
    {
        data.saleSlots[i].ResetValues();
    }

    public void SetSaleSlotsName(int i, Settings.Goods name)
    {
        data.saleSlots[i].SetGoodName(name);
    }
    
    void SetGoodTimeStarted(int i, int j)
    {
        data.buildingsProduction[i].bottomSlots[j].SetTimeStarted(data.timeElapsed);
    }

    /// <summary>
    /// Unlike the building variants, the slot is also given the current time here, so it holds a
    /// current-time value before the next tick runs.
    /// </summary>
    public void SetTimeForNewGood(int i, int j, int time)
    {
        data.buildingsProduction[i].bottomSlots[j].SetGoodTime(time);
        data.buildingsProduction[i].bottomSlots[j].SetCurrentTime(data.timeElapsed);
        data.buildingsProduction[i].bottomSlots[j].SetTimeStarted(data.timeElapsed);
    }

    /// <summary>
    /// Refreshes one slot's countdown outside the per-second tick and redraws the slot area, the
    /// same steps as DoUpdateSlotOccupied.
    /// </summary>
    public void ForceUpdateTimeForGood(int i, int j)
    {
        SetGoodCurrentTime(i, j);
        UpdateGoodTime(i, j);
        GameCtrl.instance.slotsAreaCtrl.DoUpdate();
    }

    /// <summary>
    /// Only the duration changes; the existing start stamp is kept, and then the slot is refreshed
    /// at once.
    /// </summary>
    public void OverrideTimeForNewGood(int i, int j, int time)
    {
        data.buildingsProduction[i].bottomSlots[j].SetGoodTime(time);
        ForceUpdateTimeForGood(i, j);
    }

    void SetGoodCurrentTime(int i, int j)
    {
        data.buildingsProduction[i].bottomSlots[j].SetCurrentTime(data.timeElapsed);
    }

    public void UpdateGoodTime(int i, int j)
    {
        data.buildingsProduction[i].bottomSlots[j].UpdateTime();
    }

    public int GetGoodTimeLeft(int i, int j)
    {
        return data.buildingsProduction[i].bottomSlots[j].GetTimeLeft();
    }

    public void AddGoodBonusTime(int i, int j, int time)
    {
        data.buildingsProduction[i].bottomSlots[j].SetBonusTime(time);
    }

    public int GetBonusTime(int i, int j)
    {
        return data.buildingsProduction[i].bottomSlots[j].GetBonusTime();
    }

    public void ResetGood(int i, int j)
    {
        data.buildingsProduction[i].bottomSlots[j].Reset();
    }

    public void SetGoodName(int i, int j, Settings.Goods name)
    {
        data.buildingsProduction[i].bottomSlots[j].SetGoodName(name);
    }
    
    public void UnlockSlot(int i, int j)
    {
        data.buildingsProduction[i].bottomSlots[j].UnlockSlot();
    }

    public bool IsLocked(int i, int j)
    {
        return data.buildingsProduction[i].bottomSlots[j].IsLocked();
    }

    /// <summary>
    /// UpdateAllTimers uses this to set the production checkmarks.
    /// </summary>
    public bool CanBeCollected(int i, int j)
    {
        return data.buildingsProduction[i].bottomSlots[j].CanBeCollected();
    }

    /// <summary>
    /// Returns the cached value last computed in Start or Update, not a fresh clock reading.
    /// </summary>
    public int GetTimeElapsed()
    {
        return data.timeElapsed;
    }

    /// <summary>
    /// The video reward has a single timer, so these methods take no index.
    /// </summary>
    void SetVideoRewardTimeStarted()
    {
        data.videoReward.SetTimeStarted(data.timeElapsed);
    }

    void SetVideoRewardCurrentTime()
    {
        data.videoReward.SetCurrentTime(data.timeElapsed);
    }

    public void UpdateVideoRewardTime()
    {
        data.videoReward.UpdateTime();
    }

    public void SetTimeForNewVideoReward(int time)
    {
        data.videoReward.SetBuildingTime(time);
        data.videoReward.SetTimeStarted(data.timeElapsed);
    }

    public int GetVideoRewardTimeLeft()
    {
        return data.videoReward.GetTimeLeft();
    }

    public void AddVideoRewardBonusTime(int time)
    {
        data.videoReward.SetBonusTime(time);
    }
}
