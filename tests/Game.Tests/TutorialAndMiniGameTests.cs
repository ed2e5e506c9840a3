using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("game")]
public class TutorialAndMiniGameTests
{
    static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    [Fact]
    public void J39_NextTutorialStep()
    {
        TestGame.Start(TestServer.Url);
        TutorialCtrl.instance.BGClicked();
        string _next = TutorialData.instance.allTutorials[1].description;
        // The bubble text changes over frames, so the test waits for it rather than checking at
        // once.
        Assert.True(TestGame.RunUntil(() => TutorialCtrl.instance.bubbleText.text == _next));
        Assert.Equal(1, TestGame.Data.tutorialIndexes.indexAllTutorials);
        // Advancing from step 0 to step 1 sends an event named Tutorial_0_1 for this player.
        Assert.True(TestServer.Recorded("Tutorial_0_1"));
    }

    [Fact]
    public void J40_PlayAMiniGame()
    {
        // The left bar and cards are added only on the main scene's first build, so reloads do not
        // add them again.
        TestGame.Start(null, () => { if (SceneParts.MainSceneFirstBuilt) { SceneParts.LeftBarButtons(); SceneParts.MiniGameCards(3); } });
        PlayerPrefs.SetInt("mini_game_0", 3);
        LandmarkWheelBuildingsBottomBarCtrl _bar = TestGame.Find<LandmarkWheelBuildingsBottomBarCtrl>();
        _bar.PopulateAfterBuilt();
        _bar.transform.GetChild(0).GetComponent<LandmarkGameItemCtrl>().PlayClicked();
        // Playing raises the mini_game_0 counter by one, 3 to 4, and restarts that mini-game's
        // cooldown at its full build time.
        Assert.Equal(4, PlayerPrefs.GetInt("mini_game_0", 0));
        Assert.Equal(ScriptableObjects.instance.miniGames[0].buildTime, TestGame.Data.miniGames[0].timeLeft);
        TestGame.Frames(1);
        // The scene switch happens on the next frame, not inside the click.
        Assert.Equal("LuckyWheel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J41_LuckyWheel()
    {
        TestGame.Start(null, () => {
            if (SceneParts.MainSceneFirstBuilt) { SceneParts.SoundSources(); SceneParts.FlyingRewards(); }
            if (Scene == 1) { SceneParts.WheelSegments(); }
        });
        TestGame.Data.buildingsProduction[0].level = 1;
        TestGame.Data.buildingsProduction[0].topSlots[0].locked = false;
        int _money = TestGame.Data.money;
        SceneManagerCtrl.instance.LoadScene("LuckyWheel");
        TestGame.Frames(2);
        WheelGoodCtrl _segment = TestGame.Find<WheelGameCtrl>().wheel_goods.transform.GetChild(5).GetComponent<WheelGoodCtrl>();
        // Segment 5 is asserted to be a money segment, so the expected gain is simply its
        // moneyCount.
        Assert.Equal(Settings.MiniGameReward.MONEY, _segment.type);
        int _prize = _segment.moneyCount;
        SceneParts.Contact(TestGame.Find<WheelArrowCtrl>(), "OnTriggerStay2D", _segment.GetComponentInChildren<Collider2D>());
        // Touching the arrow ends the spin. The test waits up to 6 s for the return to scene 0 and
        // for the queued rewards to be paid out, emptying wheelRewardsCtrl.
        Assert.True(TestGame.RunUntil(() => Scene == 0 && GameCtrl.wheelRewardsCtrl.Count == 0, 6));
        Assert.Equal(_money + _prize, TestGame.Data.money);
    }

    [Fact]
    public void J42_BasketballRound()
    {
        TestGame.Start(null, () => {
            if (SceneParts.MainSceneFirstBuilt) { SceneParts.SoundSources(); SceneParts.FlyingRewards(); }
            if (Scene == 2) { SceneParts.BasketballCamera(); SceneParts.BasketStarSprite(); }
        });
        DataCtrl _before = TestGame.Data;
        int _money = _before.money, _stars = _before.stars, _crystals = _before.crystals;
        SceneManagerCtrl.instance.LoadScene("DunkShot");
        TestGame.Frames(2);
        GameManager _game = TestGame.Find<GameManager>();
        // A half-second timer makes the round end quickly once Play starts.
        _game.gameTimer = 0.5f;
        _game.Play();
        TestGame.Frames(1);
        BasketPoolManager _pool = TestGame.Find<BasketPoolManager>();
        BallController _ball = TestGame.Find<BallController>();
        _ball.rb.velocity = new Vector2(0f, -1f);
        Dictionary<Settings.MiniGameReward, int> _prizes = new Dictionary<Settings.MiniGameReward, int> {
            { Settings.MiniGameReward.MONEY, 0 }, { Settings.MiniGameReward.STAR, 0 }, { Settings.MiniGameReward.CRYSTAL, 0 },
        };
        foreach (BasketController _basket in _pool.gameObject.GetComponentsInChildren<BasketController>()) {
            // The pool's prefab is among its children but is not a real basket, so it is neither
            // scored nor touched.
            if (_basket == _pool.basketPrefab) {
                continue;
            }
            // Each basket's number is added to the total for its reward type, so the expected gain
            // per currency is the sum of every basket hit.
            _prizes[_basket.type] += _basket.number;
            SceneParts.Contact(_ball, "OnTriggerEnter2D", _basket.coll);
        }
        // Rewards are queued first and paid only after the return to scene 0, so the test waits
        // for both steps in order.
        Assert.True(TestGame.RunUntil(() => GameCtrl.wheelRewardsCtrl.Count > 0, 5));
        Assert.True(TestGame.RunUntil(() => Scene == 0 && GameCtrl.wheelRewardsCtrl.Count == 0, 5));
        Assert.Equal(_money + _prizes[Settings.MiniGameReward.MONEY], TestGame.Data.money);
        Assert.Equal(_stars + _prizes[Settings.MiniGameReward.STAR], TestGame.Data.stars);
        Assert.Equal(_crystals + _prizes[Settings.MiniGameReward.CRYSTAL], TestGame.Data.crystals);
    }
}
