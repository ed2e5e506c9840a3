// The build list: the scenes of the game with the root MonoBehaviour types of each, as the Unity project's
// build settings and scene files would hold them. Tests fill it the same way.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
    static readonly Type[] luckyWheel = { typeof(WheelGamePanelCtrl), typeof(WheelGameCtrl), typeof(WheelArrowCtrl), typeof(SpinWheelSetup) };
    static readonly Type[] dunkShot = { typeof(GameManager), typeof(ScoreManager), typeof(BasketPoolManager), typeof(BallController), typeof(CameraFollow) };
    static readonly Type[] tappyTower = { typeof(TappyTower.ScoreManager), typeof(TappyTower.SoundManager), typeof(TappyTower.RewardUIController), typeof(BoxesCtrl), typeof(DiamondsCtrl) };
    /// <summary>The developer tools' panels, which keep no instance and nothing refers to.</summary>
    static readonly Type[] developerTools = { typeof(TimeBonusButtons), typeof(GameCtrlDebugger) };

    /// <summary>
    /// Scene 0 is the main game: MainGameCtrl's object holds the game (it keeps it over the mini-game
    /// scenes), and SceneManagerCtrl stands beside it. The mini-game scenes are named as
    /// MiniGameSO.gameName names them.
    /// </summary>
    public static void Fill()
    {
        Player.AddScene(0, "Main", new[] { typeof(MainGameCtrl), typeof(SceneManagerCtrl) }, MainSceneHeld());
        Player.AddScene(1, "LuckyWheel", luckyWheel);
        Player.AddScene(2, "DunkShot", dunkShot);
        Player.AddScene(3, "TappyTower", tappyTower);
    }

    /// <summary>
    /// The main game holds one object of every controller that keeps a static instance of itself,
    /// and the developer tools; the objects those refer to are made by the loader on first need.
    /// </summary>
    static Type[] MainSceneHeld()
    {
        Type[] _others = luckyWheel.Concat(dunkShot).Concat(new[] { typeof(MainGameCtrl), typeof(SceneManagerCtrl) }).ToArray();
        return typeof(GameCtrl).Assembly.GetTypes()
            .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !_others.Contains(t) && t.Namespace == null)
            .Where(t => t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Any(f => f.FieldType == t && (f.Name == "instance" || f.Name == "Instance")))
            .OrderBy(t => t == typeof(GameCtrl) ? 0 : 1).ThenBy(t => t.Name)
            .Concat(developerTools)
            .ToArray();
    }
}
