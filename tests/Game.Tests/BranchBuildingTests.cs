using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class BranchBuildingTests
{
    /// <summary>
    /// The tests pair the n-th result with building n in DataCtrl, for example _tiles[15] with
    /// buildingsIndustry[15], so they rely on the components coming back in child order.
    /// </summary>
    static T[] Tiles<T>(GameObject _container) where T : Component { return _container.GetComponentsInChildren<T>(); }

    /// <summary>
    /// The need is 2 Metal, worth 12 stars and 150 money, as the initiative tests show: storage
    /// goes from 5 to 3, stars to 12 and money up by 150.
    /// </summary>
    static Needs TwoMetal()
    {
        Needs _needs = new Needs();
        _needs.AddNeed(Settings.Goods.Metal, 2, 12, 150);
        return _needs;
    }

    static int Metal { get { return TestGame.Data.GetGoodCount(TestGame.Data.GetGoodIdByName("Metal")); } }

    [Fact]
    public void J14_BuildOrUpgradeAnIndustryBuilding()
    {
        // Sixteen tiles are built so that _tiles[15], the last one, exists.
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.IndustryTiles(16); });
        DataCtrl _data = TestGame.Data;
        // Building 1 is set to an already built, revealed level so that it offers an upgrade
        // rather than a build.
        _data.buildingsIndustry[1].level = 1.1f;
        _data.buildingsIndustry[1].revealed = true;
        _data.passports = 20;
        GameCtrl.instance.industryCtrl.Show();
        IndustryBuildingCtrl[] _tiles = Tiles<IndustryBuildingCtrl>(GameCtrl.instance.industryBuildingsPanel.buildingsGO);
        int _money = _data.money;
        // Build and upgrade costs add up: 500 for the build, then 1500 more for the upgrade. A
        // positive timeLeft shows that construction started.
        _tiles[0].BuildClicked();
        Assert.Equal(_money - 500, _data.money);
        Assert.True(_data.buildingsIndustry[0].timeLeft > 0);

        _tiles[1].UpgradeClicked();
        Assert.Equal(_money - 500 - 1500, _data.money);
        Assert.True(_data.buildingsIndustry[1].timeLeft > 0);

        // The last tile is paid in passports rather than money: 20 go down to 15.
        _tiles[15].BuildClicked();
        Assert.Equal(15, _data.passports);
        Assert.True(_data.buildingsIndustry[15].timeLeft > 0);
    }

    [Fact]
    public void J15_RevealABuiltBuilding()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.FlyingRewards(); SceneParts.IndustryTiles(1); SceneParts.ResidencyTiles(1); });
        DataCtrl _data = TestGame.Data;
        // Every service is made built and revealed before the two reveals below.
        foreach (BuildingsServices _service in _data.buildingsServices) {
            _service.level = 1;
            _service.revealed = true;
        }
        _data.buildingsIndustry[0].level = 1;
        _data.buildingsResidency[0].level = 1;
        GameCtrl.instance.industryCtrl.Show();
        Tiles<IndustryBuildingCtrl>(GameCtrl.instance.industryBuildingsPanel.buildingsGO)[0].RevealBuilding();
        Assert.True(_data.buildingsIndustry[0].revealed);
        // Each reveal is expected to give 10 stars, so the count goes from 0 to 10 here and to 20
        // after the residence.
        Assert.Equal(10, _data.stars);
        Assert.True(GameCtrl.instance.boosters.taxBoost > 0);

        GameCtrl.instance.residencyCtrl.Show();
        Tiles<ResidencyBuildingCtrl>(GameCtrl.instance.residencyBuildingsPanel.buildingsGO)[0].RevealBuilding();
        Assert.True(_data.buildingsResidency[0].revealed);
        Assert.Equal(20, _data.stars);
        // Population grows over frames, not at once, so the test runs the player until it reaches
        // 10 or the limit of 2 given to RunUntil runs out.
        Assert.True(TestGame.RunUntil(() => _data.population == 10, 2));
    }

    [Fact]
    public void J16_IndustryInitiative()
    {
        // IndustryNeedRows supplies the rows that the details view fills from the building's
        // needs.
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.FlyingRewards(); SceneParts.IndustryTiles(1); SceneParts.IndustryNeedRows(); });
        DataCtrl _data = TestGame.Data;
        _data.buildingsIndustry[0].level = 1;
        _data.buildingsIndustry[0].revealed = true;
        // Storage holds 5 Metal against a need of 2, so completing the initiative can pay it and
        // leave 3.
        _data.buildingsIndustry[0].needs = TwoMetal();
        _data.UpdateStorage(_data.GetGoodIdByName("Metal"), 5);
        int _money = _data.money;
        GameCtrl.instance.industryCtrl.Show();
        // Details must be opened first: CompleteInitiative acts on the building that this opened
        // in industryBuildingsTitle.
        Tiles<IndustryBuildingCtrl>(GameCtrl.instance.industryBuildingsPanel.buildingsGO)[0].DetailsClicked();
        GameCtrl.instance.industryBuildingsTitle.CompleteInitiative();
        // Completing gives the need's rewards and moves the building from level 1 to 1.1.
        Assert.Equal(3, Metal);
        Assert.Equal(12, _data.stars);
        Assert.Equal(_money + 150, _data.money);
        Assert.Equal(1.1f, _data.buildingsIndustry[0].level);
    }

    [Fact]
    public void J17_BuildOrUpgradeAResidence()
    {
        // A residence build is expected to cost 200.
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.ResidencyTiles(1); });
        DataCtrl _data = TestGame.Data;
        GameCtrl.instance.residencyCtrl.Show();
        int _money = _data.money;
        ResidencyBuildingCtrl _tile = Tiles<ResidencyBuildingCtrl>(GameCtrl.instance.residencyBuildingsPanel.buildingsGO)[0];
        _tile.BuildClicked();
        Assert.Equal(_money - 200, _data.money);
        Assert.True(_data.buildingsResidency[0].timeLeft > 0);
        // an early level builds in the starting time, and the bar spans it
        TestGame.Frames(1);
        // The slider's value is expected to stay between 0 and 1 one frame after the build starts.
        Assert.Equal(GameCtrl.instance.timeForBuildingWhenStarting, _tile.slider_time.maxValue);
        Assert.InRange(_tile.slider_time.value, 0f, 1f);
    }

    [Fact]
    public void J18_BuildOrUpgradeAService()
    {
        // A service build is expected to cost 500, like an industry build.
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.ServicesTiles(1); });
        DataCtrl _data = TestGame.Data;
        GameCtrl.instance.servicesCtrl.Show();
        int _money = _data.money;
        Tiles<ServicesBuildingCtrl>(GameCtrl.instance.servicesBuildingsPanel.buildingsGO)[0].BuildClicked();
        Assert.Equal(_money - 500, _data.money);
        Assert.True(_data.buildingsServices[0].timeLeft > 0);
    }

    [Fact]
    public void J19_ServicesInitiative()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.FlyingRewards(); SceneParts.ServicesTiles(1); SceneParts.ServicesNeedRows(); });
        DataCtrl _data = TestGame.Data;
        _data.buildingsServices[0].level = 1;
        _data.buildingsServices[0].revealed = true;
        _data.buildingsServices[0].needs = TwoMetal();
        _data.UpdateStorage(_data.GetGoodIdByName("Metal"), 5);
        int _money = _data.money;
        GameCtrl.instance.servicesCtrl.Show();
        Tiles<ServicesBuildingCtrl>(GameCtrl.instance.servicesBuildingsPanel.buildingsGO)[0].DetailsClicked();
        // This follows the same path as the industry initiative, through servicesBuildingsTitle
        // and the services need rows.
        GameCtrl.instance.servicesBuildingsTitle.CompleteInitiative();
        Assert.Equal(3, Metal);
        Assert.Equal(12, _data.stars);
        Assert.Equal(_money + 150, _data.money);
        Assert.Equal(1.1f, _data.buildingsServices[0].level);
    }

    [Fact]
    public void SubLevelsReadTheSameInACommaCulture()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.LeftBarButtons(); SceneParts.IndustryTiles(1); SceneParts.ResidencyTiles(1); SceneParts.ServicesTiles(1); });
        DataCtrl _data = TestGame.Data;
        // Every check here is made inside InCommaCulture. Any step that formats or parses a level
        // with the current culture would show up as a hidden upgrade button or a wrong bar bound.
        TestGame.InCommaCulture(() => {
            // the end of level 2 offers the upgrade
            _data.buildingsIndustry[0].level = 2.2f;
            _data.buildingsResidency[0].level = 2.2f;
            _data.buildingsServices[0].level = 2.1f;
            GameCtrl.instance.industryCtrl.Show();
            Assert.True(Tiles<IndustryBuildingCtrl>(GameCtrl.instance.industryBuildingsPanel.buildingsGO)[0].btn_upgrade.gameObject.activeSelf);
            GameCtrl.instance.residencyCtrl.Show();
            Assert.True(Tiles<ResidencyBuildingCtrl>(GameCtrl.instance.residencyBuildingsPanel.buildingsGO)[0].btn_upgrade.gameObject.activeSelf);
            // within level 2 the bar spans 2 to 2.2, the end of the level
            GameCtrl.instance.servicesCtrl.Show();
            ServicesBuildingCtrl _service = Tiles<ServicesBuildingCtrl>(GameCtrl.instance.servicesBuildingsPanel.buildingsGO)[0];
            Assert.Equal(2.2f, _service.slider.maxValue);
            _data.buildingsServices[0].level = 2.2f;
            GameCtrl.instance.servicesCtrl.Show();
            Assert.True(_service.btn_upgrade.gameObject.activeSelf);

            // LevelMaxProduction is only called, with no assert, so it must run without throwing.
            TimeBonusButtons _buttons = TestGame.Find<TimeBonusButtons>();
            _buttons.LevelMaxProduction();
            _data.buildingsIndustry[0].level = 1;
            // Industry at level 1 is expected to jump to 1.1, the end of that level.
            _buttons.LevelMaxIndustry();
            Assert.Equal(1.1f, _data.buildingsIndustry[0].level);
        });
    }

    [Fact]
    public void ResidenceLockedUntilItsProductionBuildingIsRevealed()
    {
        // Only four residency tiles are set up, with no other scene parts.
        TestGame.Start(null, () => SceneParts.ResidencyTiles(4));
        GameCtrl.instance.residencyCtrl.Show();
        ResidencyBuildingCtrl[] _tiles = Tiles<ResidencyBuildingCtrl>(GameCtrl.instance.residencyBuildingsPanel.buildingsGO);
        // Tile 2 can be built, but tile 3 is locked and names "Food Supply Store" as its
        // requirement.
        Assert.True(_tiles[2].btn_build.gameObject.activeSelf);
        Assert.False(_tiles[3].btn_build.gameObject.activeSelf);
        Assert.True(_tiles[3].img_lock.activeSelf);
        Assert.Contains("Food Supply Store", _tiles[3].txt_requirement.text);

        // Revealing production building 1 lifts that lock.
        TestGame.Data.buildingsProduction[1].revealed = true;
        // The same _tiles array is read again, so Show is expected to refresh the existing tiles
        // in place rather than replace them.
        GameCtrl.instance.residencyCtrl.Show();
        Assert.True(_tiles[3].btn_build.gameObject.activeSelf);
        Assert.False(_tiles[3].img_lock.activeSelf);
    }

    /// <summary>
    /// Builds test goods that give the same money each and different star rewards.
    /// </summary>
    static List<GoodSO> Goods(int _count, int _money)
    {
        List<GoodSO> _goods = new List<GoodSO>();
        for (int i = 0; i < _count; i++) {
            GoodSO _good = ScriptableObject.CreateInstance<GoodSO>();
            // Names start at enum value 1, so Goods(3, 100) makes goods 1, 2 and 3 with star
            // rewards 10, 11 and 12.
            _good.name = (Settings.Goods)(i + 1);
            _good.starsReward = 10 + i;
            _good.money = _money;
            _goods.Add(_good);
        }
        return _goods;
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void InitiativeRequestsKeepTheirRules(int _nr)
    {
        TestGame.Start();
        GameCtrl _game = GameCtrl.instance;
        // At the starting level a single request asks for between 1 and 5 goods.
        Vector2Int _window = _game.GetMinMaxGoodsByLevel();
        Assert.Equal(new Vector2Int(1, 5), _window);
        // The same call is checked 30 times, so any variation in the picks from run to run must
        // still keep these rules. There must be exactly _nr requests, their stars must add up to
        // 30, each count must stay in the window, and no good may repeat.
        for (int k = 0; k < 30; k++) {
            Needs _needs = _game.GetAllQuestsByStars(_nr, 30, 1.2f, Goods(3, 100), "money");
            Assert.Equal(_nr, _needs.needs.Count);
            Assert.Equal(30, _needs.needs.Sum(n => n.stars));
            Assert.All(_needs.needs, n => Assert.InRange(n.count, _window.x, _window.y));
            Assert.Equal(_nr, _needs.needs.Select(n => n.name).Distinct().Count());
        }
        // With one good offered, only one request comes back even when _nr is 2 or 3.
        List<GoodSO> _offered = Goods(1, 100);
        Assert.Single(_game.GetAllQuestsByStars(_nr, 30, 1f, _offered, "money").needs);
        // The caller's list must still hold its one good afterwards.
        Assert.Single(_offered);
        // With "passports", cheap goods (money 10) give a money value equal to _nr, for example 3
        // when _nr is 3. Costly goods (money 10000) must give a value from 30 to 39.
        Needs _small = _game.GetAllQuestsByStars(_nr, 30, 1f, Goods(3, 10), "passports");
        Assert.Equal(_nr, _small.money);
        Assert.InRange(_game.GetAllQuestsByStars(_nr, 30, 1f, Goods(3, 10000), "passports").money, 30, 39);
    }
}
