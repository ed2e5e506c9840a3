// Scene parts of the mini-games: the landmark's game cards, the lucky wheel's segments, the basketball
// camera and basket sprite, and the messages (contacts, taps) the engine stand-in does not send.
using System.Reflection;
using System.Runtime.ExceptionServices;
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
    /// child (WheelGameCtrl.cs:118, WheelArrowCtrl.cs:33). The shortest spin the wheel allows: no minimum turns.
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
        _wheel.minSpinTime = 0;
    }

    /// <summary>The basketball camera (scene 2): the camera CameraFollow sits on (GameManager.cs:149).</summary>
    public static void BasketballCamera()
    {
        Player.FindObject(typeof(CameraFollow)).gameObject.AddComponent<Camera>();
    }

    /// <summary>The basket prefab's prize sprite: the SpriteRenderer on its Star (BasketController.cs:22-26).</summary>
    public static void BasketStarSprite()
    {
        ((BasketPoolManager)Player.FindObject(typeof(BasketPoolManager))).basketPrefab.Star.AddComponent<SpriteRenderer>();
    }

    /// <summary>A message the engine sends to a script by name: a physics contact or a tap on its collider.</summary>
    public static void Contact(Component _script, string _message, params object[] _args)
    {
        try {
            _script.GetType().GetMethod(_message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(_script, _args);
        } catch (TargetInvocationException e) {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }
}
