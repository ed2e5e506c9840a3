/*
 * A serializable save-state object holding the player's currencies, timers, stored goods,
 * per-category building records, achievements and quests, plus lookups that join those records to
 * the static definitions in ScriptableObjects.instance by matching name strings. The Update*
 * mutators change a counter and then refresh the top icons and other singleton controllers, so
 * stored values and what is displayed move together. The level is never stored as such: it is
 * derived from stars through LevelCtrl, and currentLevel caches the last level seen so that
 * HasLevelChanged reports each change once and SetLockedOrUnlocked can then re-lock or unlock
 * production slots. Achievement progress is recounted into a private achievementElement tally from
 * building levels and accumulated counters, then copied into achievements by fixed index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OneLineSpline.Scripts.Utilities;

[Serializable]
public class DataCtrl {
    public bool forceDataLoadFromServer;

    /// <summary>
    /// Holds the two identifiers plus device model and OS; CreateGUID creates it when null and
    /// fills it, so it is populated after any of the three load callbacks.
    /// </summary>
    public DeviceInfo deviceInfo;
    public PlayerSettings playerSettings;
    public TutorialIndexes tutorialIndexes;

    [Space(10)]
    public int oldTimestamp = -1;
    public int timestamp;
    public int timeAtLastTaxCollect = -1;
    public int timeElapsed;
    public int gameTimer;
    /// <summary>
    /// Changed here only through UpdateTimeGlobalBonus, which also makes TimerCtrl refresh.
    /// </summary>
    public int timeGlobalBonus;
    [Space(10)]
    public int stars;

    /// <summary>
    /// Initial balances for a freshly constructed instance.
    /// </summary>
    public int crystals = 20;
    public int money = 10000;
    public int population;
    public int passports;
    [Space(10)]
    public int goodsCapacity = 50;
    public int lastGoodAwarderAt;
    public int lastLandmarkAwarderAt;
    [Space(10)]
    public Storage[] storage;
    [Space(10)]
    public BuildingsProduction[] buildingsProduction;
    public BuildingsIndustry[] buildingsIndustry;
    public BuildingsResidency[] buildingsResidency;
    public BuildingsServices[] buildingsServices;
    /// <summary>
    /// Positions 2, 3 and 4 are read directly by SetAirportBuilt, SetBusinessCenterBuilt and
    /// SetStadiumBuilt, so the order of this array is significant.
    /// </summary>
    public BuildingsLandmarks[] buildingsLandmarks;
    public MiniGames[] miniGames;
    /// <summary>
    /// UpdateAchievements writes positions 0 through 103, so this array needs at least 104 entries;
    /// entry i is paired with ScriptableObjects.instance.achievements[i] by InitAchievements.
    /// </summary>
    public Achievements[] achievements;
    /// <summary>
    /// SetQuestsAvailability reads positions 0–4; an index of -1 marks a quest as unavailable.
    /// </summary>
    public Quests[] quests;

    public VideoReward videoReward;
    public SaleSlots[] saleSlots;

    public int maxCapacity = 400;
    public string giveBonusFromServer = "";

    [Space(10)]
    public bool removed_ads;
    public int ads_b;
    public int ads_rv;
    public int ads_int;
    [Space(10)]
    public Settings.GDPRChoices gdprChoice;


    /* System */
    public void DataLoaded() {
        // Whatever the load outcome, the device identifiers are ensured and the model and OS
        // refreshed.
        CreateGUID();
    }

    /// <summary>
    /// The failed-load path still needs identifiers, so it does the same work as DataLoaded.
    /// </summary>
    public void DataNotLoaded() {
        CreateGUID();
    }

    public void DataSkipped() {
        CreateGUID();
    }

    /// <summary>
    /// Both identifiers are regenerated together if either is missing, which keeps guid2 prefixed
    /// by the current guid. A Guid in default format is 36 characters (8-4-4-4-12 hex groups);
    /// guid2 appends "-" and the first 8-hex group of a second Guid, giving 45 characters in total.
    /// </summary>
    public void CreateGUID() {
        if (deviceInfo == null)
            deviceInfo = new DeviceInfo();

        // Null and empty are both treated as missing; if only guid2 is absent, guid is replaced as
        // well, so an existing guid does not survive that case.
        if (deviceInfo.guid == "" || deviceInfo.guid == null || deviceInfo.guid2 == "" || deviceInfo.guid2 == null) {
            deviceInfo.guid = System.Guid.NewGuid().ToString();
            deviceInfo.guid2 = deviceInfo.guid + "-" + System.Guid.NewGuid().ToString().Split('-')[0];
        }

        // Model and OS are overwritten on every call, even when the identifiers are kept, so they
        // always describe the device the game is running on now.
        deviceInfo.deviceModel = SystemInfo.deviceModel;
        deviceInfo.os = SystemInfo.operatingSystem;
    }

    /// <summary>
    /// Levels returned by GetLevelByStars are compared against currentLevel, so after this reset
    /// the next UpdateStars runs SetLockedOrUnlocked, unless the star level is itself -1.
    /// </summary>
    public void Init() {
        currentLevel = -1;  // set -1 so HasLevelChanged gets a new level
    }

    /// <summary>
    /// Collects the definition of the good in every unlocked top slot of every built production
    /// record. Each slot goes name to id to definition, so a goodName with no matching definition
    /// yields -1 and then null, and that null is added to the list as is.
    /// </summary>
    public List<GoodSO> GetAllUnlockedGoods() {
        List<GoodSO> list = new List<GoodSO>();
        GoodSO _good = null;
        for (int i = 0; i < buildingsProduction.Length; i++) {
            for (int j = 0; j < buildingsProduction[i].topSlots.Count; j++) {
                // A level of 0 excludes every slot of that building, even slots that
                // SetLockedOrUnlocked has unlocked.
                if (!buildingsProduction[i].topSlots[j].locked && buildingsProduction[i].level != 0) {
                    _good = GetGoodSO(GetGoodIdByName(buildingsProduction[i].topSlots[j].goodName.ToString()));
                    list.Add(_good);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// This is the number of distinct goods entries, not the quantity held; GetGoodsTotal gives the
    /// quantity.
    /// </summary>
    public int GetAllGoodsCount() {
        return storage.Length;
    }

    /// <summary>
    /// Sums the counts of every storage entry; for example counts 3, 0 and 12 give 15.
    /// IsCapacityEnough compares this total against goodsCapacity.
    /// </summary>
    public int GetGoodsTotal() {
        int i = 0;
        for (int j = 0; j < storage.Length; j++) {
            i += storage[j].count;
        }
        return i;
    }

    public string GetGoodName(int i) {
        return storage[i].name.ToString();
    }

    /// <summary>
    /// Linear scan over the goods of every production definition. The break leaves only the inner
    /// loop, so the outer loop keeps going and, if two goods share an id, the later one wins; null
    /// is returned when no id matches.
    /// </summary>
    public GoodSO GetGoodSO(int id) {
        GoodSO _goodSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsProduction.Length; i++) {
            for (int j = 0; j < ScriptableObjects.instance.buildingsProduction[i].goods.Length; j++) {
                if (ScriptableObjects.instance.buildingsProduction[i].goods[j].id == id) {
                    _goodSo = ScriptableObjects.instance.buildingsProduction[i].goods[j];
                    break;
                }
            }
        }
        return _goodSo;
    }

    public int GetGoodCount(int i) {
        return storage[i].count;
    }

    /// <summary>
    /// Same scan as GetGoodSO but keyed on the good's name converted to a string; -1 is returned
    /// when nothing matches, and a later duplicate name overrides an earlier one across buildings.
    /// </summary>
    public int GetGoodIdByName(string name) {
        int _id = -1;

        for (int i = 0; i < ScriptableObjects.instance.buildingsProduction.Length; i++) {
            for (int j = 0; j < ScriptableObjects.instance.buildingsProduction[i].goods.Length; j++) {
                if (ScriptableObjects.instance.buildingsProduction[i].goods[j].name.ToString() == name) {
                    _id = ScriptableObjects.instance.buildingsProduction[i].goods[j].id;
                    break;
                }
            }
        }
        return _id;
    }

    /// <summary>
    /// Name-keyed counterpart of GetGoodSO that skips the id step; it returns null when no good has
    /// this name.
    /// </summary>
    public GoodSO GetGoodByName(string name) {
        GoodSO _goodSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsProduction.Length; i++) {
            for (int j = 0; j < ScriptableObjects.instance.buildingsProduction[i].goods.Length; j++) {
                if (ScriptableObjects.instance.buildingsProduction[i].goods[j].name.ToString() == name) {
                    _goodSo = ScriptableObjects.instance.buildingsProduction[i].goods[j];
                    break;
                }
            }
        }
        return _goodSo;
    }


    /* BUILDINGS */
    
    public int GetProductionBuildingIdByName(string name) {
        // Searches production definitions only, unlike GetBuildingIdByName, which spans all five
        // categories; -1 means no definition has this name.
        int _id = -1;

        for (int i = 0; i < ScriptableObjects.instance.buildingsProduction.Length; i++) {
            if (ScriptableObjects.instance.buildingsProduction[i].name.ToString() == name) {
                _id = ScriptableObjects.instance.buildingsProduction[i].id;
                break;
            }
        }

        return _id;
    }

    /// <summary>
    /// Searches this save's records rather than the definitions and returns the array element
    /// itself, so any change made through the result changes the saved state; null when absent.
    /// </summary>
    public BuildingsProduction GetBuildingProductionDataByName(string name) {
        BuildingsProduction _building = null;

        for (int i = 0; i < buildingsProduction.Length; i++) {
            if (buildingsProduction[i].name.ToString() == name) {
                _building = buildingsProduction[i];
                break;
            }
        }

        return _building;
    }

    /// <summary>
    /// Returns the static definition (boosts, goods) for the production building with this name, or
    /// null.
    /// </summary>
    public BuildingProductionSO GetProductionBuildingSOByName(string name) {
        BuildingProductionSO _buildingSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsProduction.Length; i++) {
            if (ScriptableObjects.instance.buildingsProduction[i].name.ToString() == name) {
                _buildingSo = ScriptableObjects.instance.buildingsProduction[i];
                break;
            }
        }

        return _buildingSo;
    }

    /// <summary>
    /// Walks the five definition arrays in lockstep with one index, checking production, industry,
    /// residency, services and landmarks in that order at each position, and returns the first id
    /// found. For example, a name at production[3] and industry[1] returns the industry id because
    /// position 1 is reached first.
    /// </summary>
    public int GetBuildingIdByName(string name) {
        int _id = -1;

        // The cap of 1000 bounds the walk, so an entry at position 1000 or later in any array is
        // never examined.
        for (int i = 0; i < 1000; i++) {
            // Records whether position i still exists in at least one of the arrays.
            bool foundOne = false;

            if (i < ScriptableObjects.instance.buildingsProduction.Length) {
                foundOne = true;
                if (ScriptableObjects.instance.buildingsProduction[i].name.ToString() == name) {
                    _id = ScriptableObjects.instance.buildingsProduction[i].id;
                    // This break exits the outer for loop, so the first match in the interleaved
                    // order is final.
                    break;
                }
            }

            if (i < ScriptableObjects.instance.buildingsIndustry.Length) {
                foundOne = true;
                if (ScriptableObjects.instance.buildingsIndustry[i].name.ToString() == name) {
                    _id = ScriptableObjects.instance.buildingsIndustry[i].id;
                    break;
                }
            }

            if (i < ScriptableObjects.instance.buildingsResidency.Length) {
                foundOne = true;
                if (ScriptableObjects.instance.buildingsResidency[i].name.ToString() == name) {
                    _id = ScriptableObjects.instance.buildingsResidency[i].id;
                    break;
                }
            }

            if (i < ScriptableObjects.instance.buildingsServices.Length) {
                foundOne = true;
                if (ScriptableObjects.instance.buildingsServices[i].name.ToString() == name) {
                    _id = ScriptableObjects.instance.buildingsServices[i].id;
                    break;
                }
            }

            if (i < ScriptableObjects.instance.buildingsLandmarks.Length) {
                foundOne = true;
                if (ScriptableObjects.instance.buildingsLandmarks[i].name.ToString() == name) {
                    _id = ScriptableObjects.instance.buildingsLandmarks[i].id;
                    break;
                }
            }

            // Once i has passed the end of every array there is nothing left to compare, so the
            // walk stops and returns -1.
            if (!foundOne)
                break;
        }

        return _id;
    }

    /// <summary>
    /// Industry-only id lookup by definition name; -1 when absent.
    /// </summary>
    public int GetIndustryBuildingIdByName(string name) {
        int _id = -1;

        for (int i = 0; i < ScriptableObjects.instance.buildingsIndustry.Length; i++) {
            if (ScriptableObjects.instance.buildingsIndustry[i].name.ToString() == name) {
                _id = ScriptableObjects.instance.buildingsIndustry[i].id;
                break;
            }
        }

        return _id;
    }

    /// <summary>
    /// Returns the live industry record with this name, so edits through it modify the save; null
    /// when absent.
    /// </summary>
    public BuildingsIndustry GetBuildingIndustryDataByName(string name) {
        BuildingsIndustry _building = null;

        for (int i = 0; i < buildingsIndustry.Length; i++) {
            if (buildingsIndustry[i].name.ToString() == name) {
                _building = buildingsIndustry[i];
                break;
            }
        }

        return _building;
    }

    /// <summary>
    /// Industry definition lookup; the achievement and tax methods below read linkBuilding and
    /// other fields from its result.
    /// </summary>
    public BuildingIndustrySO GetIndustryBuildingSOByName(string name) {
        BuildingIndustrySO _buildingSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsIndustry.Length; i++) {
            if (ScriptableObjects.instance.buildingsIndustry[i].name.ToString() == name) {
                _buildingSo = ScriptableObjects.instance.buildingsIndustry[i];
                break;
            }
        }

        return _buildingSo;
    }

    /// <summary>
    /// Levels are stored as float, and i is the position in buildingsIndustry, not a definition id.
    /// </summary>
    public float GetIndustryLevel(int i) {
        return buildingsIndustry[i].level;
    }

    /// <summary>
    /// Only the stored value changes; no controller, UI or achievement tally is notified here.
    /// </summary>
    public void SetIndustryLevel(int i, float _level) {
        buildingsIndustry[i].level = _level;
    }

    /// <summary>
    /// Residency-only id lookup by definition name; -1 when absent.
    /// </summary>
    public int GetResidencyBuildingIdByName(string name) {
        int _id = -1;

        for (int i = 0; i < ScriptableObjects.instance.buildingsResidency.Length; i++) {
            if (ScriptableObjects.instance.buildingsResidency[i].name.ToString() == name) {
                _id = ScriptableObjects.instance.buildingsResidency[i].id;
                break;
            }
        }

        return _id;
    }

    /// <summary>
    /// Returns the live residency record with this name, or null.
    /// </summary>
    public BuildingsResidency GetBuildingResidencyDataByName(string name) {
        BuildingsResidency _building = null;

        for (int i = 0; i < buildingsResidency.Length; i++) {
            if (buildingsResidency[i].name.ToString() == name) {
                _building = buildingsResidency[i];
                break;
            }
        }

        return _building;
    }

    /// <summary>
    /// Residency definition lookup; SetResidencyBuildingsBuilt reads linkBuilding from it for every
    /// record, so each record's name must have a definition.
    /// </summary>
    public BuildingResidencySO GetResidencyBuildingSOByName(string name) {
        BuildingResidencySO _buildingSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsResidency.Length; i++) {
            if (ScriptableObjects.instance.buildingsResidency[i].name.ToString() == name) {
                _buildingSo = ScriptableObjects.instance.buildingsResidency[i];
                break;
            }
        }

        return _buildingSo;
    }

    /// <summary>
    /// Positional read of the residency record's float level.
    /// </summary>
    public float GetResidencyLevel(int i) {
        return buildingsResidency[i].level;
    }

    /// <summary>
    /// Writes the level directly with no refresh of any kind.
    /// </summary>
    public void SetResidencyLevel(int i, float _level) {
        buildingsResidency[i].level = _level;
    }

    /// <summary>
    /// Services-only id lookup by definition name; -1 when absent.
    /// </summary>
    public int GetServicesBuildingIdByName(string name) {
        int _id = -1;

        for (int i = 0; i < ScriptableObjects.instance.buildingsServices.Length; i++) {
            if (ScriptableObjects.instance.buildingsServices[i].name.ToString() == name) {
                _id = ScriptableObjects.instance.buildingsServices[i].id;
                break;
            }
        }

        return _id;
    }

    /// <summary>
    /// Returns the live services record with this name, or null.
    /// </summary>
    public BuildingsServices GetBuildingServicesDataByName(string name) {
        BuildingsServices _building = null;

        for (int i = 0; i < buildingsServices.Length; i++) {
            if (buildingsServices[i].name.ToString() == name) {
                _building = buildingsServices[i];
                break;
            }
        }

        return _building;
    }

    /// <summary>
    /// Services definition lookup by name, or null.
    /// </summary>
    public BuildingServicesSO GetServicesBuildingSOByName(string name) {
        BuildingServicesSO _buildingSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsServices.Length; i++) {
            if (ScriptableObjects.instance.buildingsServices[i].name.ToString() == name) {
                _buildingSo = ScriptableObjects.instance.buildingsServices[i];
                break;
            }
        }

        return _buildingSo;
    }

    /// <summary>
    /// Positional read of the services record's float level.
    /// </summary>
    public float GetServicesLevel(int i) {
        return buildingsServices[i].level;
    }

    /// <summary>
    /// Writes the level directly with no refresh of any kind.
    /// </summary>
    public void SetServicesLevel(int i, float _level) {
        buildingsServices[i].level = _level;
    }

    /// <summary>
    /// Landmarks-only id lookup by definition name; -1 when absent.
    /// </summary>
    public int GetLandmarksBuildingIdByName(string name) {
        int _id = -1;

        for (int i = 0; i < ScriptableObjects.instance.buildingsLandmarks.Length; i++) {
            if (ScriptableObjects.instance.buildingsLandmarks[i].name.ToString() == name) {
                _id = ScriptableObjects.instance.buildingsLandmarks[i].id;
                break;
            }
        }

        return _id;
    }

    /// <summary>
    /// Returns the live landmark record with this name, or null.
    /// </summary>
    public BuildingsLandmarks GetBuildingLandmarksDataByName(string name) {
        BuildingsLandmarks _building = null;

        for (int i = 0; i < buildingsLandmarks.Length; i++) {
            if (buildingsLandmarks[i].name.ToString() == name) {
                _building = buildingsLandmarks[i];
                break;
            }
        }

        return _building;
    }

    /// <summary>
    /// Landmark definition lookup; the boost methods read populationBoost, taxBoost and
    /// productionTimers from its result.
    /// </summary>
    public BuildingLandmarksSO GetLandmarksBuildingSOByName(string name) {
        BuildingLandmarksSO _buildingSo = null;

        for (int i = 0; i < ScriptableObjects.instance.buildingsLandmarks.Length; i++) {
            if (ScriptableObjects.instance.buildingsLandmarks[i].name.ToString() == name) {
                _buildingSo = ScriptableObjects.instance.buildingsLandmarks[i];
                break;
            }
        }

        return _buildingSo;
    }

    /// <summary>
    /// Positional read of the landmark record's float level.
    /// </summary>
    public float GetLandmarksLevel(int i) {
        return buildingsLandmarks[i].level;
    }

    /// <summary>
    /// Writes the level directly with no refresh of any kind.
    /// </summary>
    public void SetLandmarksLevel(int i, float _level) {
        buildingsLandmarks[i].level = _level;
    }


    /* STARS / LEVEL */
    public LevelChosen GetLevelByStars() {
        // The level is recomputed from the current stars on every call; nothing is cached here.
        return LevelCtrl.instance.GetLevelByStars(stars);
    }

    public int GetTotalStarsForNextLevel() {
        // Asks LevelCtrl for the star total of the level after the current one; at level 3, for
        // example, it asks for level 4.
        return LevelCtrl.instance.GetTotalStarsForNextLevel(GetLevelByStars().level + 1);
    }

    public int GetTotalStarsForLevel(int i) {
        // Passes i straight through with no +1, so the argument is the target level itself,
        // whereas GetTotalStarsForNextLevel adds one to the current level.
        return LevelCtrl.instance.GetTotalStarsForNextLevel(i);
    }

    public void UpdateStarsToNextLevel() {
        // Adds exactly the gap to the next level's total; with 120 stars and a total of 150 it
        // calls UpdateStars(30), leaving stars at 150 and running the usual level-up path.
        UpdateStars(GetTotalStarsForNextLevel() - stars);
    }

    /// <summary>
    /// Stars are changed first, so CheckLevelUpgrade receives the previous total (stars - value)
    /// and the delta; with 40 stars and value 10 it receives (40, 10). The sound plays on every
    /// call, including zero or negative values.
    /// </summary>
    public void UpdateStars(int value) {
        stars += value;
        LevelCtrl.instance.CheckLevelUpgrade(stars - value, value);
        GameCtrl.instance.topIconsCtrl.Populate();
        MilestonesCtrl.instance.CheckMilestones();
        // HasLevelChanged also stores the new level into currentLevel, so the slot re-locking runs
        // once per level change rather than on every star gain.
        if (HasLevelChanged()) {
            SetLockedOrUnlocked();
        }

        SoundsCtrl.instance.PlayStarsCollectSound();
    }

    /// <summary>
    /// The new total, not the delta, is sent to the "population" leaderboard on every call,
    /// including reductions.
    /// </summary>
    public void UpdatePopulation(int value) {
        population += value;
        GameCtrl.instance.topIconsCtrl.Populate();
        PopulationMilestones.instance.CheckMilestones();

        GameServicesCtrl.instance.AddScoreToLeaderboard("population", population);
    }

    /// <summary>
    /// Only the capacity changes here; existing storage is not trimmed when the value is negative.
    /// </summary>
    public void UpdateGoodsCapacity(int value) {
        goodsCapacity += value;
        GameCtrl.instance.topIconsCtrl.Populate();
    }

    /// <summary>
    /// True when the current total plus value fits; with a total of 45 and a capacity of 50, value
    /// 5 gives 50 and passes, while value 6 gives 51 and fails. A negative value passes whenever
    /// the total is already within capacity.
    /// </summary>
    public bool IsCapacityEnough(int i, int value) {
        if ((GetGoodsTotal() + value) <= goodsCapacity)
            return true;
        return false;
    }

    /// <summary>
    /// No bound is applied here: capacity is tested only by IsCapacityEnough, and a removal larger
    /// than the count leaves the count below zero.
    /// </summary>
    public void UpdateStorage(int i, int value) {
        storage[i].count += value;
        GameCtrl.instance.topIconsCtrl.Populate();

        // Goods are what Builds need to Upgrade via Initiatives - check if we need to Disable Buttons
        GameCtrl.instance.industryBuildingsPanel.CheckInitiatives();
        // All three building panels re-check their initiatives after every storage change, because
        // available goods decide which upgrade buttons can be used.
        GameCtrl.instance.residencyBuildingsPanel.CheckInitiatives();
        GameCtrl.instance.servicesBuildingsPanel.CheckInitiatives();

        // The collect sound plays only on gains, so spending goods is silent.
        if (value > 0)
            SoundsCtrl.instance.PlayGoodCollectSound();
    }

    /// <summary>
    /// Crystals change unbounded in either direction; the sound plays only for positive values.
    /// </summary>
    public void UpdateCrystals(int value) {
        crystals += value;
        GameCtrl.instance.topIconsCtrl.Populate();

        if (value > 0)
            SoundsCtrl.instance.PlayGoodCollectSound();
    }

    /// <summary>
    /// Passports follow the same rule: unbounded change, with a sound only on gains.
    /// </summary>
    public void UpdatePassports(int value) {
        passports += value;
        GameCtrl.instance.topIconsCtrl.Populate();

        if (value > 0)
            SoundsCtrl.instance.PlayGoodCollectSound();
    }

    /// <summary>
    /// Money never triggers a sound, unlike the other currencies, and no achievement tally is
    /// touched here; spending is tallied separately by SetMoneySpent.
    /// </summary>
    public void UpdateMoney(int value) {
        money += value;
        GameCtrl.instance.topIconsCtrl.Populate();
    }

    /// <summary>
    /// Overwrites any pending reward type and value; videoReward must already exist.
    /// </summary>
    public void UpdateVideoReward(string type, int value) {
        videoReward.type = type;
        videoReward.value = value;
    }

    /// <summary>
    /// Last level seen: -1 after Init, then set by HasLevelChanged and SetLockedOrUnlocked;
    /// GetCurrentLevel returns it as is.
    /// </summary>
    public int currentLevel;
    /// <summary>
    /// Private tally filled by the Set* methods. Counters fed with += keep growing across calls,
    /// while the building counters are zeroed and recounted on each UpdateAchievements.
    /// </summary>
    AchievementElement achievementElement = new AchievementElement();

    /// <summary>
    /// Compares and stores in one step, so it returns true only once per new level; for example,
    /// with currentLevel 2 and stars now giving 3, it stores 3 and returns true, and an immediate
    /// second call returns false.
    /// </summary>
    public bool HasLevelChanged() {
        int _level = GetLevelByStars().level;

        if (currentLevel != _level) {
            currentLevel = _level;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Slot 0 of each production record follows the building's own locked flag; every other slot is
    /// unlocked when its good's unlockAt is at most the current level and locked otherwise. Slots
    /// that go from locked to unlocked are gathered for the level-up panel, the goods area is
    /// redrawn only when some flag changed, and the level leaderboard is updated on every call.
    /// </summary>
    public void SetLockedOrUnlocked() {
        // IMPORTANT - we don't remove 'locked' goods, but add #locked slots
        bool changeOccured = false;
        GoodSO _goodSo = null;

        // Refreshing currentLevel here lets this method run on its own, without HasLevelChanged
        // having been called first.
        currentLevel = GetLevelByStars().level;

        List<GoodSO> _goodsSO = new List<GoodSO>();

        for (int i = 0; i < buildingsProduction.Length; i++) {
            for (int j = 0; j < buildingsProduction[i].topSlots.Count; j++) {
                if (j == 0) {   // Always unlocked from start
                    // Slot 0 mirrors the building's locked flag in both directions.
                    if (buildingsProduction[i].locked) {
                        if (!buildingsProduction[i].topSlots[j].locked) {
                            buildingsProduction[i].topSlots[j].locked = true;
                            changeOccured = true;
                        }
                    }
                    else {
                        if (buildingsProduction[i].topSlots[j].locked) {
                            buildingsProduction[i].topSlots[j].locked = false;
                            changeOccured = true;
                        }
                    }
                }
                else {
                    // Every slot after the first needs a goodName that matches a good definition,
                    // because its unlockAt is read without a null check.
                    _goodSo = GetGoodSO(GetGoodIdByName(buildingsProduction[i].topSlots[j].goodName.ToString()));
                    // For a good with unlockAt 4, the slot unlocks at current level 4 and stays or
                    // becomes locked at level 3.
                    if (_goodSo.unlockAt <= currentLevel) {
                        if (buildingsProduction[i].topSlots[j].locked) {
                            buildingsProduction[i].topSlots[j].locked = false;
                            changeOccured = true;

                            // Only locked-to-unlocked transitions are reported, so slots that were
                            // already open are not announced again.
                            _goodsSO.Add(_goodSo);
                        }
                    }
                    else {
                        if (!buildingsProduction[i].topSlots[j].locked) {
                            buildingsProduction[i].topSlots[j].locked = true;
                            changeOccured = true;
                        }
                    }
                }
            }
        }

        // Called even when the list is empty, that is, when no slot opened on this pass.
        GameCtrl.instance.panelLevelUpgrade.AddGoods(_goodsSO);

        if (changeOccured)
            GameCtrl.instance.goodsAreaCtrl.PopulateGoods();

        // The level value is sent on every call, whether or not any slot changed.
        GameServicesCtrl.instance.AddScoreToLeaderboard("level", currentLevel);
    }

    /// <summary>
    /// Exact match on unlockAt, slot 0 included, looked up directly by name; a good appearing in
    /// several slots is added once per slot. Every slot's good name must resolve, since unlockAt is
    /// read from the result without a null check.
    /// </summary>
    public List<GoodSO> GetGoodsUnlockedByLevel(int _level) {
        GoodSO _goodSo = null;
        List<GoodSO> _goodsSO = new List<GoodSO>();

        for (int i = 0; i < buildingsProduction.Length; i++) {
            for (int j = 0; j < buildingsProduction[i].topSlots.Count; j++) {
                _goodSo = GetGoodByName(buildingsProduction[i].topSlots[j].goodName.ToString());
                if (_goodSo.unlockAt == _level) {
                    _goodsSO.Add(_goodSo);
                }
            }
        }

        return _goodsSO;
    }

    /// <summary>
    /// Sums populationBoost × level over every production record, so an unbuilt record at level 0
    /// adds nothing; a boost of 2.5 at level 3 contributes 7.5.
    /// </summary>
    public float GetPopulationBoostByProductionBuildings() {
        float _populationBoost = 0;

        BuildingProductionSO _building;
        
        for (int i = 0; i < buildingsProduction.Length; i++) {
            _building = GetProductionBuildingSOByName(buildingsProduction[i].name.ToString());
            _populationBoost += (_building.populationBoost * buildingsProduction[i].level);
        }

        return _populationBoost;
    }

    /// <summary>
    /// Applies three rules. The Airport gives its boost once, at a flat factor of one, as soon as
    /// it is revealed, whatever its level. The Stadium uses an effective level, and other landmarks
    /// give boost × level only when revealed. For the Stadium, a level-3 record that is neither
    /// revealed nor timing counts as 2.
    /// </summary>
    public float GetPopulationBoostByLandmarkBuildings() {
        int _level = 0;
        float _populationBoost = 0;

        BuildingLandmarksSO _building;

        for (int i = 0; i < buildingsLandmarks.Length; i++) {
            if (buildingsLandmarks[i].name == Settings.BuildingLandmarks.Airport) {
                // Airport - if reveal btn not available, then boost, otherwise no boost
                if (buildingsLandmarks[i].revealed) {
                    _building = GetLandmarksBuildingSOByName(buildingsLandmarks[i].name.ToString());
                    _populationBoost += (_building.populationBoost * 1);
                }
            }
            else if (buildingsLandmarks[i].name == Settings.BuildingLandmarks.Stadium) {
                // Stadium - when upgrading boost counts for current level, otherwise a level below
                if (buildingsLandmarks[i].timeLeft > 0) {
                    // The cast truncates the float level, so 2.7 counts as 2.
                    _level = (int)buildingsLandmarks[i].level;
                }
                else {
                    // Being revealed also counts the full level; only the case that is both
                    // unrevealed and idle drops by one.
                    if (buildingsLandmarks[i].revealed) {
                        _level = (int)buildingsLandmarks[i].level;
                    }
                    else {
                        _level = (int)buildingsLandmarks[i].level - 1;
                    }
                }
                // Clamping keeps a level-0 record from contributing a negative boost.
                if (_level < 0) {
                    _level = 0;
                }

                _building = GetLandmarksBuildingSOByName(buildingsLandmarks[i].name.ToString());
                _populationBoost += (_building.populationBoost * _level);
            }
            else {
                if (buildingsLandmarks[i].revealed) {
                    _building = GetLandmarksBuildingSOByName(buildingsLandmarks[i].name.ToString());
                    _populationBoost += (_building.populationBoost * buildingsLandmarks[i].level);
                }
            }
        }

        return _populationBoost;
    }

    /// <summary>
    /// Each industry record's contribution is computed by GameCtrl.GetTaxBoostByServices from its
    /// definition and its record, and the contributions are summed.
    /// </summary>
    public float GetTaxBoostByIndustryBuildings() {
        float _taxBoost = 0;

        BuildingIndustrySO _building;

        for (int i = 0; i < buildingsIndustry.Length; i++) {
            _building = GetIndustryBuildingSOByName(buildingsIndustry[i].name.ToString());
            _taxBoost += GameCtrl.instance.GetTaxBoostByServices(_building, buildingsIndustry[i]);
        }

        return _taxBoost;
    }

    /// <summary>
    /// Business Center and Stadium both add taxBoost × effective level, using the same rule as the
    /// Stadium's population boost. For example, a Stadium at level 1 that is neither revealed nor
    /// timing adds 0.
    /// </summary>
    public float GetTaxBoostByLandmarkBuildings() {
        int _level = 0;
        float _taxBoost = 0;

        BuildingLandmarksSO _building;

        for (int i = 0; i < buildingsLandmarks.Length; i++) {
            if (buildingsLandmarks[i].name == Settings.BuildingLandmarks.BusinessCenter || buildingsLandmarks[i].name == Settings.BuildingLandmarks.Stadium) {
                if (buildingsLandmarks[i].timeLeft > 0) {
                    _level = (int)buildingsLandmarks[i].level;
                }
                else {
                    if (buildingsLandmarks[i].revealed) {
                        _level = (int)buildingsLandmarks[i].level;
                    }
                    else {
                        _level = (int)buildingsLandmarks[i].level - 1;
                    }
                }
                if (_level < 0) {
                    _level = 0;
                }

                _building = GetLandmarksBuildingSOByName(buildingsLandmarks[i].name.ToString());
                _taxBoost += (_building.taxBoost * _level);
            }
        }

        return _taxBoost;
    }

    /// <summary>
    /// Only the Business Center counts here: productionTimers × effective level, with the same
    /// timing, revealed and clamp rule.
    /// </summary>
    public float GetTimerBoostByLandmarkBuildings() {
        int _level = 0;
        float _timerBoost = 0;

        BuildingLandmarksSO _building;

        for (int i = 0; i < buildingsLandmarks.Length; i++) {
            if (buildingsLandmarks[i].name == Settings.BuildingLandmarks.BusinessCenter) {
                if (buildingsLandmarks[i].timeLeft > 0) {
                    _level = (int)buildingsLandmarks[i].level;
                } 
                else {
                    if (buildingsLandmarks[i].revealed) {
                        _level = (int)buildingsLandmarks[i].level;
                    }
                    else {
                        _level = (int)buildingsLandmarks[i].level - 1;
                    }
                }
                if (_level < 0) {
                    _level = 0;
                }

                _building = GetLandmarksBuildingSOByName(buildingsLandmarks[i].name.ToString());
                _timerBoost += (_building.productionTimers * _level);
            }
        }

        return _timerBoost;
    }


    /* Timer Ctrl */
    public void UpdateTimeGlobalBonus(int value) {
        // TimerCtrl is refreshed right after the change so that running timers pick up the new
        // bonus.
        timeGlobalBonus += value;
        TimerCtrl.instance.DoUpdate();
    }


    /* Indicators related */
    public int GetCurrentLevel() {
        // Returns the cached value, which is -1 after Init until a level check has run.
        return currentLevel;
    }
      

    /* ACHIEVEMENTS RELATED */ 
    public void InitAchievements() {
        // For each achievement record, copies description, reward, target and GameCenterId from
        // the definition at the same index and resets progress to 0. The definitions array must be
        // at least as long as achievements.
        for (int i = 0; i < achievements.Length; i++) {
            AchievementSO _achievementSo = GetAchievementSOById(i);
            achievements[i].description = _achievementSo.description;
            achievements[i].reward = _achievementSo.reward;
            achievements[i].target = _achievementSo.target;
            achievements[i].GameCenterId = _achievementSo.GameCenterId;
            achievements[i].current = 0;
        }
    }

    /// <summary>
    /// Order matters: SetProductionBuildingsBuilt zeroes the branch counters that
    /// SetIndustryBuildingsBuilt then adds to, so production must be counted before industry. The
    /// results are then copied into fixed indexes, with one tally often feeding several entries,
    /// each of which carries its own target from InitAchievements.
    /// </summary>
    public void UpdateAchievements() {
        int i = 0;

        SetProductionBuildingsBuilt();
        SetResidencyBuildingsBuilt();
        SetIndustryBuildingsBuilt();
        SetServicesBuildingsBuilt();

        // Indexes 0–4 all take the count of residency buildings at real level 1 or more.
        i = 0; achievements[i].current = achievementElement.residencyBuildingsBuilt;
        i = 1; achievements[i].current = achievementElement.residencyBuildingsBuilt;
        i = 2; achievements[i].current = achievementElement.residencyBuildingsBuilt;
        i = 3; achievements[i].current = achievementElement.residencyBuildingsBuilt;
        i = 4; achievements[i].current = achievementElement.residencyBuildingsBuilt;

        // Indexes 5–9 likewise share the industry built count.
        i = 5; achievements[i].current = achievementElement.industryBuildingsBuilt;
        i = 6; achievements[i].current = achievementElement.industryBuildingsBuilt;
        i = 7; achievements[i].current = achievementElement.industryBuildingsBuilt;
        i = 8; achievements[i].current = achievementElement.industryBuildingsBuilt;
        i = 9; achievements[i].current = achievementElement.industryBuildingsBuilt;

        i = 10; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel5;
        i = 11; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel10;
        i = 12; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel15;
        i = 13; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel20;

        i = 14; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel5;
        i = 15; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel10;
        i = 16; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel15;
        i = 17; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel20;

        // Indexes 18–21 repeat the same residency threshold counts as 10–13.
        i = 18; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel5;
        i = 19; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel10;
        i = 20; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel15;
        i = 21; achievements[i].current = achievementElement.residencyBuildingsUpgradedToLevel20;

        i = 22; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel5;
        i = 23; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel10;
        i = 24; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel15;
        i = 25; achievements[i].current = achievementElement.industryBuildingsUpgradedToLevel20;

        // Only the total services count feeds this entry; the per-building thresholds follow.
        i = 26; achievements[i].current = achievementElement.servicesBuildingsBuilt;

        i = 27; achievements[i].current = achievementElement.servicesBuilding1UpgradedToLevel5;
        i = 28; achievements[i].current = achievementElement.servicesBuilding1UpgradedToLevel10;
        i = 29; achievements[i].current = achievementElement.servicesBuilding1UpgradedToLevel15;
        i = 30; achievements[i].current = achievementElement.servicesBuilding1UpgradedToLevel20;

        i = 31; achievements[i].current = achievementElement.servicesBuilding2UpgradedToLevel5;
        i = 32; achievements[i].current = achievementElement.servicesBuilding2UpgradedToLevel10;
        i = 33; achievements[i].current = achievementElement.servicesBuilding2UpgradedToLevel15;
        i = 34; achievements[i].current = achievementElement.servicesBuilding2UpgradedToLevel20;

        i = 35; achievements[i].current = achievementElement.servicesBuilding3UpgradedToLevel5;
        i = 36; achievements[i].current = achievementElement.servicesBuilding3UpgradedToLevel10;
        i = 37; achievements[i].current = achievementElement.servicesBuilding3UpgradedToLevel15;
        i = 38; achievements[i].current = achievementElement.servicesBuilding3UpgradedToLevel20;

        // Accumulated money from SetMoneyCollected; unlike the building tallies, it is never reset
        // by this method.
        i = 39; achievements[i].current = achievementElement.moneyCollected;
        i = 40; achievements[i].current = achievementElement.moneyCollected;
        i = 41; achievements[i].current = achievementElement.moneyCollected;
        i = 42; achievements[i].current = achievementElement.moneyCollected;
        i = 43; achievements[i].current = achievementElement.moneyCollected;

        i = 44; achievements[i].current = achievementElement.goodsCollected;
        i = 45; achievements[i].current = achievementElement.goodsCollected;
        i = 46; achievements[i].current = achievementElement.goodsCollected;
        i = 47; achievements[i].current = achievementElement.goodsCollected;
        i = 48; achievements[i].current = achievementElement.goodsCollected;

        // The landmark tallies are recomputed just before they are read, so their values reflect
        // the current building state.
        SetAirportBuilt();
        i = 49; achievements[i].current = achievementElement.airportBuilt;
        // These airport entries come from residency and industry records whose definition links
        // them to landmarks, counted in SetResidencyBuildingsBuilt and SetIndustryBuildingsBuilt.
        i = 50; achievements[i].current = achievementElement.airportResidencyBuildingsBuilt;

        i = 51; achievements[i].current = achievementElement.airportResidencyBuildingsUpgradedToLevel5;
        i = 52; achievements[i].current = achievementElement.airportResidencyBuildingsUpgradedToLevel10;
        i = 53; achievements[i].current = achievementElement.airportResidencyBuildingsUpgradedToLevel15;
        i = 54; achievements[i].current = achievementElement.airportResidencyBuildingsUpgradedToLevel20;

        i = 55; achievements[i].current = achievementElement.airportIndustryBuildingsBuilt;

        i = 56; achievements[i].current = achievementElement.airportIndustryBuildingsUpgradedToLevel5;
        i = 57; achievements[i].current = achievementElement.airportIndustryBuildingsUpgradedToLevel10;
        i = 58; achievements[i].current = achievementElement.airportIndustryBuildingsUpgradedToLevel15;
        i = 59; achievements[i].current = achievementElement.airportIndustryBuildingsUpgradedToLevel20;

        SetBusinessCenterBuilt();
        i = 60; achievements[i].current = achievementElement.businessCenterBuilt;
        i = 61; achievements[i].current = achievementElement.businessCenterUpgradedToLevel5;

        SetStadiumBuilt();
        i = 62; achievements[i].current = achievementElement.stadiumBuilt;
        i = 63; achievements[i].current = achievementElement.stadiumUpgradedToLevel6;

        // Collection counters are accumulated by the Set*Collected methods and are not reset here,
        // so they grow for the lifetime of this object.
        i = 64; achievements[i].current = achievementElement.briefcasesCollected;
        i = 65; achievements[i].current = achievementElement.briefcasesCollected;
        i = 66; achievements[i].current = achievementElement.briefcasesCollected;

        i = 67; achievements[i].current = achievementElement.documentsCollected;
        i = 68; achievements[i].current = achievementElement.documentsCollected;
        i = 69; achievements[i].current = achievementElement.documentsCollected;

        i = 70; achievements[i].current = achievementElement.laptopsCollected;
        i = 71; achievements[i].current = achievementElement.laptopsCollected;
        i = 72; achievements[i].current = achievementElement.laptopsCollected;

        i = 73; achievements[i].current = achievementElement.taxiCollected;
        i = 74; achievements[i].current = achievementElement.taxiCollected;
        i = 75; achievements[i].current = achievementElement.taxiCollected;

        i = 76; achievements[i].current = achievementElement.capsCollected;
        i = 77; achievements[i].current = achievementElement.capsCollected;
        i = 78; achievements[i].current = achievementElement.capsCollected;

        i = 79; achievements[i].current = achievementElement.hotdogsCollected;
        i = 80; achievements[i].current = achievementElement.hotdogsCollected;
        i = 81; achievements[i].current = achievementElement.hotdogsCollected;

        // Population is copied as a snapshot, not accumulated.
        SetPopulationAchievement();
        i = 82; achievements[i].current = achievementElement.populationReached;
        i = 83; achievements[i].current = achievementElement.populationReached;
        i = 84; achievements[i].current = achievementElement.populationReached;
        i = 85; achievements[i].current = achievementElement.populationReached;
        i = 86; achievements[i].current = achievementElement.populationReached;

        // Money spent accumulates through SetMoneySpent and may fall if negative values are
        // passed.
        i = 87; achievements[i].current = achievementElement.moneySpent;
        i = 88; achievements[i].current = achievementElement.moneySpent;
        i = 89; achievements[i].current = achievementElement.moneySpent;
        i = 90; achievements[i].current = achievementElement.moneySpent;
        i = 91; achievements[i].current = achievementElement.moneySpent;

        // Branch counters combine production buildings (from SetProductionBuildingsBuilt) and
        // industry buildings (from SetIndustryBuildingsBuilt).
        i = 92; achievements[i].current = achievementElement.buildingsBranch_1_1_Built;
        i = 93; achievements[i].current = achievementElement.buildingsBranch_1_2_Built;
        i = 94; achievements[i].current = achievementElement.buildingsBranch_1_3_Built;
        i = 95; achievements[i].current = achievementElement.buildingsBranch_1_4_Built;

        i = 96; achievements[i].current = achievementElement.buildingsBranch_2_1_Built;
        i = 97; achievements[i].current = achievementElement.buildingsBranch_2_2_Built;
        i = 98; achievements[i].current = achievementElement.buildingsBranch_2_3_Built;
        i = 99; achievements[i].current = achievementElement.buildingsBranch_2_4_Built;

        i = 100; achievements[i].current = achievementElement.buildingsBranch_3_1_Built;
        i = 101; achievements[i].current = achievementElement.buildingsBranch_3_2_Built;
        i = 102; achievements[i].current = achievementElement.buildingsBranch_3_3_Built;
        i = 103; achievements[i].current = achievementElement.buildingsBranch_3_4_Built;
    }

    /// <summary>
    /// Uses the landmark at position 2 and sets the tally to 1 when the level GameCtrl.GetRealLevel
    /// derives from its level, timeLeft and revealed is at least 7, and to 0 otherwise.
    /// </summary>
    public void SetAirportBuilt() {
        achievementElement.airportBuilt = 0;
        if (GameCtrl.instance.GetRealLevel(buildingsLandmarks[2].level, buildingsLandmarks[2].timeLeft, buildingsLandmarks[2].revealed) >= 7) {
            achievementElement.airportBuilt++;
        }
    }
    /// <summary>
    /// Uses the landmark at position 3: a real level of 1 or more sets built, and 5 or more also
    /// sets the level-5 flag. Level 5 sets both, level 4 sets only built, and level 0 leaves both
    /// at 0.
    /// </summary>
    public void SetBusinessCenterBuilt() {
        achievementElement.businessCenterBuilt = 0;
        achievementElement.businessCenterUpgradedToLevel5 = 0;
        float _level = 0;
        _level = GameCtrl.instance.GetRealLevel(buildingsLandmarks[3].level, buildingsLandmarks[3].timeLeft, buildingsLandmarks[3].revealed);
        if (_level >= 1) {
            achievementElement.businessCenterBuilt++;
            if (_level >= 5) {
                achievementElement.businessCenterUpgradedToLevel5++;
            }
        }
    }
    /// <summary>
    /// Uses the landmark at position 4, with thresholds 1 and 6, following the same pattern as
    /// SetBusinessCenterBuilt.
    /// </summary>
    public void SetStadiumBuilt() {
        achievementElement.stadiumBuilt = 0;
        achievementElement.stadiumUpgradedToLevel6 = 0;
        float _level = 0;
        _level = GameCtrl.instance.GetRealLevel(buildingsLandmarks[4].level, buildingsLandmarks[4].timeLeft, buildingsLandmarks[4].revealed);
        if (_level >= 1) {
            achievementElement.stadiumBuilt++;
            if (_level >= 6) {
                achievementElement.stadiumUpgradedToLevel6++;
            }
        }
    }

    /// <summary>
    /// Marks progress as 1 directly; a later UpdateAchievements overwrites any index from 0 to 103.
    /// </summary>
    public void UpdateAchievement(int i) {
        achievements[i].current = 1;
    }

    /// <summary>
    /// Direct index into the definitions with no range handling.
    /// </summary>
    public AchievementSO GetAchievementSOById(int i) {
        return ScriptableObjects.instance.achievements[i];
    }

    public void SetPopulationAchievement() {
        achievementElement.populationReached = population;
    }

    /// <summary>
    /// Adds value as given, so a negative value reduces the tally.
    /// </summary>
    public void SetMoneySpent(int value) {
        achievementElement.moneySpent += value;
    }

    /// <summary>
    /// Accumulates by value; the same += pattern applies to each collected-item counter below.
    /// </summary>
    public void SetBriefcasesCollected(int value) {
        achievementElement.briefcasesCollected += value;
    }

    public void SetDocumentsCollected(int value) {
        achievementElement.documentsCollected += value;
    }

    public void SetLaptopsCollected(int value) {
        achievementElement.laptopsCollected += value;
    }

    public void SetTaxiCollected(int value) {
        achievementElement.taxiCollected += value;
    }

    public void SetCapsCollected(int value) {
        achievementElement.capsCollected += value;
    }

    public void SetHotdogsCollected(int value) {
        achievementElement.hotdogsCollected += value;
    }

    /// <summary>
    /// Accumulates collected money; GetMoneyCollected reads the same tally back.
    /// </summary>
    public void SetMoneyCollected(int value) {
        achievementElement.moneyCollected += value;
    }

    public int GetMoneyCollected() {
        return achievementElement.moneyCollected;
    }

    /// <summary>
    /// Accumulates collected goods for achievement indexes 44–48.
    /// </summary>
    public void SetGoodsCollected(int value) {
        achievementElement.goodsCollected += value;
    }

    /// <summary>
    /// Zeroes all residency tallies, then recounts them from each record's real level. A single
    /// building can count at several thresholds, so one at level 12 adds to built, level 5 and
    /// level 10. Buildings whose definition links to landmarks also add to the matching airport
    /// counters. Every record needs a definition, because linkBuilding is read without a null
    /// check.
    /// </summary>
    public void SetResidencyBuildingsBuilt() {
        achievementElement.residencyBuildingsBuilt = 0;
        achievementElement.residencyBuildingsUpgradedToLevel5 = 0;
        achievementElement.residencyBuildingsUpgradedToLevel10 = 0;
        achievementElement.residencyBuildingsUpgradedToLevel15 = 0;
        achievementElement.residencyBuildingsUpgradedToLevel20 = 0;

        achievementElement.airportResidencyBuildingsBuilt = 0;
        achievementElement.airportResidencyBuildingsUpgradedToLevel5 = 0;
        achievementElement.airportResidencyBuildingsUpgradedToLevel10 = 0;
        achievementElement.airportResidencyBuildingsUpgradedToLevel15 = 0;
        achievementElement.airportResidencyBuildingsUpgradedToLevel20 = 0;

        float _level = 0;

        for (int i = 0; i < buildingsResidency.Length; i++) {
            BuildingResidencySO _buildingSo = GetResidencyBuildingSOByName(buildingsResidency[i].name.ToString());
            _level = GameCtrl.instance.GetRealLevel(buildingsResidency[i].level, buildingsResidency[i].timeLeft, buildingsResidency[i].revealed);

            if (_level >= 1) {
                achievementElement.residencyBuildingsBuilt++;

                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportResidencyBuildingsBuilt++;
                }
            }
            if (_level >= 5) {
                achievementElement.residencyBuildingsUpgradedToLevel5++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportResidencyBuildingsUpgradedToLevel5++;
                }
            }
            if (_level >= 10) {
                achievementElement.residencyBuildingsUpgradedToLevel10++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportResidencyBuildingsUpgradedToLevel10++;
                }
            }
            if (_level >= 15) {
                achievementElement.residencyBuildingsUpgradedToLevel15++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportResidencyBuildingsUpgradedToLevel15++;
                }
            }
            if (_level >= 20) {
                achievementElement.residencyBuildingsUpgradedToLevel20++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportResidencyBuildingsUpgradedToLevel20++;
                }
            }
        }
    }

    /// <summary>
    /// Zeroes all twelve branch counters and then recounts built production records. The loop
    /// starts at 1, so record 0 never counts, and positions above 12 are ignored. For positions
    /// 1–12, branch is (i-1)%3+1 and tier is (i-1)/3+1; position 4, for example, gives branch 1,
    /// tier 2.
    /// </summary>
    public void SetProductionBuildingsBuilt() {
        achievementElement.buildingsBranch_1_1_Built = 0;
        achievementElement.buildingsBranch_1_2_Built = 0;
        achievementElement.buildingsBranch_1_3_Built = 0;
        achievementElement.buildingsBranch_1_4_Built = 0;

        achievementElement.buildingsBranch_2_1_Built = 0;
        achievementElement.buildingsBranch_2_2_Built = 0;
        achievementElement.buildingsBranch_2_3_Built = 0;
        achievementElement.buildingsBranch_2_4_Built = 0;

        achievementElement.buildingsBranch_3_1_Built = 0;
        achievementElement.buildingsBranch_3_2_Built = 0;
        achievementElement.buildingsBranch_3_3_Built = 0;
        achievementElement.buildingsBranch_3_4_Built = 0;

        for (int i = 1; i < buildingsProduction.Length; i++) {
            if (GameCtrl.instance.GetRealLevel(buildingsProduction[i].level, buildingsProduction[i].timeLeft, buildingsProduction[i].revealed) >= 1) {
                if (i == 1) {
                    achievementElement.buildingsBranch_1_1_Built++;
                }
                else if (i == 4) {
                    achievementElement.buildingsBranch_1_2_Built++;
                }
                else if (i == 7) {
                    achievementElement.buildingsBranch_1_3_Built++;
                }
                else if (i == 10) {
                    achievementElement.buildingsBranch_1_4_Built++;
                }
                else if (i == 2) {
                    achievementElement.buildingsBranch_2_1_Built++;
                }
                else if (i == 5) {
                    achievementElement.buildingsBranch_2_2_Built++;
                }
                else if (i == 8) {
                    achievementElement.buildingsBranch_2_3_Built++;
                }
                else if (i == 11) {
                    achievementElement.buildingsBranch_2_4_Built++;
                }
                else if (i == 3) {
                    achievementElement.buildingsBranch_3_1_Built++;
                }
                else if (i == 6) {
                    achievementElement.buildingsBranch_3_2_Built++;
                }
                else if (i == 9) {
                    achievementElement.buildingsBranch_3_3_Built++;
                }
                else if (i == 12) {
                    achievementElement.buildingsBranch_3_4_Built++;
                }
            }
        }
    }

    /// <summary>
    /// Zeroes and recounts the industry tallies as SetResidencyBuildingsBuilt does for residency.
    /// For built records, positions 0–14 also add to branch counters, with branch equal to i%3+1
    /// and tier pairs {0,3}, {6,9}, {12}; position 10, for example, maps to branch 2, tier 2.
    /// Positions of 15 or more count only toward the industry totals.
    /// </summary>
    public void SetIndustryBuildingsBuilt() {
        achievementElement.industryBuildingsBuilt = 0;
        achievementElement.industryBuildingsUpgradedToLevel5 = 0;
        achievementElement.industryBuildingsUpgradedToLevel10 = 0;
        achievementElement.industryBuildingsUpgradedToLevel15 = 0;
        achievementElement.industryBuildingsUpgradedToLevel20 = 0;

        achievementElement.airportIndustryBuildingsBuilt = 0;
        achievementElement.airportIndustryBuildingsUpgradedToLevel5 = 0;
        achievementElement.airportIndustryBuildingsUpgradedToLevel10 = 0;
        achievementElement.airportIndustryBuildingsUpgradedToLevel15 = 0;
        achievementElement.airportIndustryBuildingsUpgradedToLevel20 = 0;

        float _level = 0;

        for (int i = 0; i < buildingsIndustry.Length; i++) {
            BuildingIndustrySO _buildingSo = GetIndustryBuildingSOByName(buildingsIndustry[i].name.ToString());
            _level = GameCtrl.instance.GetRealLevel(buildingsIndustry[i].level, buildingsIndustry[i].timeLeft, buildingsIndustry[i].revealed);
            if (_level >= 1) {
                achievementElement.industryBuildingsBuilt++;

                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportIndustryBuildingsBuilt++;
                }

                // These increments add to the counters SetProductionBuildingsBuilt has just
                // rebuilt, so they do not reset them; running this before that method would let
                // the production pass erase them.
                if (i == 0 || i == 3) {
                    achievementElement.buildingsBranch_1_1_Built++;
                }
                else if (i == 6 || i == 9) {
                    achievementElement.buildingsBranch_1_2_Built++;
                }
                else if (i == 12) {
                    achievementElement.buildingsBranch_1_3_Built++;
                }
                else if (i == 1 || i == 4) {
                    achievementElement.buildingsBranch_2_1_Built++;
                }
                else if (i == 7 || i == 10) {
                    achievementElement.buildingsBranch_2_2_Built++;
                }
                else if (i == 13) {
                    achievementElement.buildingsBranch_2_3_Built++;
                }
                else if (i == 2 || i == 5) {
                    achievementElement.buildingsBranch_3_1_Built++;
                }
                else if (i == 8 || i == 11) {
                    achievementElement.buildingsBranch_3_2_Built++;
                }
                else if (i == 14) {
                    achievementElement.buildingsBranch_3_3_Built++;
                }
            }
            if (_level >= 5) {
                achievementElement.industryBuildingsUpgradedToLevel5++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportIndustryBuildingsUpgradedToLevel5++;
                }
            }
            if (_level >= 10) {
                achievementElement.industryBuildingsUpgradedToLevel10++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportIndustryBuildingsUpgradedToLevel10++;
                }
            }
            if (_level >= 15) {
                achievementElement.industryBuildingsUpgradedToLevel15++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportIndustryBuildingsUpgradedToLevel15++;
                }
            }
            if (_level >= 20) {
                achievementElement.industryBuildingsUpgradedToLevel20++;
                if (_buildingSo.linkBuilding == Settings.BuildingTypes.Landmarks) {
                    achievementElement.airportIndustryBuildingsUpgradedToLevel20++;
                }
            }
        }
    }

    /// <summary>
    /// Every services record counts toward the built total, but only positions 0, 1 and 2 have
    /// per-building threshold counters; a record at level 15 adds to its level 5, 10 and 15
    /// counters.
    /// </summary>
    public void SetServicesBuildingsBuilt() {
        achievementElement.servicesBuildingsBuilt = 0;
        achievementElement.servicesBuilding1UpgradedToLevel5 = 0;
        achievementElement.servicesBuilding1UpgradedToLevel10 = 0;
        achievementElement.servicesBuilding1UpgradedToLevel15 = 0;
        achievementElement.servicesBuilding1UpgradedToLevel20 = 0;

        achievementElement.servicesBuilding2UpgradedToLevel5 = 0;
        achievementElement.servicesBuilding2UpgradedToLevel10 = 0;
        achievementElement.servicesBuilding2UpgradedToLevel15 = 0;
        achievementElement.servicesBuilding2UpgradedToLevel20 = 0;

        achievementElement.servicesBuilding3UpgradedToLevel5 = 0;
        achievementElement.servicesBuilding3UpgradedToLevel10 = 0;
        achievementElement.servicesBuilding3UpgradedToLevel15 = 0;
        achievementElement.servicesBuilding3UpgradedToLevel20 = 0;

        float _level = 0;

        for (int i = 0; i < buildingsServices.Length; i++) {
            _level = GameCtrl.instance.GetRealLevel(buildingsServices[i].level, buildingsServices[i].timeLeft, buildingsServices[i].revealed);
            if (_level >= 1) {
                achievementElement.servicesBuildingsBuilt++;
            }
            if (_level >= 5) {
                if (i == 0) {
                    achievementElement.servicesBuilding1UpgradedToLevel5++;
                }
                else if (i == 1) {
                    achievementElement.servicesBuilding2UpgradedToLevel5++;
                }
                else if (i == 2) {
                    achievementElement.servicesBuilding3UpgradedToLevel5++;
                }
            }
            if (_level >= 10) {
                if (i == 0) {
                    achievementElement.servicesBuilding1UpgradedToLevel10++;
                }
                else if (i == 1) {
                    achievementElement.servicesBuilding2UpgradedToLevel10++;
                }
                else if (i == 2) {
                    achievementElement.servicesBuilding3UpgradedToLevel10++;
                }
            }
            if (_level >= 15) {
                if (i == 0) {
                    achievementElement.servicesBuilding1UpgradedToLevel15++;
                }
                else if (i == 1) {
                    achievementElement.servicesBuilding2UpgradedToLevel15++;
                }
                else if (i == 2) {
                    achievementElement.servicesBuilding3UpgradedToLevel15++;
                }
            }
            if (_level >= 20) {
                if (i == 0) {
                    achievementElement.servicesBuilding1UpgradedToLevel20++;
                }
                else if (i == 1) {
                    achievementElement.servicesBuilding2UpgradedToLevel20++;
                }
                else if (i == 2) {
                    achievementElement.servicesBuilding3UpgradedToLevel20++;
                }
            }
        }
    }

    /// <summary>
    /// Quests 0–3 follow production records 0–3. A revealed record turns an index of -1 into 0 and
    /// leaves any other index untouched, so existing progress is kept; an unrevealed record sets
    /// the index to -1, discarding whatever index it had.
    /// </summary>
    public void SetQuestsAvailability() {
        if (buildingsProduction[0].revealed) {
            if (quests[0].index == -1) {
                quests[0].index = 0;
            }
        }
        else {
            quests[0].index = -1;
        }

        if (buildingsProduction[1].revealed) {
            if (quests[1].index == -1) {
                quests[1].index = 0;
            }
        }
        else {
            quests[1].index = -1;
        }

        if (buildingsProduction[2].revealed) {
            if (quests[2].index == -1) {
                quests[2].index = 0;
            }
        }
        else {
            quests[2].index = -1;
        }

        if (buildingsProduction[3].revealed) {
            if (quests[3].index == -1) {
                quests[3].index = 0;
            }
        }
        else {
            quests[3].index = -1;
        }

        // Quest 4 is tied to production record 0, the same record as quest 0, so the two become
        // available or unavailable together.
        if (buildingsProduction[0].revealed) {
            if (quests[4].index == -1) {
                quests[4].index = 0;
            }
        }
        else {
            quests[4].index = -1;
        }
    }
}
