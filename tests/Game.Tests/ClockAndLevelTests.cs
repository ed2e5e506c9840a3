/*
 * Drives the running game through TestGame to check time and progression: timers counting down
 * with the game clock, level-ups paid from stars, star and population milestones that are saved
 * and not paid twice, the stars-to-level table and how the top bar shows it, how a clock jump is
 * absorbed, and how building sub-levels step. Each test starts a game with only the scene parts it
 * needs and reads TestGame.Data. It advances play with Frames, RunFor or RunUntil before
 * asserting. The "game" collection makes xUnit run these tests one after another with the other
 * classes in it, not in parallel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[Collection("game")]
public class ClockAndLevelTests
{
    [Fact]
    public void J6_ClockTick()
    {
        // Only the left-bar buttons are added to the scene. Each of the four timers below gets 100
        // seconds, far more than the run uses, so none finishes during the test.
        TestGame.Start(null, SceneParts.LeftBarButtons);
        DataCtrl _data = TestGame.Data;
        TimerCtrl _timer = TimerCtrl.instance;
        _timer.SetTimeForNewProductionBuilding(1, 100);
        _timer.SetTimeForNewIndustryBuilding(0, 100);
        _timer.SetTimeForNewLandmarksBuilding(0, 100);
        _timer.SetTimeForNewSaleSlots(0, 100);
        // One frame lets the timers take the new values before the starting counts are read.
        TestGame.Frames(1);
        int _ticks = _data.gameTimer;
        int[] _left = { _data.buildingsProduction[1].timeLeft, _data.buildingsIndustry[0].timeLeft, _data.buildingsLandmarks[0].timeLeft, _data.saleSlots[0].timeLeft };

        TestGame.RunFor(2.1);
        // 2.1 seconds of play should add two game seconds, or three when a tick falls at an edge
        // of the run, hence the 2..3 range.
        Assert.InRange(_data.gameTimer - _ticks, 2, 3);
        int[] _now = { _data.buildingsProduction[1].timeLeft, _data.buildingsIndustry[0].timeLeft, _data.buildingsLandmarks[0].timeLeft, _data.saleSlots[0].timeLeft };
        for (int i = 0; i < 4; i++) {
            // Each of the four timers, from production, industry, landmarks and sale slots, must
            // have dropped by two or three seconds, like the game clock.
            Assert.InRange(_left[i] - _now[i], 2, 3);
        }
    }

    [Fact]
    public void J7_LevelUp()
    {
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.FlyingRewards(); SceneParts.LevelUpRewards(); });
        DataCtrl _data = TestGame.Data;
        int _crystals = _data.crystals;
        int _money = _data.money;
        // 80 stars is exactly level 1's maxStars (see LevelByStars), so this call crosses into
        // level 2 and pays its reward at once: one crystal and 200 money.
        _data.UpdateStars(80);
        Assert.Equal(2, _data.currentLevel);
        Assert.Equal(_crystals + 1, _data.crystals);
        Assert.Equal(_money + 200, _data.money);
        Assert.True(GameCtrl.instance.panelLevelUpgradeVisible);
        Assert.Equal("Level 2", PanelLevelUpgrade.instance.txt_level.text);
        // The second child of the reward row carries the money amount shown on the level-up panel.
        Assert.Equal("200", PanelLevelUpgrade.instance.rewards.transform.GetChild(1).GetComponent<RewardGoodCtrl>().txt.text);
    }

    [Fact]
    public void J8_StarAndPopulationMilestones()
    {
        // A fresh folder keeps this test's save apart, and reusing it below restarts the game on
        // the same save.
        string _folder = TestGame.NewFolder();
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.FlyingRewards(); }, _folder);
        TestGame.RunFor(0.2);
        DataCtrl _data = TestGame.Data;
        int[] _goods = { _data.storage[69].count, _data.storage[70].count, _data.storage[71].count, _data.storage[72].count };
        // Setting stars and population directly and then calling each CheckMilestones triggers
        // both kinds of milestone without playing.
        _data.stars = 220;
        MilestonesCtrl.instance.CheckMilestones();
        _data.population = 600;
        PopulationMilestones.instance.CheckMilestones();
        // Awards arrive over time, so the run waits up to 3 seconds for the good award index to
        // reach 3 and the landmark one to reach 2. The extra 0.3 seconds lets the last goods land
        // in storage.
        Assert.True(TestGame.RunUntil(() => _data.lastGoodAwarderAt == 3 && _data.lastLandmarkAwarderAt == 2, 3));
        TestGame.RunFor(0.3);
        // Good 69 gains two, and goods 70 to 72 gain one each, from the awarded steps.
        Assert.Equal(_goods[0] + 2, _data.storage[69].count);
        for (int i = 1; i < 4; i++) {
            Assert.Equal(_goods[i] + 1, _data.storage[69 + i].count);
        }
        Assert.True(GameCtrl.instance.panelPopulationUpgradeVisible);
        // With population 600 the panel names the 500 step.
        Assert.Equal("Population: 500", TestGame.Find<PanelPopulationUpgrade>().txt_population.text);

        // the next run pays no step again
        _data.tutorialIndexes.indexAllTutorials = TutorialData.instance.allTutorials.Count;
        // Play is paused before the second Start on the same folder.
        Player.Pause(true);
        TestGame.Start(null, () => { SceneParts.SoundSources(); SceneParts.FlyingRewards(); }, _folder);
        TestGame.RunFor(0.2);
        _data = TestGame.Data;
        _goods = new[] { _data.storage[69].count, _data.storage[70].count, _data.storage[71].count, _data.storage[72].count };
        // The reloaded save is checked again, and after 0.5 seconds all four goods must be
        // unchanged, so the steps paid before come back from the save as paid.
        MilestonesCtrl.instance.CheckMilestones();
        TestGame.RunFor(0.5);
        Assert.Equal(_goods, new[] { _data.storage[69].count, _data.storage[70].count, _data.storage[71].count, _data.storage[72].count });
    }

    [Fact]
    public void LevelByStars()
    {
        TestGame.Start();
        LevelCtrl _levels = LevelCtrl.instance;
        int _stars = 0;
        // Walks levels 1 to 98 in order. Each level starts at the running total of the earlier
        // maxStars, reads there as currentStars 0, and reads as maxStars - 1 one star before the
        // next level.
        for (int _level = 1; _level < 99; _level++) {
            LevelChosen _first = _levels.GetLevelByStars(_stars);
            LevelChosen _last = _levels.GetLevelByStars(_stars + _first.maxStars - 1);
            Assert.Equal(new[] { _level, 0 }, new[] { _first.level, _first.currentStars });
            Assert.Equal(new[] { _level, _first.maxStars - 1 }, new[] { _last.level, _last.currentStars });
            _stars += _first.maxStars;
        }
        // Worked example: level 1 spans 0..79 (80 stars) and level 2 spans 80..169 (90 stars), so
        // 170 is the first star of level 3. A negative count returns level -1.
        Assert.Equal(80, _levels.GetLevelByStars(0).maxStars);
        Assert.Equal(90, _levels.GetLevelByStars(80).maxStars);
        Assert.Equal(3, _levels.GetLevelByStars(170).level);
        Assert.Equal(-1, _levels.GetLevelByStars(-1).level);

        DataCtrl _data = TestGame.Data;
        _data.stars = 100;
        GameCtrl.instance.topIconsCtrl.Populate();
        Assert.Equal("2", GameCtrl.instance.topIconsCtrl.go_level_txt_level.text);
        // With 100 stars the player is 20 stars into level 2, shown as 20 of its 90.
        Assert.Equal("20/90", GameCtrl.instance.topIconsCtrl.go_level_txt_stars.text);
    }

    [Fact]
    public void ClockGoingBackKeepsElapsedTime()
    {
        // Started against the test server so the time-change event can be recorded.
        TestGame.Start(TestServer.Url);
        DataCtrl _data = TestGame.Data;
        int _now = _data.timestamp;
        // Pushes the clock 1000 seconds ahead and puts the previous reading 500 seconds before
        // that, like a device clock that jumped.
        _data.timestamp = _now + 1000;
        _data.oldTimestamp = _data.timestamp - 500;
        TestGame.Frames(1);
        // After one frame, timestamp is read again from the real clock and is back at now or one
        // second later. timeElapsed keeps the 500 seconds between the two stored readings.
        Assert.InRange(_data.timestamp, _now, _now + 1);
        Assert.Equal(500, _data.timeElapsed);
        Assert.True(TestServer.Recorded("TimeChanged_"));
        TestGame.RunFor(1.2);
        Assert.InRange(_data.timeElapsed, 501, 503);
        // Even over the extra 1.2 seconds of frames, the event must have been sent exactly once
        // for this device's guid.
        Assert.Single(TestServer.Records.Split('\n'), l => l.Contains("id=" + _data.deviceInfo.guid) && l.Contains("event=TimeChanged_"));

        // An older reading that lies 50 seconds after the current one leaves timeElapsed at 0.
        _data.oldTimestamp = _data.timestamp + 50;
        TestGame.Frames(1);
        Assert.Equal(0, _data.timeElapsed);
    }

    [Fact]
    public void SubLevelSteps()
    {
        // Runs under a culture whose decimal separator is a comma, so the expected float values
        // must also hold there.
        TestGame.InCommaCulture(() => {
            BuildingsIndustry _industry = new BuildingsIndustry { level = 3 };
            // The number of steps equals the whole level. Level 3 takes three steps and ends at
            // 3.3, level 12 takes twelve to reach 12.12, level 10 takes ten to 10.1, and level 20
            // takes twenty to 20.2.
            Assert.Equal(3, StepsToEnd(_industry.IncrementSubLevel, () => _industry.level));
            Assert.Equal(3.3f, _industry.level);
            BuildingsResidency _residency = new BuildingsResidency { level = 12 };
            Assert.Equal(12, StepsToEnd(_residency.IncrementSubLevel, () => _residency.level));
            Assert.Equal(12.12f, _residency.level);
            BuildingsServices _services = new BuildingsServices { level = 10 };
            Assert.Equal(10, StepsToEnd(_services.IncrementSubLevel, () => _services.level));
            Assert.Equal(10.1f, _services.level);
            _services.level = 20;
            Assert.Equal(20, StepsToEnd(_services.IncrementSubLevel, () => _services.level));
            Assert.Equal(20.2f, _services.level);
            // A full level-up from 12.12 drops the sub-level and lands on 13.
            _residency.IncrementLevel();
            Assert.Equal(13f, _residency.level);
        });
    }

    /// <summary>Steps until the level stops moving; the number of steps that moved it.</summary>
    static int StepsToEnd(Action _step, Func<float> _level)
    {
        int _count = 0;
        // The level is read before each step, and a step that leaves it unchanged ends the loop
        // without being counted. The cap of 50 steps stops a level that never settles.
        for (float _before = _level(); _count < 50; _before = _level()) {
            _step();
            if (_level() == _before) {
                break;
            }
            _count++;
        }
        // Returns how many steps changed the level, so a building already at its last sub-level
        // gives 0.
        return _count;
    }
}
