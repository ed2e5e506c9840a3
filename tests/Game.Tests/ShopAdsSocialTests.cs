/*
 * Drives the shop, purchase, video-reward, ad, social and visit paths of a running game and checks
 * their effects on the player's data, the message panel, the log and what the test server records.
 * Each test starts the game with TestGame.Start, against TestServer.Url or offline, sometimes with
 * a callback that adds scene parts only while scene 0 is first built. It then calls the game's own
 * handlers or Commands.Tap and asserts on TestGame.Data, TestGame.Log and TestServer. Tests in the
 * "game" collection share the running game, so xUnit runs them one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine.Purchasing;
using Xunit;

[Collection("game")]
public class ShopAdsSocialTests
{
    [Fact]
    public void J33_OpenTheShop()
    {
        TestGame.Start();
        TopIconsCtrl.instance.CrystalsClicked();
        Assert.True(GameCtrl.instance.shopPanelVisible);
        Assert.True(ShopDiamondsPanelCtrl.instance.gameObject.activeInHierarchy);
        // The crystals icon opens the diamonds page, and the resources page stays inactive.
        Assert.False(TestGame.Find<ShopResourcesPanelCtrl>().gameObject.activeSelf);
    }

    [Fact]
    public void J34_BuyAPack_Declined()
    {
        TestGame.Start(TestServer.Url);
        int _crystals = TestGame.Data.crystals;
        // Applying a purchase by tap, with nothing bought, must leave crystals unchanged; the
        // unpaid BuyClicked then has to end in a failure message and a BUY_F record, still with no
        // crystals added.
        Commands.Tap("Purchaser.ApplyPurchase diamonds_25");
        Assert.Equal(_crystals, TestGame.Data.crystals);
        Commands.Tap("ShopDiamondsPanelCtrl.BuyClicked diamonds_25");
        Assert.StartsWith("Purchase Failed", MessagePanelCtrl.instance.txt_message.text);
        Assert.True(TestServer.Recorded("BUY_F_diamonds_25"));
        Assert.Equal(_crystals, TestGame.Data.crystals);
    }

    [Fact]
    public void J34_BuyAPack_Paid()
    {
        // The callback adds sound sources and flying rewards only while MainSceneFirstBuilt is
        // true, not when a mini-game returns to scene 0.
        TestGame.Start(TestServer.Url, () => { if (SceneParts.MainSceneFirstBuilt) { SceneParts.SoundSources(); SceneParts.FlyingRewards(); } });
        int _crystals = TestGame.Data.crystals;
        // With the next purchase paid, buying diamonds_25 takes crystals from C to C + 25, sets
        // removed_ads and records BUY_S_diamonds_25.
        StandInBilling.PayNextPurchase();
        ShopDiamondsPanelCtrl.instance.BuyClicked("diamonds_25");
        Assert.Equal(_crystals + 25, TestGame.Data.crystals);
        Assert.True(TestGame.Data.removed_ads);
        Assert.StartsWith("Purchase Successful", MessagePanelCtrl.instance.txt_message.text);
        Assert.True(TestServer.Recorded("BUY_S_diamonds_25"));
    }

    [Fact]
    public void ShopBuy_BannedPlayerGetsNoPurchase_OneDiamondPackIsAVideo()
    {
        TestGame.Start(null, () => { if (SceneParts.MainSceneFirstBuilt) { SceneParts.SoundSources(); SceneParts.FlyingRewards(); } });
        int _crystals = TestGame.Data.crystals;
        string _guid = TestGame.Data.deviceInfo.guid;
        // With this guid the purchase must stop at "Something went wrong" and write no purchase
        // line to the log.
        TestGame.Data.deviceInfo.guid = "BANNED_USER_ID";
        ShopDiamondsPanelCtrl.instance.BuyClicked("diamonds_25");
        Assert.StartsWith("Something went wrong", MessagePanelCtrl.instance.txt_message.text);
        Assert.DoesNotContain("[IAP stand-in] purchase", TestGame.Log);

        TestGame.Data.deviceInfo.guid = _guid;
        // After the guid is restored, consent is given and the shop reopened; the one-crystal pack
        // then adds exactly one crystal and, as the test's name says, goes through a video, so
        // again no purchase line is logged.
        GDPRConsentCtrl.instance.YesClicked();
        TopIconsCtrl.instance.CrystalsClicked();
        ShopDiamondsPanelCtrl.instance.BuyClicked("diamonds_1");
        Assert.Equal(_crystals + 1, TestGame.Data.crystals);
        Assert.DoesNotContain("[IAP stand-in] purchase", TestGame.Log);
    }

    [Fact]
    public void J35_DoubleARewardByVideo()
    {
        TestGame.Start(TestServer.Url, () => { if (SceneParts.MainSceneFirstBuilt) { SceneParts.FlyingRewards(); } });
        GDPRConsentCtrl.instance.YesClicked();
        // A 500-money video reward with 60 left on its timer; watching adds 500 to money, sets
        // timeLeft to 0 and records rv_double_reward.
        TestGame.Data.UpdateVideoReward("money", 500);
        TestGame.Data.videoReward.timeLeft = 60;
        int _money = TestGame.Data.money;
        WatchVideoPanel.instance.Show();
        WatchVideoPanel.instance.WatchVideoClicked();
        Assert.Equal(_money + 500, TestGame.Data.money);
        Assert.Equal(0, TestGame.Data.videoReward.timeLeft);
        Assert.True(TestServer.Recorded("rv_double_reward"));
    }

    [Fact]
    public void J36_BannerAd()
    {
        TestGame.Start();
        // At level 3 and with consent, one banner is counted in ads_b and the banner area takes
        // the banner's height.
        TestGame.Data.currentLevel = 3;
        GDPRConsentCtrl.instance.YesClicked();
        AppodealCtrl.instance.ShowBanner();
        Assert.Equal(1, TestGame.Data.ads_b);
        Assert.Equal(BannerAreaCtrl.instance.GetBannerHeight(), BannerAreaCtrl.instance.GetSize().y);
    }

    [Fact]
    public void AdGates_NoBannerOrInterstitialBelowLevelWithoutConsentOrAfterAdsRemoved()
    {
        TestGame.Start();
        DataCtrl _data = TestGame.Data;
        AppodealCtrl _ads = AppodealCtrl.instance;
        // The checks run in four steps: at the starting level no consent panel appears; at level 3
        // it does; with consent but removed_ads set, neither counter moves and the banner area
        // stays 0 high; with removed_ads cleared, each counter reaches 1.
        _data.gameTimer = 1000;
        _ads.ShowBanner();
        _ads.ShowInterstitial("complete_initiative");
        Assert.False(GameCtrl.instance.gdprPanelVisible);

        _data.currentLevel = 3;
        _ads.ShowBanner();
        _ads.ShowInterstitial("complete_initiative");
        Assert.True(GameCtrl.instance.gdprPanelVisible);

        GDPRConsentCtrl.instance.YesClicked();
        _data.removed_ads = true;
        _ads.ShowBanner();
        _ads.ShowInterstitial("complete_initiative");
        Assert.Equal(0, _data.ads_b);
        Assert.Equal(0, _data.ads_int);
        Assert.Equal(0, BannerAreaCtrl.instance.GetSize().y);

        _data.removed_ads = false;
        _ads.ShowBanner();
        _ads.ShowInterstitial("complete_initiative");
        Assert.Equal(1, _data.ads_b);
        Assert.Equal(1, _data.ads_int);
    }

    [Fact]
    public void J37_LikeReward()
    {
        TestGame.Start(null, () => { if (SceneParts.MainSceneFirstBuilt) { SceneParts.SoundSources(); SceneParts.FlyingRewards(); } });
        int _crystals = TestGame.Data.crystals;
        SettingsPanelCtrl.instance.Show();
        // After two clicks liked is set and crystals have risen by 3 in total, and the log shows
        // the page was opened.
        SettingsPanelCtrl.instance.FacebookLikeClicked();
        SettingsPanelCtrl.instance.FacebookLikeClicked();
        Assert.True(TestGame.Data.playerSettings.liked);
        Assert.Equal(_crystals + 3, TestGame.Data.crystals);
        Assert.Contains("Application.OpenURL: fb://page/", TestGame.Log);
    }

    [Fact]
    public void J38_VisitACity()
    {
        TestGame.Start(TestServer.Url);
        // The first start uploads its save and its id becomes the city to visit; the second start
        // in a new folder is a different player.
        string _visited = TestServer.UploadOwnSave();
        string _folder = TestGame.NewFolder();
        TestGame.Start(TestServer.Url, null, _folder);
        DataCtrl _own = TestGame.Data;
        _own.tutorialIndexes.indexAllTutorials = 100;
        _own.money = 4321;
        // An unknown id must log the missing-file message, and only then is the real id visited,
        // which replaces TestGame.Data with the visited player's data and turns visitMode on.
        Commands.TypeText("VisitCtrl.txt_id no-such-player");
        Commands.Tap("VisitCtrl.LoadDataClicked");
        Assert.True(TestGame.RunUntil(() => TestGame.Log.Contains("Couldn't find saved file!")));
        Commands.TypeText("VisitCtrl.txt_id " + _visited);
        Commands.Tap("VisitCtrl.LoadDataClicked");
        Assert.True(TestGame.RunUntil(() => TestGame.Data.deviceInfo.guid == _visited));
        Assert.True(TestGame.Find<VisitCtrl>().visitMode);

        // Snapshot of the local save as it stood when the visit began.
        byte[] _save = File.ReadAllBytes(Path.Combine(_folder, "bssassets.wms"));
        // the player's own progress was saved before the visit
        Assert.Equal(4321, StartAndSavingTests.ReadSave(Path.Combine(_folder, "bssassets.wms")).money);
        // The tutorials count as done, so a save here would not be held back by that guard; the
        // unchanged bytes and the missing visit_probe record show that, during a visit, nothing is
        // saved locally and nothing is recorded on the server.
        TestGame.Data.tutorialIndexes.indexAllTutorials = 100;
        GameCtrl.instance.sessionCtrl.SaveData();
        GameCtrl.instance.serverCtrl.RecordOnServer("visit_probe");
        TestGame.RunFor(1);
        Assert.Equal(_save, File.ReadAllBytes(Path.Combine(_folder, "bssassets.wms")));
        Assert.DoesNotContain("visit_probe", TestServer.Records);
    }
}
