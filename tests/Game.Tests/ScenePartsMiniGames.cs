// Scene parts of the mini-games: the landmark's game cards, the lucky wheel's segments, the basketball
// camera, and the physics contacts the engine stand-in does not simulate.
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class SceneParts
{
    /// <summary>The mini-game cards: LandmarkWheelBuildingsBottomBarCtrl's children (LandmarkWheelBuildingsBottomBarCtrl.cs:37).</summary>
    public static void MiniGameCards(int _count)
    {
        Transform _bar = Player.FindObject(typeof(LandmarkWheelBuildingsBottomBarCtrl)).transform;
        for (int i = 0; i < _count; i++) {
            GameObject _card = new GameObject("card" + i);
            _card.transform.SetParent(_bar, false);
            Parts(_card.AddComponent<LandmarkGameItemCtrl>());
        }
    }

    /// <summary>
    /// The lucky wheel (scene 1): eight segments under wheel_goods, each a WheelGoodCtrl with a collider
    /// child (WheelGameCtrl.cs:118, WheelArrowCtrl.cs:33), one spin curve (WheelGameCtrl.cs:78), and the
    /// four goods every wheel offers besides the unlocked ones (the Others goods 69-72). The shortest spin
    /// the wheel allows: no minimum turns.
    /// </summary>
    public static void WheelSegments()
    {
        WheelGameCtrl _wheel = (WheelGameCtrl)Player.FindObject(typeof(WheelGameCtrl));
        for (int i = 0; i < 8; i++) {
            GameObject _segment = new GameObject("segment" + i);
            _segment.transform.SetParent(_wheel.wheel_goods.transform, false);
            _segment.AddComponent<WheelGoodCtrl>();
            GameObject _collider = new GameObject("collider");
            _collider.transform.SetParent(_segment.transform, false);
            _collider.AddComponent<Collider2D>();
        }
        _wheel.animationCurves.Add(new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
        for (int i = 69; i < 73; i++) {
            _wheel.additionalGoods.Add(GameCtrl.instance.data.GetGoodSO(i));
        }
        _wheel.minSpinTime = 0;
    }

    /// <summary>The basketball camera (scene 2): the camera CameraFollow sits on (GameManager.cs.cs:149).</summary>
    public static void BasketballCamera()
    {
        Player.FindObject(typeof(CameraFollow)).gameObject.AddComponent<Camera>();
    }

    /// <summary>A physics contact: the trigger message the engine would send to the script.</summary>
    public static void Contact(MonoBehaviour _script, string _message, Collider2D _other)
    {
        _script.GetType().GetMethod(_message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(_script, new object[] { _other });
    }
}
