/*
 * Exercises the landmark pages of the running game: building the City Hall and finishing it with
 * the global time bonus, collecting City Hall tax, collecting an achievement reward, delivering
 * goods to the Airport and starting the Stadium. Each test starts a game with the scene parts its
 * page needs and sets the required levels, stars and storage on TestGame.Data. It then selects the
 * landmark through GameCtrl.selectedTop and calls landmarksCtrl.Init before pressing the page's
 * button. BuiltCityHall and OpenLandmark hold the shared setup.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[Collection("game")]
public class LandmarkTests
{
    [Fact]
    public void J23_BuildCityHall()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.CityHallCollectButton(); });
        TestGame.RunFor(1.2);
        BuildingsLandmarks _hall = TestGame.Data.buildingsLandmarks[0];
        GameCtrl.instance.selectedTop = 0;
        GameCtrl.instance.landmarksCtrl.Init();
        TestGame.Find<LandmarkCityHallCtrl>().BuildClicked();
        // Building sets a 60-second timer. Adding 60 seconds to timeGlobalBonus covers it, and two
        // frames later the hall is at level 1.
        Assert.Equal(60, _hall.timeLeft);
        TestGame.Data.timeGlobalBonus += 60;
        TestGame.Frames(2);
        Assert.Equal(1f, _hall.level);
    }

    /// <summary>
    /// Starts a game with a built, revealed City Hall and returns the page's bottom bar, which
    /// collects the tax. The hall's last tax collection lies the given number of seconds before
    /// timeElapsed.
    /// </summary>
    static LandmarkCityHallBuildingsBottomBarCtrl BuiltCityHall(int _secondsSinceCollect)
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.CityHallCollectButton(); SceneParts.FlyingRewards(); });
        TestGame.RunFor(1.2);
        BuildingsLandmarks _hall = TestGame.Data.buildingsLandmarks[0];
        _hall.level = 1f;
        _hall.revealed = true;
        // Moving timeAtLastTaxCollect back by the given seconds stands for that much waiting since
        // the last collection.
        TestGame.Data.timeAtLastTaxCollect = TestGame.Data.timeElapsed - _secondsSinceCollect;
        GameCtrl.instance.selectedTop = 0;
        GameCtrl.instance.landmarksCtrl.Init();
        return TestGame.Find<LandmarkCityHallBuildingsBottomBarCtrl>();
    }

    [Fact]
    public void J24_CollectCityHallTax()
    {
        // 21600 seconds is a quarter of an 86400-second day.
        LandmarkCityHallBuildingsBottomBarCtrl _bar = BuiltCityHall(21600);
        int _money = TestGame.Data.money;
        _bar.CollectClicked();
        // a quarter of level 1's 5000 a day, plus 2500 before the first collection
        Assert.Equal(_money + 1250 + 2500, TestGame.Data.money);
        // Collecting moves the last-collect time up to the current timeElapsed.
        Assert.Equal(TestGame.Data.timeElapsed, TestGame.Data.timeAtLastTaxCollect);
    }

    [Fact]
    public void J25_CollectAnAchievementReward()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.AchievementRows(); });
        DataCtrl _data = TestGame.Data;
        // totalStars[2] puts the player at level 3. Together with landmark 1 being built and 10000
        // money collected, this leaves achievement 39's row with its collect button showing.
        _data.stars = LevelCtrl.instance.totalStars[2];
        _data.buildingsLandmarks[1].level = 1f;
        _data.buildingsLandmarks[1].revealed = true;
        _data.SetMoneyCollected(10000);
        TestGame.RunFor(1.2);
        GameCtrl.instance.selectedTop = 1;
        GameCtrl.instance.landmarksCtrl.Init();
        TestGame.RunFor(1.5);
        Achievements _achievement = _data.achievements[39];
        // The achievement's row is found by matching its description text among all rows, inactive
        // ones included.
        AchievementCtrl _row = System.Array.Find(TestGame.Find<LandmarkAchievementsCtrl>().container.GetComponentsInChildren<AchievementCtrl>(true), r => r.txt_description.text == _achievement.description);
        Assert.True(_row.btn_collect.activeSelf);
        int _crystals = _data.crystals;
        _row.CollectClicked();
        // Collecting pays the achievement's reward in crystals and marks it collected.
        Assert.Equal(_crystals + _achievement.reward, _data.crystals);
        Assert.True(_achievement.collected);
    }

    [Fact]
    public void CityHallTax_BonusOnlyBeforeFirstCollect_CappedAtADay()
    {
        // No time has passed since the hall was built, yet the collect button shows, since the
        // first collection carries the 2500 bonus.
        LandmarkCityHallBuildingsBottomBarCtrl _bar = BuiltCityHall(0);
        Assert.True(_bar.btn_collect.activeSelf);
        _bar.CollectClicked();
        TestGame.Frames(2);
        // After that collection and two frames with no time passed, the button is hidden.
        Assert.False(_bar.btn_collect.activeSelf);
        int _money = TestGame.Data.money;
        // Three days later, DoUpdate refreshes the bar and collecting pays 5000. That is one day's
        // tax for level 1 and no first-collect bonus.
        TestGame.Data.timeAtLastTaxCollect = TestGame.Data.timeElapsed - 3 * 86400;
        _bar.DoUpdate();
        _bar.CollectClicked();
        Assert.Equal(_money + 5000, TestGame.Data.money);
    }


    /// <summary>Opens the named landmark's page (its asset id) at player level 8.</summary>
    static BuildingsLandmarks OpenLandmark(string _name)
    {
        // totalStars[7] is the star total for level 8. 1.2 seconds of play follow before the page
        // is selected by the landmark's id.
        TestGame.Data.stars = LevelCtrl.instance.totalStars[7];
        TestGame.RunFor(1.2);
        GameCtrl.instance.selectedTop = TestGame.Data.GetLandmarksBuildingIdByName(_name);
        GameCtrl.instance.landmarksCtrl.Init();
        return TestGame.Data.GetBuildingLandmarksDataByName(_name);
    }

    [Fact]
    public void J26_AirportDelivery()
    {
        TestGame.Start(null, () => { SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.LandmarkNeedRows(); });
        DataCtrl _data = TestGame.Data;
        int _metal = _data.GetGoodIdByName("Metal"), _produce = _data.GetGoodIdByName("Produce");
        // Six Metal and five Produce: the delivery takes five of each, leaving one Metal and no
        // Produce, and adds 2 x 10 stars.
        _data.storage[_metal].count = 6;
        _data.storage[_produce].count = 5;
        BuildingsLandmarks _airport = OpenLandmark("Airport");
        int _stars = _data.stars;
        TestGame.Find<LandmarkAirportCtrl>().DeliverClicked();
        Assert.Equal(1, _data.storage[_metal].count);
        Assert.Equal(0, _data.storage[_produce].count);
        Assert.Equal(_stars + 2 * 10, _data.stars);
        Assert.Equal(1f, _airport.level);
    }

    [Fact]
    public void J27_BuildTheStadium()
    {
        // two rows for its three needs: the third is taken all the same
        TestGame.Start(null, () => {
            SceneParts.LeftBarButtons(); SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.LandmarkNeedRows();
            ((LandmarkStadiumBuildingsBottomBarCtrl)Player.FindObject(typeof(LandmarkStadiumBuildingsBottomBarCtrl))).needs_content.transform.GetChild(2).SetParent(null);
        });
        DataCtrl _data = TestGame.Data;
        BuildingsLandmarks _airportData = _data.GetBuildingLandmarksDataByName("Airport");
        // Stadium setup: the Airport at level 7, seven passports, and one each of Cab, Jersey and
        // Burger. Building spends five passports and all three goods and starts a 90-second timer.
        _airportData.level = 7f;
        _airportData.revealed = true;
        _data.passports = 7;
        foreach (string _good in new[] { "Cab", "Jersey", "Burger" }) {
            _data.storage[_data.GetGoodIdByName(_good)].count = 1;
        }
        BuildingsLandmarks _stadium = OpenLandmark("Stadium");
        TestGame.Find<LandmarkStadiumCtrl>().BuildClicked();
        Assert.Equal(2, _data.passports);
        foreach (string _good in new[] { "Cab", "Jersey", "Burger" }) {
            Assert.Equal(0, _data.storage[_data.GetGoodIdByName(_good)].count);
        }
        Assert.Equal(90, _stadium.timeLeft);
    }
}
