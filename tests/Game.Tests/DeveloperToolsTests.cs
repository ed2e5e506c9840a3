/*
 * Checks the developer tools of the running game. Ten presses on the settings button turn on
 * developer mode, after which the banner counter stays at zero and the crystal icon adds crystals.
 * A time bonus adds seconds that come off a running timer. The debug panel downloads a save by its
 * guid into its own data object.
 */
using Xunit;

[Collection("game")]
public class DeveloperToolsTests
{
    [Fact]
    public void J43_DeveloperMode()
    {
        TestGame.Start(null, () => { if (SceneParts.MainSceneFirstBuilt) { SceneParts.SoundSources(); } });
        SettingsPanelCtrl _settings = SettingsPanelCtrl.instance;
        _settings.Show();
        // The ten presses happen while the panel is open, and developer mode is checked after it
        // is hidden.
        for (int i = 0; i < 10; i++) {
            _settings.SettingsPressed();
        }
        _settings.Hide();
        Assert.True(BannerAreaCtrl.instance.devMode);

        // Level 3 and a consent answer are set before ShowBanner, and with developer mode on,
        // ads_b must still be 0.
        TestGame.Data.currentLevel = 3;
        GDPRConsentCtrl.instance.YesClicked();
        AppodealCtrl.instance.ShowBanner();
        Assert.Equal(0, TestGame.Data.ads_b);

        int _crystals = TestGame.Data.crystals;
        TopIconsCtrl.instance.CrystalsClicked();
        Assert.Equal(_crystals + 10, TestGame.Data.crystals);
    }

    [Fact]
    public void J44_TimeBonus()
    {
        TestGame.Start(null, () => {
            if (SceneParts.MainSceneFirstBuilt) { SceneParts.LeftBarButtons(); }
        });
        TimeBonusButtons _buttons = TestGame.Find<TimeBonusButtons>();
        // The mini-game timer gets 7200 seconds. The 3600-second bonus should bring it to 3600 or
        // a little under within three seconds of play, but not below 3500.
        TimerCtrl.instance.SetTimeForNewMiniGamesBuilding(0, 7200);
        _buttons.ButtonPressed(3600);
        Assert.Equal(3600, TestGame.Data.timeGlobalBonus);
        Assert.Equal(GF.instance.FormatTime(3600), _buttons.timeGlobalBonus.text);
        Assert.True(TestGame.RunUntil(() => TestGame.Data.miniGames[0].timeLeft <= 3600, 3));
        Assert.True(TestGame.Data.miniGames[0].timeLeft > 3500);
    }

    [Fact]
    public void J45_LoadASaveById()
    {
        TestGame.Start(TestServer.Url);
        GameCtrlDebugger _debugger = TestGame.Find<GameCtrlDebugger>();
        string _guid = TestServer.UploadOwnSave();
        Commands.TypeText("GameCtrlDebugger.txt_id " + _guid);
        Commands.Tap("GameCtrlDebugger.LoadDataClicked");
        Assert.True(TestGame.RunUntil(() => _debugger.txt_debug.text.Contains("Downloaded data from server.")));
        Assert.Equal(_guid, _debugger.data.deviceInfo.guid);
        // The downloaded save lives in the debugger's own data object, not in the game's running
        // data.
        Assert.NotSame(GameCtrl.instance.data, _debugger.data);
    }
}
