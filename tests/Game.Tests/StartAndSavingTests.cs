/*
 * Tests the start of a session and the life of the save file bssassets.wms: creating and reloading
 * it, saving on pause and quit, uploading to the test server, remote settings, message timing,
 * cloud save through a Facebook login and a corrupted file. The helpers read and write saves as
 * DataCtrl objects with BinaryFormatter, so a test can compare a file with the live TestGame.Data
 * or plant a save on the server. Uploads and downloads finish over time, so tests wait on them
 * with RunFor and RunUntil.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[Collection("game")]
public class StartAndSavingTests
{
    /// <summary>
    /// Deserializes the whole file as one DataCtrl; it throws on a partly written or non-save file.
    /// ShopAdsSocialTests uses it too.
    /// </summary>
    internal static DataCtrl ReadSave(string _path)
    {
        using (FileStream _stream = File.OpenRead(_path)) {
            return (DataCtrl)new BinaryFormatter().Deserialize(_stream);
        }
    }

    /// <summary>The money of a save file, or -1 while it cannot be read (being written).</summary>
    static int SavedMoney(string _path)
    {
        // Any failure gives -1, so RunUntil can keep polling until the upload is complete.
        try {
            return ReadSave(_path).money;
        } catch (System.Exception) {
            return -1;
        }
    }

    static void WriteSave(string _path, DataCtrl _data)
    {
        // Same format as ReadSave; used to put a cloud save in the server's folder.
        using (FileStream _stream = File.Create(_path)) {
            new BinaryFormatter().Serialize(_stream, _data);
        }
    }

    /// <summary>Every tutorial done, as SaveData's guard asks before it overwrites a save.</summary>
    static void TutorialsDone(DataCtrl _data)
    {
        _data.tutorialIndexes.indexAllTutorials = TutorialData.instance.allTutorials.Count;
    }

    [Fact]
    public void J1_LoadOrCreateTheSave()
    {
        // A fresh folder starts a new game with 10000 money and creates the save; a second start
        // in the same folder loads it, keeping the guid.
        string _folder = TestGame.NewFolder();
        TestGame.Start(null, null, _folder);
        string _save = Path.Combine(_folder, "bssassets.wms");
        Assert.True(File.Exists(_save));
        string _guid = TestGame.Data.deviceInfo.guid;
        Assert.Equal(10000, TestGame.Data.money);

        TestGame.Start(null, null, _folder);
        Assert.Equal(_guid, TestGame.Data.deviceInfo.guid);
    }

    [Fact]
    public void J2_StartTheSession()
    {
        TestGame.Start(TestServer.Url);
        Assert.Equal(1, TestGame.Data.currentLevel);
        Assert.True(TestServer.Recorded("GameOpen"));
    }

    [Fact]
    public void J3_SaveOnPauseOrQuit()
    {
        string _folder = TestGame.NewFolder();
        TestGame.Start(TestServer.Url, null, _folder);
        string _save = Path.Combine(_folder, "bssassets.wms");
        DataCtrl _data = TestGame.Data;
        _data.money = 12345;
        // Pausing saves; with tutorials not done, the file keeps the first save's 10000.
        Player.Pause(true);
        // tutorials not done: the first save stays
        Assert.Equal(10000, ReadSave(_save).money);

        TutorialsDone(_data);
        Player.Pause(true);
        Assert.Equal(12345, ReadSave(_save).money);
        // The upload is named after the player's local guid; 0.3 s later it still does not exist,
        // since no upload is due yet.
        string _upload = TestServer.SavePath("local:" + _data.deviceInfo.guid + ".dat");
        TestGame.RunFor(0.3);
        Assert.False(File.Exists(_upload));

        // 400 s played: the upload is due; offline it fails, and the next save uploads
        _data.oldTimestamp -= 400;
        TestGame.Frames(1);
        // Without GAME_SERVER the upload fails and the message panel shows within 3 s; once the
        // variable is restored, the next pause uploads, polled until the file reads as 12345.
        System.Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Player.Pause(true);
        Assert.True(TestGame.RunUntil(() => GameCtrl.instance.messagePanelVisible, 3));
        System.Environment.SetEnvironmentVariable("GAME_SERVER", TestServer.Url);
        Player.Pause(true);
        Assert.True(TestGame.RunUntil(() => SavedMoney(_upload) == 12345));
        using (var _client = new System.Net.Http.HttpClient()) {
            // The colon in the name is escaped as %3A; the served bytes must equal the local file.
            byte[] _served = _client.GetByteArrayAsync(TestServer.Url + "/saves/local%3A" + _data.deviceInfo.guid + ".dat").Result;
            Assert.Equal(File.ReadAllBytes(_save), _served);
        }

        _data.money = 23456;
        // Quitting saves as well.
        Player.Quit();
        Assert.Equal(23456, ReadSave(_save).money);
    }

    [Fact]
    public void J4_RemoteSettingsAndGifts()
    {
        // This callback is not gated on MainSceneFirstBuilt, so it runs on every scene build.
        TestGame.Start(TestServer.Url, () => { SceneParts.SoundSources(); SceneParts.FlyingRewards(); });
        GameCtrl _game = GameCtrl.instance;
        DataCtrl _data = TestGame.Data;
        _data.deviceInfo.guid = "ffffffff-ffff-ffff-ffff-ffffffffffff";
        _data.stars = 200;
        _data.currentLevel = 3;
        _data.gdprChoice = Settings.GDPRChoices.YES;
        _game.use_banners = false;
        _game.serverCtrl.recordSettings.quests = false;
        int _crystals = _data.crystals;

        // Init must record FIX_S_diamonds_25, add 25 and 10 crystals, set giveBonusFromServer to
        // "1;", turn banners and quest records back on and initialize ads.
        ServerXmlCtrl.instance.Init();
        Assert.True(TestServer.Recorded("FIX_S_diamonds_25"));
        Assert.Equal(_crystals + 25 + 10, _data.crystals);
        Assert.Equal("1;", _data.giveBonusFromServer);
        Assert.True(_game.use_banners);
        Assert.True(_game.serverCtrl.recordSettings.quests);
        Assert.Contains("[Appodeal stand-in] initialize", TestGame.Log);
    }

    [Fact]
    public void APortalPageKeepsTheBuiltInSettings()
    {
        // offline at the start, so the start's own settings are done before these
        TestGame.Start();
        System.Environment.SetEnvironmentVariable("GAME_SERVER", TestServer.Url);
        // The first page is not well-formed XML (the br is unclosed), the second is; in both cases
        // Init still ends with banners on and ads initialized from the built-in settings.
        File.WriteAllText(TestServer.SavePath("portal.html"), "<html><body>Sign in<br></body></html>");
        ServerXmlCtrl.instance.xmlURL = "https://settings.example/saves/portal.html";
        TestGame.Data.currentLevel = 3;
        TestGame.Data.gdprChoice = Settings.GDPRChoices.YES;
        GameCtrl.instance.use_banners = false;
        ServerXmlCtrl.instance.Init();
        Assert.True(TestGame.RunUntil(() => GameCtrl.instance.use_banners, 3));
        Assert.Contains("[Appodeal stand-in] initialize", TestGame.Log);
        // a page that is XML, but not the settings
        File.WriteAllText(TestServer.SavePath("portal.html"), "<html><body>Sign in</body></html>");
        GameCtrl.instance.use_banners = false;
        ServerXmlCtrl.instance.Init();
        Assert.True(TestGame.RunUntil(() => GameCtrl.instance.use_banners, 3));
    }

    [Fact]
    public void ANewerMessageOutlastsAnEarlierTimer()
    {
        TestGame.Start();
        MessagePanelCtrl _panel = GameCtrl.instance.messagePanelCtrl;
        // A 0.2 s message followed by an untimed one stays visible after 0.4 s, so the older timer
        // does not hide the newer text; the same holds when the newer message has its own 5 s
        // timer.
        _panel.Show("Please check your Internet connection!", 0.2f);
        _panel.Show("Loading data from cloud, please wait...");
        TestGame.RunFor(0.4);
        Assert.True(GameCtrl.instance.messagePanelVisible);
        _panel.Show("Please check your Internet connection!", 0.2f);
        _panel.Show("Loading data from cloud, please wait...", 5f);
        TestGame.RunFor(0.4);
        Assert.True(GameCtrl.instance.messagePanelVisible);
    }

    [Fact]
    public void J5_CloudSaveByFacebookLogin()
    {
        string _folder = TestGame.NewFolder();
        TestGame.Start(TestServer.Url, null, _folder);
        string _save = Path.Combine(_folder, "bssassets.wms");
        string _cloud = TestServer.SavePath("facebook:1000.dat");
        // No cloud save exists, and oldTimestamp is moved back so an upload is due at login.
        File.Delete(_cloud);
        DataCtrl _local = TestGame.Data;
        _local.oldTimestamp -= 400;
        TestGame.Frames(1);
        SettingsPanelCtrl _settings = GameCtrl.instance.settingsPanelCtrl;
        _settings.Show();
        _settings.LoginClicked();
        Assert.Equal("facebook:1000", _local.playerSettings.userIdFB);
        // no cloud save yet: the local one goes up
        Assert.True(TestGame.RunUntil(() => SavedMoney(_cloud) == 10000));
        TestGame.RunFor(0.3);

        // a newer cloud save; log out, and in again with no upload due
        DataCtrl _newer = ReadSave(_save);
        // A cloud save with more play time and 777 money; the local timestamp is reset between
        // logout and login, so no upload is due and the cloud save is offered instead.
        _newer.timeElapsed = 99999;
        _newer.money = 777;
        TutorialsDone(_newer);
        WriteSave(_cloud, _newer);
        _settings.LoginClicked();
        _local.oldTimestamp = _local.timestamp;
        TestGame.Frames(1);
        _settings.LoginClicked();
        Assert.True(TestGame.RunUntil(() => ReplaceDataPanelCtrl.instance.buttonsActive));
        Assert.True(GameCtrl.instance.replaceDataPanelVisible);
        Assert.Equal("777", ReplaceDataPanelCtrl.instance.cloud_txt_3.text);

        // Keeping the cloud save sets money to 777 at once; within 5 s TestGame.Data is replaced
        // once more and still holds 777, which is also written to the local file.
        ReplaceDataPanelCtrl.instance.KeepCloudClicked();
        DataCtrl _adopted = TestGame.Data;
        Assert.Equal(777, _adopted.money);
        Assert.True(TestGame.RunUntil(() => TestGame.Data != _adopted, 5));
        Assert.Equal(777, TestGame.Data.money);
        Assert.Equal(777, ReadSave(_save).money);
    }

    [Fact]
    public void CorruptedSaveStartsANewGame()
    {
        string _folder = TestGame.NewFolder();
        string _save = Path.Combine(_folder, "bssassets.wms");
        // Any file that does not deserialize counts as corrupted: the game logs it, records
        // "corrupted" and starts a new game with 10000 money.
        File.WriteAllText(_save, "not a save");
        TestGame.Start(TestServer.Url, null, _folder);
        Assert.Contains("Saved file is corrupted!", TestGame.Log);
        Assert.Equal(10000, TestGame.Data.money);
        Assert.True(TestServer.Recorded("corrupted"));
    }
}
