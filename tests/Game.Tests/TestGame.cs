// Starts the game for a test as the host does (the same build list and loader), with its own
// persistent-data folder, and runs its frames.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }

public static class TestGame
{
    static StringWriter log;

    public static DataCtrl Data { get { return GameCtrl.instance.data; } }

    /// <summary>What the game logged since Start.</summary>
    public static string Log { get { return log.ToString(); } }

    /// <summary>
    /// A fresh start: new data folder, the server (or none: offline), scene 0 loaded, then frames
    /// until GameOverlayCtrl has handed over to GameCtrl.Init. sceneParts run before Awake, as a
    /// scene file's objects would be there.
    /// </summary>
    public static void Start(string _server = null, Action _sceneParts = null, string _dataPath = null)
    {
        Player.Reset();
        GameCtrl.wheelRewardsCtrl.Clear();
        // Purchaser keeps its store in statics; a fresh app sets it up anew.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Purchaser).GetField("m_StoreExtensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", _dataPath ?? NewFolder());
        Environment.SetEnvironmentVariable("GAME_SERVER", _server);
        log = new StringWriter();
        Console.SetOut(log);
        sceneParts = _sceneParts;
        Scenes.Fill();
        Player.LoadScene(0);
        Frames(3);
    }

    static Action sceneParts;

    static TestGame()
    {
        Player.SceneBuilt += s => { if (sceneParts != null) { sceneParts(); } };
    }

    public static string NewFolder()
    {
        string _path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(_path);
        return _path;
    }

    public static void Frames(int _count)
    {
        for (int i = 0; i < _count; i++) {
            Player.Frame();
        }
    }

    /// <summary>Runs frames for real seconds (the engine's time is real time).</summary>
    public static void RunFor(double _seconds)
    {
        Stopwatch _clock = Stopwatch.StartNew();
        while (_clock.Elapsed.TotalSeconds < _seconds) {
            Player.Frame();
            Thread.Sleep(10);
        }
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    public static bool RunUntil(Func<bool> _condition, double _seconds = 10)
    {
        Stopwatch _clock = Stopwatch.StartNew();
        while (!_condition()) {
            if (_clock.Elapsed.TotalSeconds > _seconds) {
                return false;
            }
            Player.Frame();
            Thread.Sleep(10);
        }
        return true;
    }

    /// <summary>Runs the body under a culture whose decimal separator is a comma, where "2.2" reads as 22.</summary>
    public static void InCommaCulture(Action _body)
    {
        CultureInfo _culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try {
            _body();
        } finally {
            CultureInfo.CurrentCulture = _culture;
        }
    }

    public static T Find<T>() where T : Component
    {
        return (T)Player.FindObject(typeof(T));
    }
}

/// <summary>The server stand-in, started once on a free loopback port with its own data folder.</summary>
public static class TestServer
{
    static string url;
    public static string DataPath;

    public static string Url
    {
        get {
            if (url == null) {
                Start();
            }
            return url;
        }
    }

    public static string Records { get { string _p = Path.Combine(DataPath, "records.log"); return File.Exists(_p) ? File.ReadAllText(_p) : ""; } }

    /// <summary>A record of this player with that event reaches the server within a few seconds.</summary>
    public static bool Recorded(string _event)
    {
        string _guid = TestGame.Data.deviceInfo.guid;
        return TestGame.RunUntil(() => Records.Split('\n').Any(l => l.Contains("id=" + _guid) && l.Contains("event=" + _event)));
    }

    public static string SavePath(string _name) { return Path.Combine(DataPath, "saves", _name); }

    /// <summary>Uploads this player's save through the game's own ServerCtrl; returns its guid.</summary>
    public static string UploadOwnSave()
    {
        string _guid = TestGame.Data.deviceInfo.guid;
        TestGame.Data.timeElapsed = 301;
        GameCtrl.instance.serverCtrl.SaveOnServer("normal");
        Assert.True(TestGame.RunUntil(() => File.Exists(SavePath("local:" + _guid + ".dat"))));
        return _guid;
    }

    static void Start()
    {
        var _listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        _listener.Start();
        int _port = ((System.Net.IPEndPoint)_listener.LocalEndpoint).Port;
        _listener.Stop();
        DataPath = TestGame.NewFolder();
        // Beside this build's output: stubs/Server/bin/... (or, with an artifacts path, bin/Server/...).
        string _dll = Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "Game.Tests"), Path.Combine("stubs", "Server")).Replace("Game.Tests", "Server"), "Server.dll");
        ProcessStartInfo _info = new ProcessStartInfo("dotnet", "\"" + _dll + "\" --urls http://127.0.0.1:" + _port);
        _info.Environment["SERVER_DATA_PATH"] = DataPath;
        _info.RedirectStandardOutput = true;
        Process _process = Process.Start(_info);
        _process.OutputDataReceived += (s, e) => { };
        _process.BeginOutputReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { _process.Kill(); } catch { } };
        url = "http://127.0.0.1:" + _port;
        using (var _client = new System.Net.Http.HttpClient()) {
            for (int i = 0; i < 100; i++) {
                try {
                    _client.GetAsync(url + "/settings.xml").Result.EnsureSuccessStatusCode();
                    return;
                } catch {
                    Thread.Sleep(100);
                }
            }
        }
        throw new Exception("server stand-in did not start: " + _dll);
    }
}
