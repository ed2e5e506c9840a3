/*
 * Checks the production side of the running game: opening sections from the left bar, building,
 * revealing and speeding up production buildings, and putting goods into slots and collecting
 * them. It also covers paying money or goods shortfalls with crystals, production-time boosts,
 * speed-up cost tiers and the storage capacity limit. Small static helpers wrap GameCtrl,
 * TestGame.Data and the production ScriptableObjects. They also mark buildings built, end the
 * tutorials, and open a not-built building's page as the production view does. Slot actions are
 * sent through SceneParts.Contact with a Unity message name such as OnTriggerEnter2D or
 * OnMouseUpAsButton, and the tests then read storage, stars, crystals and slot data.
 */
using TMPro;
using UnityEngine;
using Xunit;

[Collection("game")]
public class ProductionTests
{
    static GameCtrl Game { get { return GameCtrl.instance; } }
    static DataCtrl Data { get { return TestGame.Data; } }
    /// <summary>
    /// Build data of the production buildings (buildTime, cost, slotCost, stars, money), indexed
    /// like Data.buildingsProduction.
    /// </summary>
    static BuildingProductionSO[] Buildings { get { return ScriptableObjects.instance.buildingsProduction; } }

    /// <summary>
    /// Looks up a good's storage index by its name.
    /// </summary>
    static int Good(string _name) { return Data.GetGoodIdByName(_name); }

    static void EndTutorials()
    {
        // Sets the tutorial index to 99 and initializes "allTutorials" again. StorageCapacity
        // relies on this to see a later tutorial start.
        Data.tutorialIndexes.indexAllTutorials = 99;
        Game.tutorialCtrl.InitTutorials("allTutorials");
    }

    /// <summary>
    /// Marks a production building built at level 1 and revealed, without running its build.
    /// </summary>
    static void Built(int _building)
    {
        Data.buildingsProduction[_building].level = 1;
        Data.buildingsProduction[_building].revealed = true;
    }

    /// <summary>The not-built area of a production building whose predecessors are built, as the production view opens it.</summary>
    static void OpenNotBuilt(int _building)
    {
        // Every lower-indexed building is built first. One timer update then picks up the changes
        // before the page is opened.
        for (int i = 0; i < _building; i++) {
            Built(i);
        }
        TimerCtrl.instance.DoUpdate();
        Game.selectedTop = _building;
        Game.notBuiltAreaCtrl.Init(Buildings[_building]);
    }

    /// <summary>
    /// Slots are the slots area's children in order, so index 0 is the first slot.
    /// </summary>
    static SlotCtrl Slot(int _index) { return Game.slotsAreaCtrl.transform.GetChild(_index).GetComponent<SlotCtrl>(); }

    [Fact]
    public void J9_OpenASection()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarLabels(); SceneParts.ProductionTopBar(); SceneParts.BuildingFade(); SceneParts.BuildNeedRow(); });
        // The log length is taken now, so only lines written during this test are searched for
        // exceptions.
        int _from = TestGame.Log.Length;
        Game.leftBarCtrl.ItemClicked(0);
        TestGame.Frames(2);
        Assert.Equal(0, Game.selectedLeft);
        Assert.Equal(0, Game.selectedTop);
        Assert.Equal("Building Materials Store", TestGame.Find<TitleAreaCtrl>().txt_title.text);
        Assert.True(Game.notBuiltAreaCtrl.gameObject.activeInHierarchy);

        Game.leftBarCtrl.ItemClicked(1);
        TestGame.Frames(2);
        Assert.Equal(1, Game.selectedLeft);
        Assert.True(Game.industryCtrl.gameObject.activeInHierarchy);
        Assert.False(TestGame.Find<TopBarCtrl>().gameObject.activeSelf);
        Transform _industryButton = Game.leftBarCtrl.buttonsGO.transform.GetChild(2);  // the bar lists residency before industry
        // The industry button's label takes the highlighted menu color.
        Assert.Equal(GF.HexToColor(MenuTextColor.color_highlighted), _industryButton.Find("text").GetComponent<TMP_Text>().color);
        Assert.DoesNotContain("Exception", TestGame.Log.Substring(_from));
    }

    [Fact]
    public void J10_BuildAProductionBuilding()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.BuildNeedRow(); });
        Data.storage[Good("Blueprint")].count = 2;
        OpenNotBuilt(1);
        Game.notBuiltAreaCtrl.productionBuildingsTitleCtrl.BuildClicked();
        // Building 1 costs one Blueprint here: two become one. Its timer starts at the full
        // buildTime and the progress bar shows.
        Assert.Equal(1, Data.storage[Good("Blueprint")].count);
        Assert.Equal(Buildings[1].buildTime, Data.buildingsProduction[1].timeLeft);
        Assert.True(Game.notBuiltAreaCtrl.progress.activeSelf);
    }

    [Fact]
    public void J11_RevealAProductionBuilding()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.BuildingFade(); SceneParts.ProductionSlots(); });
        // a building that unlocks none leaves no panel open
        Game.panelUnlockedBuildings.Show(Buildings[13]);
        Assert.False(Game.ArePanelsOpen());

        // At level 1 but not yet revealed, revealing pays the building's stars and money and opens
        // the unlocked-buildings panel.
        Data.buildingsProduction[0].level = 1;
        Game.notBuiltAreaCtrl.Init(Buildings[0]);
        int _stars = Data.stars, _money = Data.money;
        Game.notBuiltAreaCtrl.RevealBuilding();
        Assert.True(Data.buildingsProduction[0].revealed);
        Assert.Equal(_stars + Buildings[0].stars, Data.stars);
        Assert.Equal(_money + Buildings[0].money, Data.money);
        Assert.True(Game.panelUnlockedBuildingsVisible);
    }

    [Fact]
    public void J12_ProduceAGood()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.BuildingFade(); SceneParts.GoodsRow(); SceneParts.ProductionSlots(); });
        EndTutorials();
        Built(0);
        Built(1);
        // Unlocking the first top slot and giving one Metal lets Beverage be produced. The good
        // dropped is the goods area's first child.
        Data.buildingsProduction[1].topSlots[0].locked = false;
        Data.storage[Good("Metal")].count = 1;
        Game.selectedTop = 1;
        Game.middleAreaCtrl.Populate();
        TestGame.RunFor(0.2);
        Collider2D _beverage = Game.goodsAreaCtrl.transform.GetChild(0).GetComponent<Collider2D>();
        // The collider entering slot 0 starts production. The Metal is spent and the bottom slot
        // gets Beverage with the starting time.
        SceneParts.Contact(Slot(0), "OnTriggerEnter2D", _beverage);
        Assert.Equal(0, Data.storage[Good("Metal")].count);
        Assert.Equal(Settings.Goods.Beverage, Data.buildingsProduction[1].bottomSlots[0].goodName);
        Assert.Equal(Game.timeForBuildingWhenStarting, Data.buildingsProduction[1].bottomSlots[0].timeLeft);
    }

    [Fact]
    public void J13_CollectFinishOrUnlockASlot()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.BuildingFade(); SceneParts.ProductionSlots(); });
        EndTutorials();
        Built(0);
        // Slot 0 holds a finished Metal, slot 1 holds Concept with 70 seconds left, and slot 2 is
        // still locked.
        TimerCtrl.instance.SetGoodName(0, 0, Settings.Goods.Metal);
        TimerCtrl.instance.SetGoodName(0, 1, Settings.Goods.Concept);
        TimerCtrl.instance.SetTimeForNewGood(0, 1, 70);
        Game.middleAreaCtrl.Populate();
        int _stars = Data.stars;

        // Tapping a finished good moves it to storage, adds one star and empties the slot.
        SceneParts.Contact(Slot(0), "OnMouseUpAsButton");
        Assert.Equal(1, Data.storage[Good("Metal")].count);
        Assert.Equal(_stars + 1, Data.stars);
        Assert.Equal(Settings.Goods.None, Data.buildingsProduction[0].bottomSlots[0].goodName);

        SceneParts.Contact(Slot(1), "OnMouseUpAsButton");
        // Tapping the unfinished slot finishes it for one crystal: 20 - 1 = 19.
        Assert.Equal(19, Data.crystals);
        Assert.Equal(0, Data.buildingsProduction[0].bottomSlots[1].timeLeft);

        SceneParts.Contact(Slot(2), "OnMouseUpAsButton");
        // Tapping the locked slot unlocks it for slotCost[2] crystals.
        Assert.Equal(19 - Buildings[0].slotCost[2], Data.crystals);
        Assert.False(Data.buildingsProduction[0].bottomSlots[2].locked);

        // a bonus already beyond the good's time: ready at once
        TimerCtrl.instance.AddGoodBonusTime(0, 0, 100);
        // The 100 bonus seconds are added before the good and its 70-second time are set, and they
        // still count.
        TimerCtrl.instance.SetGoodName(0, 0, Settings.Goods.Metal);
        TimerCtrl.instance.SetTimeForNewGood(0, 0, 70);
        Assert.True(TimerCtrl.instance.CanBeCollected(0, 0));
    }

    [Fact]
    public void J20_SpeedUpABuild()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.FlyingRewards(); SceneParts.BuildingFade(); SceneParts.ProductionSlots(); });
        // 2000 seconds of build time cost 3 crystals. Paying takes 20 down to 17 and finishes and
        // reveals the building at once.
        TimerCtrl.instance.SetTimeForNewProductionBuilding(0, 2000);
        TimerCtrl.instance.DoUpdate();
        Game.notBuiltAreaCtrl.Init(Buildings[0]);
        Game.notBuiltAreaCtrl.CompleteBuildingClicked();
        Assert.True(Game.speedUpPanelVisible);
        Assert.Equal("3", Game.speedUpPanel.txt_cost.text);

        Game.speedUpPanel.CrystalsClicked();
        Assert.Equal(17, Data.crystals);
        Assert.Equal(1, Data.buildingsProduction[0].level);
        Assert.True(Data.buildingsProduction[0].revealed);
    }

    [Fact]
    public void J21_PayAShortfallWithCrystals()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.IndustryTiles(1); });
        // 200 money is short of the first industry building's price, so the not-enough-money panel
        // opens. Paying with crystals costs 18 of 20, spends the 200 and starts the build.
        Data.money = 200;
        Game.industryCtrl.Show();
        Game.industryBuildingsPanel.buildingsGO.transform.GetChild(0).GetComponent<IndustryBuildingCtrl>().BuildClicked();
        Assert.True(Game.notEnoughMoneyPanelVisible);

        Game.notEnoughMoneyPanel.CrystalClicked();
        Assert.Equal(20 - 18, Data.crystals);
        Assert.Equal(0, Data.money);
        Assert.True(Data.buildingsIndustry[0].timeLeft > 0);
        Assert.False(Game.notEnoughMoneyPanelVisible);
    }

    [Fact]
    public void J22_BuyMissingGoods()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.BuildNeedRow(); SceneParts.MissingGoodsRows(); });
        // Building 1 is opened without adding Blueprints, so the build click shows the
        // not-enough-resources panel.
        OpenNotBuilt(1);
        Game.notBuiltAreaCtrl.productionBuildingsTitleCtrl.BuildClicked();
        Assert.True(Game.notEnoughResourcesPanelVisible);

        Game.notEnoughResourcesPanel.needsGO.transform.GetChild(0).GetComponent<NeedNotEnoughResourcesPrefab>().CrystalClicked();
        // Buying the missing Blueprints costs the good's starsReward in crystals. It leaves
        // exactly the building's cost in storage, which is enough for the need row.
        Assert.Equal(20 - Data.GetGoodSO(Good("Blueprint")).starsReward, Data.crystals);
        Assert.Equal(Buildings[1].cost, Data.storage[Good("Blueprint")].count);
        Assert.False(Game.notEnoughResourcesPanelVisible);
        Assert.True(Game.notBuiltAreaCtrl.productionBuildingsTitleCtrl.need.GetComponent<NeedBuildingPrefab>().HaveEnough());
    }

    [Fact]
    public void ProductionTimeWithBoostsAndItsFloor()
    {
        TestGame.Start();
        // Boost setup: CoffeeShop at level 2, Bistro at level 1, every service at level 2 and the
        // BusinessCenter at level 3. UpdateBoosters then recomputes the boosts.
        Built(0);
        Built(1);
        BuildingsIndustry _coffeeShop = Data.GetBuildingIndustryDataByName("CoffeeShop");
        _coffeeShop.level = 2;
        _coffeeShop.revealed = true;
        BuildingsIndustry _bistro = Data.GetBuildingIndustryDataByName("Bistro");
        _bistro.level = 1;
        _bistro.revealed = true;
        foreach (BuildingsServices _service in Data.buildingsServices) {
            _service.level = 2;
            _service.revealed = true;
        }
        BuildingsLandmarks _businessCenter = Data.GetBuildingLandmarksDataByName("BusinessCenter");
        _businessCenter.level = 3;
        _businessCenter.revealed = true;
        Game.UpdateBoosters();
        // 16.5% off 100 is 83.5, which comes out as 83.
        Assert.Equal(83, Game.GetNewTimeGood(100, "FoodSupplyStore"));  // 5.5% + 5% by its industry, 3 x 2% by the Business Center
        // BuildingMaterialsStore gets only the Business Center's 6%.
        Assert.Equal(94, Game.GetNewTimeGood(100, "BuildingMaterialsStore"));
        // 16.5% off 35 would leave about 29. The expected 30 is the floor the test's name refers
        // to.
        Assert.Equal(30, Game.GetNewTimeGood(35, "FoodSupplyStore"));

        foreach (BuildingsServices _service in Data.buildingsServices) {
            _service.level = 1;
        }
        Game.UpdateBoosters();
        Assert.Equal(84, Game.GetNewTimeGood(100, "FoodSupplyStore"));  // industry counts up to the weakest service level
    }

    [Fact]
    public void SpeedUpCostTiers()
    {
        TestGame.Start(null, SceneParts.LeftBarButtons);
        // Cost tiers: 0 seconds gives -1, up to 30 seconds is free, 31 costs 1, 451 costs 2, 10800
        // costs 9 and 10801 costs 10.
        Assert.Equal(-1, Game.GetCostForTimers(0));
        Assert.Equal(0, Game.GetCostForTimers(30));
        Assert.Equal(1, Game.GetCostForTimers(31));
        Assert.Equal(2, Game.GetCostForTimers(451));
        Assert.Equal(9, Game.GetCostForTimers(10800));
        Assert.Equal(10, Game.GetCostForTimers(10801));

        float _left = 20;
        // The panel reads the time left through the lambda, so changing _left and calling DoUpdate
        // prices it again. 20 seconds shows FREE, 4000 shows 6, and 0 closes the panel.
        Game.speedUpPanel.Show(0, () => _left, null, null, "building_boost");
        Assert.Equal("FREE", Game.speedUpPanel.txt_cost.text);
        _left = 4000;
        TimerCtrl.instance.DoUpdate();
        Assert.Equal("6", Game.speedUpPanel.txt_cost.text);
        _left = 0;
        TimerCtrl.instance.DoUpdate();
        Assert.False(Game.speedUpPanelVisible);
    }

    [Fact]
    public void StorageCapacity()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.FlyingRewards(); SceneParts.StorageFullIcon(); SceneParts.BuildingFade(); SceneParts.ProductionSlots(); });
        EndTutorials();
        Built(0);
        // Filling storage to goodsCapacity with Produce blocks collecting. The Metal stays in the
        // slot, no star is paid and the capacity tutorial starts.
        Data.storage[Good("Produce")].count = Data.goodsCapacity;
        TimerCtrl.instance.SetGoodName(0, 0, Settings.Goods.Metal);
        Game.middleAreaCtrl.Populate();
        int _stars = Data.stars;
        SceneParts.Contact(Slot(0), "OnMouseUpAsButton");
        Assert.Equal(0, Data.storage[Good("Metal")].count);
        Assert.Equal(_stars, Data.stars);
        Assert.Equal(Settings.Goods.Metal, Data.buildingsProduction[0].bottomSlots[0].goodName);
        Assert.False(Game.tutorialCtrl.EndOfTutorial());  // the capacity tutorial has started

        // One free place is enough for the collect to go through.
        Data.storage[Good("Produce")].count--;
        SceneParts.Contact(Slot(0), "OnMouseUpAsButton");
        Assert.Equal(1, Data.storage[Good("Metal")].count);

        // After one timer update, both values set here read 400.
        Data.maxCapacity = 500;
        Data.goodsCapacity = 450;
        TimerCtrl.instance.DoUpdate();
        Assert.Equal(400, Data.maxCapacity);
        Assert.Equal(400, Data.goodsCapacity);
    }
}
