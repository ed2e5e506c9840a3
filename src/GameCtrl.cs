/*
 * Acts as the central scene singleton: it holds inspector references to the game's panels and
 * controllers, loads saved session data in Awake and saves it on disable or pause, and in Init
 * brings up data, boosters, population, panels, tutorials, analytics and sound. It also holds
 * game-rule math. One part splits a star target into initiative needs of goods, counts and money
 * or passport rewards. Another expands a good's recipe into base goods and total time. A third
 * scales population, timer and tax boosts by building level, capped by the lowest services level.
 * Other code reaches it through the static instance for reward animations, open-panel checks,
 * goods checks, UI raycasts, screenshot sharing and mini-game prizes. Some private fields are
 * shared scratch state that the public entry point resets before use.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Parameterless callback types invoked by RunAnotherFunctionHandlerVoid and
/// RunAnotherFunctionHandlerFloat; the int and string variants are declared inside the class.
/// </summary>
public delegate void FunctionToCallDelegateVoid();
public delegate float FunctionToCallDelegateFloat();

public class GameCtrl : MonoBehaviour {
    
    public bool autoSaveDataOnServer = false;

    /// <summary>
    /// Set by the first instance whose Awake runs; a later instance leaves it unchanged but still
    /// loads or skips saved data in its own Awake.
    /// </summary>
    public static GameCtrl instance;
    
    public DataCtrl data;
    
    public int selectedLeft;
    public int selectedTop;

    [Header("PanelsVisible")]
    public bool panelStorageVisible = false;
    public bool panelLevelUpgradeVisible = false;
    public bool panelUnlockedBuildingsVisible = false;
    public bool panelInfoChartVisible = false;
    public bool panelHowToPlayVisible = false;
    public bool panelPopulationUpgradeVisible = false;
    public bool notEnoughMoneyPanelVisible = false;
    public bool notEnoughResourcesPanelVisible = false;
    public bool ratePanelVisible = false;
    public bool changeInitiativePanelVisible = false;
    public bool watchVideoPanelVisible = false;
    public bool speedUpPanelVisible = false;
    public bool shopPanelVisible = false;
    public bool replaceDataPanelVisible = false;
    public bool quitPanelVisible = false;
    public bool messagePanelVisible = false;
    public bool gdprPanelVisible = false;
    public bool settingsPanelVisible = false;

    [Header("Global References")]
    public Canvas canvas;

    public TopIconsCtrl topIconsCtrl;
    public TutorialCtrl tutorialCtrl;
    public IndustryBuildingsDetailsCtrl industryBuildingsDetailsCtrl;
    public ResidencyBuildingsDetailsCtrl residencyBuildingsDetailsCtrl;
    public ServicesBuildingsDetailsCtrl servicesBuildingsDetailsCtrl;
    public IndustryBuildingsTitleCtrl industryBuildingsTitle;
    public ResidencyBuildingsTitleCtrl residencyBuildingsTitle;
    public ServicesBuildingsTitleCtrl servicesBuildingsTitle;
    public IndustryBuildingsPanel industryBuildingsPanel;
    public ResidencyBuildingsPanel residencyBuildingsPanel;
    public ServicesBuildingsPanel servicesBuildingsPanel;
    public ServicesInfoPanel servicesInfoPanel;
    public GoodInfoPanel goodInfoPanel;
    public ResidencyCtrl residencyCtrl;
    public IndustryCtrl industryCtrl;
    public ServicesCtrl servicesCtrl;
    public LandmarksCtrl landmarksCtrl;
    public QuestsCtrl questsCtrl;
    public LeftBarCtrl leftBarCtrl;
    public MiddleAreaCtrl middleAreaCtrl;
    public ProductionButtonsCtrl productionButtonsCtrl;
    public LandmarksButtonsCtrl landmarksButtonsCtrl;
    public GoodsAreaCtrl goodsAreaCtrl;
    public FlyingObjectsCtrl flyingObjectsCtrl;

    public PanelLevelUpgrade panelLevelUpgrade;
    public PanelUnlockedBuildings panelUnlockedBuildings;
    public PanelPopulationUpgrade panelPopulationUpgrade;
    public InfoPanelCtrl panelInfoChart;
    public VisitCtrl visitCtrl;
    public SlotsAreaCtrl slotsAreaCtrl;
    public NotBuiltAreaCtrl notBuiltAreaCtrl;
    public BannerAreaCtrl bannerAreaCtrl;
    public BuildingAreaCtrl buildingAreaCtrl;
    public PanelStorageCtrl panelStorageCtrl;

    public NotEnoughMoneyPanel notEnoughMoneyPanel;
    public NotEnoughResourcesPanel notEnoughResourcesPanel;

    public RatePanel ratePanel;
    public ChangeInitiativePanel changeInitiativePanel;
    public WatchVideoPanel watchVideoPanel;
    public SpeedUpPanel speedUpPanel;

    public ShopPanelCtrl shopPanelCtrl;
    public MessagePanelCtrl messagePanelCtrl;
    public HowToPlayPanelCtrl howToPlayPanelCtrl;
    public GameObject introPanel;
    public GDPRConsentCtrl gdprConsentCtrl;
    public SettingsPanelCtrl settingsPanelCtrl;
    public ReplaceDataPanelCtrl replaceDataPanelCtrl;
    public QuitPanelCtrl quitPanelCtrl;

    public GameOverlayCtrl gameOverlayCtrl;
    public SessionCtrl sessionCtrl;
    public ServerCtrl serverCtrl;

    /// <summary>
    /// Created inline rather than assigned in the inspector; its timerBoost, populationBoost and
    /// taxBoost are percentages read by the time, population and tax formulas below after
    /// UpdateBoosters refreshes them.
    /// </summary>
    public BoostersCtrl boosters = new BoostersCtrl();

    public int passportPrice = 3;

    /// <summary>
    /// Running time total accumulated by the recursive GetRequirements; GetAllRequirementsGood and
    /// GetAllRequirementsTime zero it before each expansion.
    /// </summary>
    int timeRequired;

    /// <summary>
    /// Base goods and their summed quantities filled by GetRequirements through
    /// AddGoodToDictionary; replaced with a new dictionary at the start of each expansion, so a
    /// returned dictionary is not cleared by later calls.
    /// </summary>
    private Dictionary<string, int> allRequirements = new Dictionary<string, int>();

    /// <summary>
    /// Cached by SetAllUnlockedGoods; it is not refreshed when ProductionBuildingRevealed
    /// recomputes the lock flags.
    /// </summary>
    public List<GoodSO> allUnlockedGoods;

    /// <summary>
    /// Scratch value for GetMinLevelOfServices; the loop lowers it from 99 with Mathf.Min, and it
    /// is reset to 99 on every call.
    /// </summary>
    private float minLevelOfServices = 99;

    /// <summary>
    /// Allowed item count per need, x as minimum and y as maximum; SetMinMaxGoodsByLevel overwrites
    /// the 1..5 default from the player level and GetAllQuestsByStars reads it.
    /// </summary>
    private Vector2Int minMaxGoodsByLevel = new Vector2Int(1, 5);

    [Space(20)]
    [Header("Game variables")]
    public string gameURL = "http://game.example/download";
    public int timeForNewInitiative = 900;
    public bool developmentMode = true;
    public bool clickWillUpgrade = true;
    public string progressString = "";
    public int startShowingAdsAtLevel = 3;
    public int minSecondsForGoodBoost = 120;
    [Tooltip("Use reduced time for buildings until level ... 4")]
    public int maxLevelTimeBoost = 4;
    [Tooltip("What is the reduced time for buildings?")]
    public int timeForBuildingWhenStarting = 30;
    public bool use_banners = true;
    public bool use_interstitials = true;

    [Space(20)]
    [Header("Temp Variables")]
    public int buildingToHighlight = -1;

    public Material materialBW;

    public bool tutorialInProgress = false;

    /// <summary>
    /// Retry counter for the fallback in GetQuestByStars. It is zeroed once per GetAllQuestsByStars
    /// call and shared by all of that call's shares, so retries used by an early share leave fewer
    /// for later ones.
    /// </summary>
    int timesRequestedGoods = 0;

    /// <summary>
    /// When false, Awake calls data.DataSkipped instead of loading the saved session.
    /// </summary>
    public bool useSavedData = true;

    /// <summary>
    /// Null until SetApplicationVersion runs from Init; GetApplicationVersion returns an empty
    /// string before then.
    /// </summary>
    private string appVersion;

    private int m_time;
    private string m_title;
    private string m_message;

    /// <summary>
    /// Static, so queued mini-game rewards belong to the class rather than to this object;
    /// CollectPrizeFromMiniGame applies every entry and then swaps in an empty list.
    /// </summary>
    public static List<WheelGoodCtrl> wheelRewardsCtrl = new List<WheelGoodCtrl>();

    void Awake() {
        // Multi-touch is turned off only by the instance that becomes the singleton, while the
        // load-or-skip branch below runs for every instance. sessionCtrl and data must both be
        // assigned.
        if (instance == null) {
            instance = this;
            Input.multiTouchEnabled = false;
        }

        if (useSavedData == true) {
            sessionCtrl.LoadData();
        }else{
            data.DataSkipped();
        }
    }
    
    void OnDisable() {
        // OnDisable also fires when the object is destroyed, for example when ReloadScene loads
        // scene 0, so the session is saved before the scene is replaced.
        sessionCtrl.SaveData();
    }

    void OnApplicationPause(bool pauseStatus) {
        // Only going into pause saves; resuming passes false and does nothing.
        if (pauseStatus == true) {
            sessionCtrl.SaveData();
        }
    }

    public void SetApplicationVersion() {
        // The suffix is a fixed literal appended to the player version, so the string is the same
        // on every build platform.
        appVersion = Application.version + ".Android";
    }

    public string GetApplicationVersion() {
        if (appVersion == null) {
            return "";
        }
        return appVersion;
    }

    void Start() {
        // Init may destroy this intro panel afterwards when the player has zero stars.
        introPanel.SetActive(true);
        gameOverlayCtrl.Show();
    }


    public void ReloadScene() {
        // Loads build index 0, which destroys this object and saves data through OnDisable.
        SceneManager.LoadScene(0);
    }

    public void Init() {
        // data.Init runs first because every later step reads data. SetAllUnlockedGoods,
        // UpdateBoosters and SetMinMaxGoodsByLevel must all run before any quest generation or
        // population math uses their results.
        data.Init();
        SetApplicationVersion();
        SetAllUnlockedGoods();
        UpdateBoosters();
        SetPopulation();
        SetMinMaxGoodsByLevel();
        // Runs before the Destroy calls below, so the GDPR and info chart panels are still toggled
        // once even when they are about to be removed.
        EnableAndDisable();

        InitAchievements();
        UpdateAchievements();

        tutorialCtrl.InitTutorials("allTutorials");

        serverCtrl.RecordOnServer("GameOpen");
        // Besides the record on the game's own server, the standard Unity Analytics game-start
        // event is sent with a single "Start" parameter.
        Dictionary<string, object> analyticsDictionary = new Dictionary<string, object>();
        analyticsDictionary.Add("Start", 1);
        AnalyticsEvent.GameStart(analyticsDictionary);

        ServerXmlCtrl.instance.Init();
        SoundsCtrl.instance.SetVolume(data.playerSettings.sounds);
        SoundsCtrl.instance.PlayBeginSound();
        // Once any consent choice is stored, the consent panel is destroyed outright rather than
        // hidden.
        if (data.gdprChoice != Settings.GDPRChoices.NOT_SELECTED) {
            Destroy(gdprConsentCtrl.gameObject);
        }

        // Only slot 1 of buildingsProduction is checked; the info chart is destroyed only when
        // that slot is the food supply store and is revealed.
        if (data.buildingsProduction[1].name == Settings.BuildingSupplyTypes.FoodSupplyStore && data.buildingsProduction[1].revealed == true) {
            Destroy(panelInfoChart.gameObject);
        }

        if (data.stars == 0) {
            // The null check also guards against an intro panel that Unity has already destroyed,
            // since a destroyed object compares equal to null.
            if (introPanel != null) {
                Destroy(introPanel);
            }
        }else{
            leftBarCtrl.ItemClicked(0);
        }
    }

    public void InitAchievements() {
        data.InitAchievements();
    }

    public void UpdateAchievements() {
        data.UpdateAchievements();
    }

    public void SetAllUnlockedGoods() {
        // Lock flags are recomputed only when data reports a level change; otherwise the current
        // flags are used to rebuild the cached list.
        if (data.HasLevelChanged() == true) {
            data.SetLockedOrUnlocked();
        }
        allUnlockedGoods = data.GetAllUnlockedGoods();
    }

    public void ProductionBuildingRevealed() {
        data.SetLockedOrUnlocked();
    }
    
    public void InitiativeCompleted(Settings.BuildingTypes type) {
        // Every quest whose count flag matches the building type gets its counter raised by one;
        // any other type value changes nothing.
        switch (type) {
            case Settings.BuildingTypes.Residency:
                for (int i = 0; i < data.quests.Length; i++) {
                    if (data.quests[i].countResidencyInitiatives == true) {
                        data.quests[i].indexResidencyInitiatives++;
                    }
                }
                break;
            case Settings.BuildingTypes.Industry:
                for (int i = 0; i < data.quests.Length; i++) {
                    if (data.quests[i].countIndustryInitiatives == true) {
                        data.quests[i].indexIndustryInitiatives++;
                    }
                }
                break;
            case Settings.BuildingTypes.Services:
                for (int i = 0; i < data.quests.Length; i++) {
                    if (data.quests[i].countServicesInitiatives == true) {
                        data.quests[i].indexServicesInitiatives++;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// _nr is how many distinct goods to ask for, _target the total stars to spread across them,
    /// and _type selects money or passport rewards. The goods list is copied first because each
    /// chosen good is removed, which keeps the caller's list intact and makes every share use a
    /// different good.
    /// </summary>
    public Needs GetAllQuestsByStars(int _nr, int _target, float _multiplier, List<GoodSO> _goods, string _type) {

        Needs needs;

        timesRequestedGoods = 0;

        int _min = GetMinMaxGoodsByLevel().x;
        int _max = GetMinMaxGoodsByLevel().y;

        List<GoodSO> _goodsCopy = new List<GoodSO>(_goods);

        needs = new Needs();
        if (_nr == 0) {
            // The integer overload of Random.Range excludes its upper bound, so this yields 1, 2
            // or 3 goods.
            _nr = UnityEngine.Random.Range(1, 4);
        }

        // Capping at the list size means an empty goods list gives _nr 0, no branch runs, and
        // empty needs are returned.
        if (_nr > _goods.Count) {
            _nr = _goods.Count;
        }

        if (_nr == 1) {
            GetQuestByStars(needs, _target, _min, _max, _multiplier, _goodsCopy, _type);             
        }else if (_nr == 2) {
            // Example for target 20: _share is a truncated random value in 1..10, say 7, and
            // _share2 takes the rest, 13, so the shares always sum to the target.
            int _share = (int)UnityEngine.Random.Range(1f, (_target / 2f));
            int _share2 = _target - _share;
            GetQuestByStars(needs, _share, _min, _max, _multiplier, _goodsCopy, _type);
            GetQuestByStars(needs, _share2, _min, _max, _multiplier, _goodsCopy, _type);
        }else if (_nr == 3) {
            // Example for target 30: _share might be 4, then _share2 is drawn between 4 and 20,
            // say 15, and _share3 takes the remaining 11.
            int _share = (int)UnityEngine.Random.Range(1f, (_target / 3f));
            int _share2 = (int)UnityEngine.Random.Range(_share, (_target / 1.5f));
            int _share3 = _target - _share - _share2;
            GetQuestByStars(needs, _share, _min, _max, _multiplier, _goodsCopy, _type);
            GetQuestByStars(needs, _share2, _min, _max, _multiplier, _goodsCopy, _type);
            GetQuestByStars(needs, _share3, _min, _max, _multiplier, _goodsCopy, _type);
        }

        // A share that found no good within the retry limit adds nothing, so the needs can hold
        // fewer entries than requested; they are still returned.
        if (_nr != needs.needs.Count) {
            Debug.Log("GetAllQuestsByStars NOT FOUND!!!!!!!!!!!!!!!!!!!!!!!!");
        }

        // For passport requests, a needs.money total above 40 is replaced with a random value from
        // 30 to 39, since the integer Range excludes 40.
        if (_type == "passports" && needs.money > 40) {
            needs.money = UnityEngine.Random.Range(30, 40);
        }

        return needs;
    }

    private void GetQuestByStars(Needs needs, int _target, int _min, int _max, float _multiplier, List<GoodSO> goods, string _type) {

        float _copyTarget;
        List<GoodSO> _possibleGoodsForTarget = new List<GoodSO>();


        // The share is divided by the multiplier to get a base star amount. A good qualifies when
        // the count needed to reach it is at least _min after rounding up and at most _max after
        // rounding down. Example: 60 stars with multiplier 1.5 gives 40; a good worth 8 stars
        // needs 5 items and fits a 1..9 range.
        _copyTarget = _target / _multiplier;

        for (int i = 0; i < goods.Count; i++) {
            if (Mathf.CeilToInt(_copyTarget / goods[i].starsReward) >= _min && Mathf.FloorToInt(_copyTarget / goods[i].starsReward) <= _max) {
                _possibleGoodsForTarget.Add(goods[i]);
            }
        }

        if (_possibleGoodsForTarget.Count > 0) {
            int _id = UnityEngine.Random.Range(0, _possibleGoodsForTarget.Count);
            GoodSO _goodSO = _possibleGoodsForTarget[_id];
            int _count = Mathf.FloorToInt(_copyTarget / _goodSO.starsReward);
            // A good can qualify while the base amount is below its starsReward; flooring then
            // gives 0, so at least one item is requested.
            if (_count == 0) {
                _count = 1;
            }
            // The need records the full star share, not _count times starsReward, so rounding the
            // count down does not lower the stars.
            int _starsForReal = _target;


            // The reward is the good's money times the count times a random 1.15 to 1.55,
            // truncated. Example: money 20 and count 5 with factor 1.3 gives 130 money, or 130 /
            // 100 = 1 passport; a passport reward is raised to at least 1.
            int _moneyForReal = (int)(_goodSO.money * _count * UnityEngine.Random.Range(1.15f, 1.55f));
            int _passportsForReal = _moneyForReal / 100;
            if (_passportsForReal == 0) {
                _passportsForReal = 1;
            }
            // A _type other than "money" or "passports" adds no need, but the chosen good is still
            // removed below.
            if (_type == "money") {
                needs.AddNeed(_goodSO.name, _count, _starsForReal, _moneyForReal);
            }else if (_type == "passports") {
                needs.AddNeed(_goodSO.name, _count, _starsForReal, _passportsForReal);
            }
            
            // Removing from the shared list lets later shares in the same GetAllQuestsByStars call
            // pick only different goods.
            goods.Remove(_goodSO);
        }else{
            // With no match, the share is retried with a relaxed target (divided by 1.25, never
            // below 5), a range widened by one on each side within 1..20, and multiplier 1. The
            // counter stops after 11 retries per request. The relaxed value, not the original
            // share, becomes the recorded stars. Example: 40 becomes 32, then 25.
            if (timesRequestedGoods > 10) {
                return;
            }

            _target = (int)(_target / 1.25f);
            if (_target < 5) {
                _target = 5;
            }
            if (_min > 1) {
                _min--;
            }
            if (_max < 20) {
                _max++;
            }
            _multiplier = 1.0f;
            timesRequestedGoods++;
            GetQuestByStars(needs, _target, _min, _max, _multiplier, goods, _type);
        }
    }

    public void SetMinMaxGoodsByLevel() {
        int _min = 0;
        int _max = 0;

        int _level = data.GetCurrentLevel();

        // Level brackets for the item-count range; levels 5 to 19 share 1..9. Example: level 35
        // gives 3..9. From level 100 both bounds stay 0, so only goods whose starsReward exceeds
        // the base target can qualify.
        if (_level < 5) {
            _min = 1;
            _max = 5;
        } else if (_level < 10) {
            _min = 1;
            _max = 9;
        }else if (_level < 20) {
            _min = 1;
            _max = 9;
        } else if (_level < 30) {
            _min = 2;
            _max = 9;
        } else if (_level < 40) {
            _min = 3;
            _max = 9;
        } else if (_level < 50) {
            _min = 4;
            _max = 12;
        } else if (_level < 75) {
            _min = 5;
            _max = 15;
        } else if (_level < 100) {
            _min = 6;
            _max = 18;
        }

        minMaxGoodsByLevel.x = _min;
        minMaxGoodsByLevel.y = _max;
    }

    public Vector2Int GetMinMaxGoodsByLevel() {
        return minMaxGoodsByLevel;
    }

    /// <summary>
    /// Picks a random unlocked good whose money value divides the target into a count within
    /// _min.._max and only logs the good's name and count; nothing is stored or returned.
    /// </summary>
    private void GetQuestByMoney(int _target, int _min, int _max) {

        List<GoodSO> _possibleGoodsForTarget = new List<GoodSO>();

        List<GoodSO> _goods = data.GetAllUnlockedGoods();

        for (int i = 0; i < _goods.Count; i++) {
            if (_target / _goods[i].money >= _min && _target / _goods[i].money <= _max) {
                _possibleGoodsForTarget.Add(_goods[i]);
            }
        }

        if (_possibleGoodsForTarget.Count > 0) {
            int _id = UnityEngine.Random.Range(0, _possibleGoodsForTarget.Count);
            GoodSO _goodSO = _possibleGoodsForTarget[_id];
            int _count = Mathf.CeilToInt(_target / _goodSO.money);
            Debug.Log(_goodSO.name + "   " + _count);
        }else{
            Debug.Log("No match found!");
        }

    }

    

    void Update() {
        Input.GetMouseButtonUp(0);
    }

    /// <summary>
    /// Both entry points reset the shared accumulators and expand the good from a quantity of one;
    /// they differ only in which accumulator they return.
    /// </summary>
    private Dictionary<string, int> GetAllRequirementsGood(Settings.Goods _name) {
        timeRequired = 0;
        allRequirements = new Dictionary<string, int>();
        GetRequirements(_name, 1);
        return allRequirements;
    }

    private int GetAllRequirementsTime(Settings.Goods _name) {
        timeRequired = 0;
        allRequirements = new Dictionary<string, int>();
        GetRequirements(_name, 1);
        return timeRequired;
    }

    private void AddGoodToDictionary(string _name, int _value) {
        // Repeated base goods from different recipe branches add their quantities together.
        if (allRequirements.ContainsKey(_name) == false) {
            allRequirements.Add(_name, _value);
        }else{
            allRequirements[_name] += _value;
        }
    }

    /// <summary>
    /// Recursive expansion. A good with ingredients expands each one with its quantity times the
    /// recipe amount, and adds its own time times _value. A good without ingredients is recorded
    /// with its quantity, and its time is added once. Example: A (time 60) needs 2 B (time 10) and
    /// 3 C (time 5), giving {B:2, C:3} and time 75. Recipes must not form a cycle, because nothing
    /// stops the recursion.
    /// </summary>
    public void GetRequirements(Settings.Goods _name, int _value) {

        bool _continue = false;

        GoodSO _good = data.GetGoodSO(data.GetGoodIdByName(_name.ToString()));

        if (_good.need1 != Settings.Goods.None) {
            GetRequirements(_good.need1, _value * _good.value1);
            _continue = true;
        }
        if (_good.need2 != Settings.Goods.None) {
            GetRequirements(_good.need2, _value * _good.value2);
            _continue = true;
        }
        if (_continue == true) {
            timeRequired += _value * _good.time;
        }else{
            timeRequired += _good.time;
            AddGoodToDictionary(_name.ToString(), _value);
        }
    }

    public void GetTimeOfRequirement() {

    }

    public int GetNewTimeGood(int initialTime, string building) {
        int _returnTime;

        int _productionBuildingID = data.GetProductionBuildingIdByName(building);
        // Global and per-building boosts are percentages that are summed before scaling. Example:
        // 600 with 10% plus 15% gives 600 × 0.75 = 450.
        float _timeBoost = boosters.timerBoost + boosters.GetProductionTimeBoost(_productionBuildingID);

        _timeBoost = 1.0f - _timeBoost / 100.0f;
        _returnTime = (int)(initialTime * _timeBoost);

        // Results below 30 are raised to 30; this also covers boosts of 100% or more, which would
        // otherwise give zero or a negative time.
        if (_returnTime < 30) {
            _returnTime = 30;
        }

        return _returnTime;
    }

    public void UpdateBoosters() {
        boosters.UpdateBoosters();
    }

    public void SetPopulation() {
        StartCoroutine(SetPopulationCoroutine());
    }

    IEnumerator SetPopulationCoroutine() {
        // The wait uses scaled time. The total is then rebuilt from zero, so repeated calls
        // replace rather than add to the population.
        yield return new WaitForSeconds(0.100f);

        int _population = 0;
        data.population = 0;

        for (int i = 0; i < data.buildingsResidency.Length; i++) {
            // The same index reads both the scriptable-object array and the data array, so the two
            // must be parallel and the former at least as long as the latter.
            BuildingResidencySO _buildingSO = ScriptableObjects.instance.buildingsResidency[i];
            _population = Mathf.FloorToInt(GetPopulationByServices(_buildingSO, data.buildingsResidency[i]));

            data.population += _population;
        }

        data.UpdatePopulation(0);
    }

    public float GetMin(float a, float b) {
        return Mathf.Min(a, b);
    }

    public float GetMinLevelOfServices() {
        // A building whose timer has finished counts at its full level only if revealed, and one
        // level lower otherwise; one still on a timer counts at its level. Example: levels 3
        // revealed, 4 finished but not revealed (3) and 2 on a timer give 2. With no services
        // buildings the result stays 99.
        minLevelOfServices = 99.0f;
        for (int i = 0; i < data.buildingsServices.Length; i++) {
            if (data.buildingsServices[i].GetTimeLeft() == 0) {
                if (data.buildingsServices[i].GetRevealed() == true) {
                    minLevelOfServices = Mathf.Min(minLevelOfServices, data.buildingsServices[i].level);
                }else{
                    minLevelOfServices = Mathf.Min(minLevelOfServices, data.buildingsServices[i].level - 1);
                }
            }else{
                minLevelOfServices = Mathf.Min(minLevelOfServices, data.buildingsServices[i].level);
            }
        }
        if (minLevelOfServices < 0) {
            minLevelOfServices = 0;
        }
        return minLevelOfServices;
    }

    public int GetCurrentPopulation(BuildingResidencySO buildingSO, BuildingsResidency dataBuilding) {
        // Base population times populationMultiplier raised to (floored level − 1) /
        // populationDivider, times 1 + boost / 100, floored. Example: population 10, multiplier 2,
        // divider 1, level 3 and 20% boost give 10 × 4 × 1.2 = 48.
        float _boost = 1.0f + boosters.populationBoost / 100.0f;
        return Mathf.FloorToInt(buildingSO.population * Mathf.Pow(buildingSO.populationMultiplier, (Mathf.FloorToInt(dataBuilding.level) - 1) / buildingSO.populationDivider) * _boost);
    }

    public int GetPopulationByServices(BuildingResidencySO buildingSO, BuildingsResidency dataBuilding) {
        // The building's effective level is capped by the lowest services level. Example: a level
        // 5 residency with services at 2 is computed as level 2, and an effective level of 0
        // yields no population.
        float _level = GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed);
        _level = Mathf.Min(GetMinLevelOfServices(), _level);
        if (_level == 0) {
            return 0;
        }
        float _boost = 1.0f + boosters.populationBoost / 100.0f;
        return Mathf.FloorToInt(buildingSO.population * Mathf.Pow(buildingSO.populationMultiplier, (Mathf.FloorToInt(_level) - 1) / buildingSO.populationDivider) * _boost);
    }

    public int GetPopulationNext(BuildingResidencySO buildingSO, BuildingsResidency dataBuilding) {
        // Uses the stored level plus one, with neither the services cap nor the unrevealed-level
        // adjustment applied.
        float _boost = 1.0f + boosters.populationBoost / 100.0f;
        return Mathf.FloorToInt(buildingSO.population * Mathf.Pow(buildingSO.populationMultiplier, (Mathf.FloorToInt(dataBuilding.level + 1) - 1) / buildingSO.populationDivider) * _boost);
    }

    public float GetGlobalTaxBoost() {
        return boosters.taxBoost;
    }
    /// <summary>
    /// Effective level of a building: a finished but unrevealed building counts one level lower,
    /// and the result never drops below zero. Example: level 3 with timeLeft 0 and revealed false
    /// gives 2; level 0 always gives 0.
    /// </summary>
    public float GetRealLevel(float level, int timeLeft, bool revealed) {
        float _realLevel;
        if (level == 0) {
            _realLevel = 0;
        }else{
            if (timeLeft > 0) {
                _realLevel = level;
            } else if (revealed == true) {
                _realLevel = level;
            } else {
                _realLevel = level - 1;
            }
            if (_realLevel < 0) {
                _realLevel = 0;
            }
        }
        return _realLevel;
    }

    public float GetTimeBoost(BuildingIndustrySO buildingSO, BuildingsIndustry dataBuilding) {
        // Same level curve as population, built from the timer fields; an effective level of 0
        // gives no boost.
        float _level = GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed);
        if (_level == 0) {
            return 0;
        }
        return buildingSO.timerBoost * Mathf.Pow(buildingSO.timerMultiplier, (Mathf.FloorToInt(_level) - 1) / buildingSO.timerDivider);
    }

    public float GetTimeBoostByServices(BuildingIndustrySO buildingSO, BuildingsIndustry dataBuilding) {
        // Like GetTimeBoost, but the effective level is first capped by GetMinLevelOfServices.
        float _level = GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed);
        _level = Mathf.Min(GetMinLevelOfServices(), _level);
        if (_level == 0) {
            return 0;
        }
        return buildingSO.timerBoost * Mathf.Pow(buildingSO.timerMultiplier, (Mathf.FloorToInt(_level) - 1) / buildingSO.timerDivider);
    }

    public float GetTaxBoost(BuildingIndustrySO buildingSO, BuildingsIndustry dataBuilding) {
        // Tax counterpart of GetTimeBoost, using the taxBoost, taxMultiplier and taxDivider
        // fields.
        float _level = GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed);
        if (_level == 0) {
            return 0;
        }
        return buildingSO.taxBoost * Mathf.Pow(buildingSO.taxMultiplier, (Mathf.FloorToInt(_level) - 1) / buildingSO.taxDivider);
    }

    public float GetTaxBoostByServices(BuildingIndustrySO buildingSO, BuildingsIndustry dataBuilding) {
        // Like GetTaxBoost, but capped by the lowest services level.
        float _level = GetRealLevel(dataBuilding.level, dataBuilding.timeLeft, dataBuilding.revealed);
        _level = Mathf.Min(GetMinLevelOfServices(), _level);
        if (_level == 0) {
            return 0;
        }
        return buildingSO.taxBoost * Mathf.Pow(buildingSO.taxMultiplier, (Mathf.FloorToInt(_level) - 1) / buildingSO.taxDivider);
    }

    public int GetCostForTimers(float time) {
        // Maps a remaining time to a cost tier from 0 to 10, with -1 for zero or negative time.
        // Each bound is inclusive. Example: 500 is above 450 and at most 1170, so it returns 2.
        int _index = -1;
        if (time <= 0) {
            _index = -1;
        } else if (time <= 30) {
            _index = 0;
        } else if (time <= 450) {
            _index = 1;
        } else if (time <= 1170) {
            _index = 2;
        } else if (time <= 2010) {
            _index = 3;
        } else if (time <= 2950) {
            _index = 4;
        } else if (time <= 3960) {
            _index = 5;
        } else if (time <= 4800) {
            _index = 6;
        } else if (time <= 6000) {
            _index = 7;
        } else if (time <= 7200) {
            _index = 8;
        } else if (time <= 10800) {
            _index = 9;
        } else {
            _index = 10;
        }
        return _index;
    }

    public void ShowGoodCollectedAnimation(int i, Vector2 _pos) {
        // The index is passed to GetGoodSO as a goods id. These helpers use the
        // FlyingObjectsCtrl.instance singleton, not the flyingObjectsCtrl field.
        FlyingObjectsCtrl.instance.InitGood(data.GetGoodSO(i), _pos);
    }

    public void ShowStarsCollectedAnimation(Vector2 _pos) {
        FlyingObjectsCtrl.instance.InitStars(_pos);
    }

    public void ShowPopulationCollectedAnimation(Vector2 _pos) {
        FlyingObjectsCtrl.instance.InitPopulation(_pos);
    }

    public void ShowMoneyCollectedAnimation(Vector2 _pos) {
        FlyingObjectsCtrl.instance.InitMoney(_pos);
    }

    public void ShowCrystalCollectedAnimation(Vector2 _pos) {
        FlyingObjectsCtrl.instance.InitCrystal(_pos);
    }

    public void ShowPassportsCollectedAnimation(Vector2 _pos) {
        FlyingObjectsCtrl.instance.InitPassports(_pos);
    }

    public void ShowIncreaseStorageAnimation() {
        FlyingObjectsCtrl.instance.InitIncreaseStorage();
    }

    public void ShowVideoBoostAnimation(Vector2 _pos) {
        FlyingObjectsCtrl.instance.InitVideo(_pos);
    }

    /// <summary>
    /// Every flag in the PanelsVisible group is checked; the first set flag returns true.
    /// </summary>
    public bool ArePanelsOpen() {

        if (panelStorageVisible == true) {
            return true;
        }
        if (panelLevelUpgradeVisible == true) {
            return true;
        }
        if (panelUnlockedBuildingsVisible == true) {
            return true;
        }
        if (panelInfoChartVisible == true) {
            return true;
        }
        if (panelHowToPlayVisible == true) {
            return true;
        }
        if (panelPopulationUpgradeVisible == true) {
            return true;
        }
        if (notEnoughMoneyPanelVisible == true) {
            return true;
        }
        if (notEnoughResourcesPanelVisible == true) {
            return true;
        }
        if (ratePanelVisible == true) {
            return true;
        }
        if (changeInitiativePanelVisible == true) {
            return true;
        }
        if (watchVideoPanelVisible == true) {
            return true;
        }
        if (speedUpPanelVisible == true) {
            return true;
        }
        if (shopPanelVisible == true) {
            return true;
        }
        if (messagePanelVisible == true) {
            return true;
        }
        if (gdprPanelVisible == true) {
            return true;
        }
        if (settingsPanelVisible == true) {
            return true;
        }
        if (replaceDataPanelVisible == true) {
            return true;
        }
        if (quitPanelVisible == true) {
            return true;
        }
        return false;
    }

    void EnableAndDisable() {
        // Activating and then deactivating each panel in one call lets one never active before run
        // its Awake and OnEnable now while ending up hidden.
        EnableAndDisable(panelLevelUpgrade.gameObject);
        EnableAndDisable(panelUnlockedBuildings.gameObject);
        EnableAndDisable(notEnoughMoneyPanel.gameObject);
        EnableAndDisable(changeInitiativePanel.gameObject);
        EnableAndDisable(watchVideoPanel.gameObject);
        EnableAndDisable(speedUpPanel.gameObject);
        EnableAndDisable(shopPanelCtrl.gameObject);
        EnableAndDisable(messagePanelCtrl.gameObject);
        EnableAndDisable(howToPlayPanelCtrl.gameObject);
        EnableAndDisable(gdprConsentCtrl.gameObject);
        EnableAndDisable(settingsPanelCtrl.gameObject);
        EnableAndDisable(replaceDataPanelCtrl.gameObject);
        // For the quit controller only its inner panel is toggled, and the controller object
        // itself is left active.
        EnableAndDisable(quitPanelCtrl.panel.gameObject);
        quitPanelCtrl.gameObject.SetActive(true);
        EnableAndDisable(notEnoughResourcesPanel.gameObject);
        EnableAndDisable(ratePanel.gameObject);

        EnableAndDisable(panelPopulationUpgrade.gameObject);
        EnableAndDisable(panelInfoChart.gameObject);
        EnableAndDisable(industryBuildingsPanel.gameObject);
        EnableAndDisable(residencyBuildingsPanel.gameObject);
        EnableAndDisable(servicesBuildingsPanel.gameObject);
        EnableAndDisable(servicesInfoPanel.gameObject);

        EnableAndDisable(goodInfoPanel.gameObject);
        EnableAndDisable(tutorialCtrl.gameObject);
        

        // These controllers are closed through their own Hide methods instead of the toggle.
        residencyCtrl.Hide();
        industryCtrl.Hide();
        servicesCtrl.Hide();
        landmarksCtrl.Hide();
        questsCtrl.Hide();
    }

    void EnableAndDisable(GameObject obj) {
        obj.SetActive(true);
        obj.SetActive(false);
    }

    public bool HaveEnoughPassports(int value) {
        // The passport check is inclusive, so having exactly the required amount is enough.
        if (value <= data.passports) {
            return true;
        }
        return false;
    }

    public bool HaveEnoughGoods(Needs allNeeds) {
        // Null or empty needs count as not satisfiable. Otherwise every need is checked without
        // stopping early, and any shortfall makes the result false.
        if (allNeeds == null) {
            return false;
        }
        if (allNeeds.needs.Count == 0) {
            return false;
        }
        bool _answer = true;
        for (int i = 0; i < allNeeds.needs.Count; i++) {
            if (HaveEnoughGood(allNeeds.needs[i]) == false) {
                _answer = false;
            }
        }
        return _answer;
    }

    public bool HaveEnoughGood(Need need) {
        // Resolves the need's name to a good and its id, then compares the stored count with the
        // requested count.
        if (need.count > data.GetGoodCount(data.GetGoodByName(need.name.ToString()).id)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Thin wrappers that invoke the given callback and pass its result back.
    /// </summary>
    public void RunAnotherFunctionHandlerVoid(FunctionToCallDelegateVoid function) {
        function();
    }

    public float RunAnotherFunctionHandlerFloat(FunctionToCallDelegateFloat function) {
        return function();
    }

    public delegate int FunctionToCallDelegateInt();
    public int RunAnotherFunctionHandlerInt(FunctionToCallDelegateInt function) {
        return function();
    }

    public delegate string FunctionToCallDelegateString();
    public string RunAnotherFunctionHandlerString(FunctionToCallDelegateString function) {
        return function();
    }

    public List<RaycastResult> RaycastMouse() {
        // Pointer id -1 is the id Unity's input module uses for the left mouse button. Every UI
        // hit under the cursor is logged with its depth, distance and index before the list is
        // returned.
        PointerEventData pointerData = new PointerEventData(EventSystem.current) {
            pointerId = -1
        };
        pointerData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerData, results);
        Debug.Log(results.Count);
        for (int i = 0; i < results.Count; i++) {
            Debug.Log(results[i].gameObject + "   " + results[i].depth + "   " + results[i].distance + "   " + results[i].index + "   " + results[i].worldNormal + "    " + results[i].worldPosition);
        }
        return results;
    }

    /// <summary>
    /// Matches only the exact GameObject hit, so a hit on a child of go does not count.
    /// </summary>
    public bool TouchedObject(GameObject go) {
        bool _answer = false;
        PointerEventData pointerData = new PointerEventData(EventSystem.current) {
            pointerId = -1
        };
        pointerData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerData, results);
        for (int i = 0; i < results.Count; i++) {
            if (results[i].gameObject == go) {
                return true;
            }
        }
        return _answer;
    }

    public Rect GetRealRectSize(GameObject go) {
        // Returns the rectangle of go's RectTransform adjusted to whole pixels on the main canvas;
        // go must have a RectTransform.
        return RectTransformUtility.PixelAdjustRect(go.GetComponent<RectTransform>(), canvas);
    }

    public void SetProgressString(string str) {
        // Each call appends one line, and the string is never cleared here.
        progressString += str + "\n";
    }

    public void ShareGameImage() {
        StartCoroutine(ShareGameImageCoroutine());
    }

    IEnumerator ShareGameImageCoroutine() {
        // ReadPixels must wait until the frame has finished rendering, or it would capture an
        // incomplete screen.
        yield return new WaitForEndOfFrame();
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();
        // The same file name in the temporary cache is overwritten on each share.
        string filePath = Path.Combine(Application.temporaryCachePath, "sharedimg.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);

        // The share text ends with gameURL, so changing that field changes the shared link.
        new NativeShare()
            .AddFile(filePath)
            .SetSubject("Business Magnate").SetText("Play 'Business Magnate: Craft, Build, Expand' on your phone or tablet! \n" + gameURL)
            .Share();
    }

    public void CollectPrizeFromMiniGame(int sceneIndex) {
        // Each queued reward is checked against every reward type with independent ifs. It updates
        // data, plays its fly animation where one exists, and records an event such as
        // "mini_game_2_money_500" on the server.
        for (int i = 0; i < wheelRewardsCtrl.Count; i++) {
            WheelGoodCtrl _wheelGoodCtrl = wheelRewardsCtrl[i];
            if (_wheelGoodCtrl.type == Settings.MiniGameReward.GOOD) {
                int _idGood = data.GetGoodIdByName(_wheelGoodCtrl.goodName);
                data.UpdateStorage(_idGood, _wheelGoodCtrl.goodCount);
                ShowGoodCollectedAnimation(_idGood, _wheelGoodCtrl.position);
                serverCtrl.RecordOnServer("mini_game_" + sceneIndex + "_" + _idGood + "_" + _wheelGoodCtrl.goodCount);
            }
            if (_wheelGoodCtrl.type == Settings.MiniGameReward.MONEY) {
                data.UpdateMoney(_wheelGoodCtrl.moneyCount);
                ShowMoneyCollectedAnimation(_wheelGoodCtrl.position);
                SoundsCtrl.instance.PlayGoodCollectSound();
                serverCtrl.RecordOnServer("mini_game_" + sceneIndex + "_money_" + _wheelGoodCtrl.moneyCount);
            }
            if (_wheelGoodCtrl.type == Settings.MiniGameReward.CRYSTAL) {
                data.UpdateCrystals(_wheelGoodCtrl.crystalCount);
                ShowCrystalCollectedAnimation(_wheelGoodCtrl.position);
                serverCtrl.RecordOnServer("mini_game_" + sceneIndex + "_diamonds_" + _wheelGoodCtrl.crystalCount);
                // Custom event - Analytics
                string eventName = "DiamondsCollected";
                var param = new Dictionary<string, object>();
                param.Add("MiniGame" + sceneIndex, _wheelGoodCtrl.crystalCount);
                Analytics.CustomEvent(eventName, param);
            }
            if (_wheelGoodCtrl.type == Settings.MiniGameReward.PASSPORT) {
                data.UpdatePassports(_wheelGoodCtrl.passportCount);
                ShowPassportsCollectedAnimation(_wheelGoodCtrl.position);
                serverCtrl.RecordOnServer("mini_game_" + sceneIndex + "_passports_" + _wheelGoodCtrl.passportCount);
            }
            if (_wheelGoodCtrl.type == Settings.MiniGameReward.STAR) {
                data.UpdateStars(_wheelGoodCtrl.starCount);
                ShowStarsCollectedAnimation(_wheelGoodCtrl.position);
                serverCtrl.RecordOnServer("mini_game_" + sceneIndex + "_stars_" + _wheelGoodCtrl.starCount);
            }
            if (_wheelGoodCtrl.type == Settings.MiniGameReward.TIME) {
                // The reward's time count is multiplied by 60 before it is added to the global
                // time bonus; the server record keeps the unmultiplied count.
                data.UpdateTimeGlobalBonus(_wheelGoodCtrl.timeCount * 60);
                serverCtrl.RecordOnServer("mini_game_" + sceneIndex + "_time_" + _wheelGoodCtrl.timeCount);
            }
        }

        // Replacing the static list ensures the same rewards are not granted twice on a later
        // call.
        wheelRewardsCtrl = new List<WheelGoodCtrl>();
    }

    public void RecordCompletedInitiative(Needs allNeeds) {
        if (allNeeds == null) {
            return;
        }
        if (allNeeds.needs.Count == 0) {
            return;
        }
        // Nothing is recorded until all tutorials have ended.
        if (TutorialCtrl.instance.EndOfAllTutorials() == false) {
            return;
        }
        string _str = "initiative_(";

        // Always writes three id:count slots, with N:N filling unused ones, and ignores needs
        // beyond the third. Example: one need of 6 of good 4, with 25 stars and 130 money, gives
        // "initiative_(4:6_N:N_N:N)_25_130".
        for (int i = 0; i < 3; i++) {
            if (i < allNeeds.needs.Count) {
                _str += data.GetGoodByName(allNeeds.needs[i].name.ToString()).id;
                _str += ":";
                _str += allNeeds.needs[i].count;
            }else{
                _str += "N";
                _str += ":";
                _str += "N";
            }
            if (i < 2) {
                _str += "_";
            }else{
                _str += ")_";
            }
        }
        _str += allNeeds.stars;
        _str += "_";
        _str += allNeeds.money;
        serverCtrl.RecordOnServer(_str);
    }
}
