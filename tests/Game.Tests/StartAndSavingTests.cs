using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[Collection("game")]
public class StartAndSavingTests
{
    [Fact]
    public void J1_LoadOrCreateTheSave()
    {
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
        Assert.True(TestGame.RunUntil(() => TestServer.Records.Contains("event=GameOpen") && TestServer.Records.Contains(TestGame.Data.deviceInfo.guid)));
    }
}
